/*
 * The final page of a configuration wizard. It shows a completion message, offers only the Back
 * and Finish buttons when it becomes active, and gives every control F1 help from a compiled help
 * file next to the executable. Help requests read each control's keyword and pass it to an HTML
 * Help call. A hidden button can start a tutorial program from the same folder, and disposing the
 * page logs a message and calls the native CloseVE before normal cleanup.
 */
using System;
using System.Runtime.InteropServices; 
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using CallaTor.SoftPhone.GUI.ConfigurationWizard;


namespace CallaTor.SoftPhone.GUI
{
  /// <summary>
  /// Summary description for CompletePage.
  /// </summary>
  public class CompletePage : ExternalWizardPage
  {
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button tutorial_btn;
    [DllImport("infologwrapper.dll")]
    public static extern void LogMsg(LogErrEnum.ErrorLogType level, String msg);
    private System.Windows.Forms.HelpProvider helpProvider;
    [DllImport("GIPSLibWrapper.dll")]
    public static extern int CloseVE();
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public CompletePage(CydeLia.AppPref _appPref)
    {
      InitializeComponent();
      // The labels that InitializeComponent already wired lose that copy first, so one F1 opens
      // the help once.
      foreach (Control control in Controls)
      {
        control.HelpRequested -= new HelpEventHandler(this.control_HelpRequested);
        control.HelpRequested += new HelpEventHandler(this.control_HelpRequested);
      }

      //加入help命名空间
      string strHelpPath=string.Empty;
      strHelpPath = Application.ExecutablePath;
      // Takes the executable's folder, so the help file must sit in the executable's folder.
      strHelpPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(strHelpPath), "CallaTor_Model_8602_Softphone.chm");

      helpProvider.HelpNamespace=strHelpPath;
      // Overrides the designer settings: every direct child, sideBarUC included, gets keyword
      // 1410, topic navigation and ShowHelp off, so only control_HelpRequested shows help.
      foreach(Control c in Controls)
      {
        helpProvider.SetHelpKeyword(c,"1410");
        helpProvider.SetHelpNavigator(c,HelpNavigator.Topic);
        helpProvider.SetShowHelp(c,false);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // These calls sit outside the disposing check, so they run on every call of this method.
      LogMsg(LogErrEnum.ErrorLogType.DBG, "CompletePage(), closing Voice Engine...");
      CloseVE();

      if (disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompletePage));

      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.tutorial_btn = new System.Windows.Forms.Button();
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.SuspendLayout();
      // 
      // sideBarUC
      // 
      this.sideBarUC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sideBarUC.BackgroundImage")));
      this.sideBarUC.Name = "sideBarUC";
      this.sideBarUC.Size = new System.Drawing.Size(160, 240);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.SystemColors.Window;
      this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label2.Location = new System.Drawing.Point(192, 112);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(228, 17);
      this.label2.TabIndex = 7;
      this.label2.Text = "To apply all your changes please click Finish.";
      this.helpProvider.SetHelpKeyword(this.label2, "1410");
      this.helpProvider.SetHelpNavigator(this.label2, System.Windows.Forms.HelpNavigator.Topic);
      this.helpProvider.SetShowHelp(this.label2, false);
      this.label2.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
      // 
      // label1
      // 
      this.label1.BackColor = System.Drawing.SystemColors.Window;
      this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label1.Location = new System.Drawing.Point(184, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(320, 80);
      this.label1.TabIndex = 5;
      this.label1.Text = "Congratulations!  You have successfully configured your CallaTor 8602 Softphone.";
      this.helpProvider.SetHelpKeyword(this.label1, "1410");
      this.helpProvider.SetHelpNavigator(this.label1, System.Windows.Forms.HelpNavigator.Topic);
      this.helpProvider.SetShowHelp(this.label1, false);
      this.label1.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
      // 
      // tutorial_btn
      // 
      this.tutorial_btn.BackColor = System.Drawing.SystemColors.Control;
      this.tutorial_btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.tutorial_btn.Location = new System.Drawing.Point(200, 144);
      this.tutorial_btn.Name = "tutorial_btn";
      this.tutorial_btn.Size = new System.Drawing.Size(80, 23);
      this.tutorial_btn.TabIndex = 1;
      this.tutorial_btn.Text = "View Tutorial";
      this.tutorial_btn.Visible = false;
      this.tutorial_btn.Click += new System.EventHandler(this.tutorial_btn_Click);
      // 
      // CompletePage
      // 
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.tutorial_btn);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Name = "CompletePage";
      this.Size = new System.Drawing.Size(512, 240);
      this.Load += new System.EventHandler(this.CompletePage_Load);
      this.SetActive += new System.ComponentModel.CancelEventHandler(this.CompletePage_SetActive);
      this.Controls.SetChildIndex(this.sideBarUC, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.label2, 0);
      this.Controls.SetChildIndex(this.tutorial_btn, 0);
      this.ResumeLayout(false);

    }

    private void CompletePage_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
    {
      SetWizardButtons(WizardButtons.Back | WizardButtons.Finish);
    }

    private void CompletePage_Load(object sender, System.EventArgs e)
    {
      sideBarUC.BackColor = Color.White;
    }

    //加入功能:点击 Tutorial button，打开IT8602_Tutorial.exe进行软电话使用教程演示。
    private void tutorial_btn_Click(object sender, System.EventArgs e)
    {
      string strFile = string.Empty ;
      try
      {
        strFile = Application.ExecutablePath;
        // Follows the same folder rule as the help file: the tutorial executable must sit next to
        // the application.
        strFile = strFile.Substring(0, strFile.LastIndexOf(@"\")) + @"\SYLALIA_Tutorial.exe";
        Process.Start(strFile);
      }
      catch(System.ComponentModel.Win32Exception win32Exe)
      {
        // Only Win32Exception is caught, the kind Process.Start throws when the file cannot be
        // started; the message names the path that was tried.
        MessageBox.Show(String.Format("{0} - The Tutorial could not be loaded from {1}!", win32Exe.Message, strFile), 
          "CallaTor 8602", MessageBoxButtons.OK);
      }
    }

    //对每个界面的控件项目，取出HelpKeyword，之后将ID向HTMLHelp Service传递，产生VIEW对应内容
    private void control_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      Control c = (Control) sender;
      // A null, empty or non-numeric keyword, or an error from the help call, shows nothing;
      // Handled is set in every case.
      string helpID = helpProvider.GetHelpKeyword(c);
      if((helpID != null) && (helpID != ""))
      {

        try
        {   
          UInt32 hhctxHandle;
          hhctxHandle = UInt32.Parse(helpID);
          CallaTor.Win32.HH1Interop.HtmlHelp_HelpContext(0, helpProvider.HelpNamespace, hhctxHandle);
        }
        catch(Exception)
        {
          // do nothing.
        }

      }//if helpID overhead
      hlpevent.Handled = true;
    }
  }
}
