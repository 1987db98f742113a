/*
 * Shows and controls a server connection in a dialog that hides instead of closing. The
 * constructor registers three named animation sequences, subscribes to the connection's
 * StatusChanged and DetailsChanged events and syncs the controls once. From then on, the status
 * handler maps each ConnectionState to a caption, status text, failure text and animation. The
 * details handler appends log lines, raises failure messages and keeps the last failure cause. The
 * action button's caption doubles as state for its click handler, and all handlers expect the UI
 * thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

using CallaTor.SoftPhone.Communication;
using CallaTor.Animation;

namespace CallaTor.SoftPhone.GUI {
  public class ConnectionForm : System.Windows.Forms.Form {
    private const int WM_QUERYENDSESSION = 17;

    private const int numColumns = 3;
    private System.Windows.Forms.Button close;

    /// <summary>
    /// Text of the last entry whose context ID is in the failure set; it is shown again in the
    /// failure box in every non-connected state.
    /// </summary>
    private string failureCause = "";
    private CallaTor.Animation.Animator progressAnimation=null;
    private System.Windows.Forms.PictureBox pictureBox1;
    private bool detailsShowing = false;
    /// <summary>
    /// Pixel height cut from the form to hide the details box; the details toggle adds and removes
    /// exactly this amount.
    /// </summary>
    private int detailsSize = 0;
    private System.Windows.Forms.Label label2;
    public System.Windows.Forms.CheckBox autoClose;
    private System.Windows.Forms.TextBox details;
    /// <summary>
    /// Set once the session-end message arrives; until then any close only hides the form.
    /// </summary>
    private bool systemShutdown = false;
    IServerConnection connection;
    private System.Windows.Forms.Label detailsLabel;
    private System.Windows.Forms.TextBox status;
    private System.Windows.Forms.Button changeStatus;
    private System.Windows.Forms.TextBox failureMessage;
    private System.Windows.Forms.HelpProvider helpProvider;
    private string previousAnimation = "InProgress";
    System.Random stringPicker = new System.Random();

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public ConnectionForm(IServerConnection connectionInterface) {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // With the designer sizes (client bottom 314, details top 157, autoClose bottom 138) this
      // gives 314 - 157 + (157 - 138)/2 = 157 + 9 = 166 pixels, covering the details box plus half
      // the gap above it.
      detailsSize = this.ClientRectangle.Bottom - details.Top + (details.Top - autoClose.Bottom)/2;
      this.Height = this.Height - detailsSize;

      // Sequences are registered by name, and connection_StatusChanged selects them by these exact
      // strings, so renaming one means changing both places.
      progressAnimation = new CallaTor.Animation.Animator(pictureBox1);
      progressAnimation.startNewSequence("NotTrying");
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle00.png"), 250);
      progressAnimation.endNewSequence();

      progressAnimation.startNewSequence("Connected");
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle09.png"), 250);
      progressAnimation.endNewSequence();

      progressAnimation.startNewSequence("InProgress");
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle01.png"), 250);
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle02.png"), 250);
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle03.png"), 250);
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle04.png"), 250);
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle05.png"), 250);
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle06.png"), 250);
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle07.png"), 250);
      progressAnimation.addFrame(new Bitmap(this.GetType(), "Images.Animations.Circle08.png"), 250);
      progressAnimation.endNewSequence();

      progressAnimation.playSequence("InProgress");

      foreach (Control control in Controls)
      {
        control.HelpRequested += new HelpEventHandler(this.control_HelpRequested);
      }
      this.connection = connectionInterface;
      connection.StatusChanged += new System.EventHandler(connection_StatusChanged);
      connection.DetailsChanged += new EventHandler(this.connection_DetailsChanged);
      // Syncs the controls with the current state before any event arrives; autoClose is still
      // unchecked here, so an already connected state does not close the form.
      connection_StatusChanged(this, EventArgs.Empty);

      this.autoClose.Checked = true;
      this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing) {
        connection.StatusChanged -= new System.EventHandler(connection_StatusChanged);
        connection.DetailsChanged -= new EventHandler(this.connection_DetailsChanged);

        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor. 
    /// </summary>
    private void InitializeComponent() {
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.details = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.autoClose = new System.Windows.Forms.CheckBox();
      this.close = new System.Windows.Forms.Button();
      this.detailsLabel = new System.Windows.Forms.Label();
      this.status = new System.Windows.Forms.TextBox();
      this.changeStatus = new System.Windows.Forms.Button();
      this.failureMessage = new System.Windows.Forms.TextBox();
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
      this.pictureBox1.Location = new System.Drawing.Point(10, 9);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(105, 93);
      this.pictureBox1.TabIndex = 0;
      this.pictureBox1.TabStop = false;
      // 
      // details
      // 
      this.helpProvider.SetHelpKeyword(this.details, "1303");
      this.details.Location = new System.Drawing.Point(67, 157);
      this.details.Multiline = true;
      this.details.Name = "details";
      this.details.ReadOnly = true;
      this.details.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.helpProvider.SetShowHelp(this.details, true);
      this.details.Size = new System.Drawing.Size(461, 148);
      this.details.TabIndex = 4;
      this.details.TabStop = false;
      this.details.Text = "";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(0, 157);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(58, 28);
      this.label2.TabIndex = 5;
      this.label2.Text = "Details:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // autoClose
      // 
      this.autoClose.Enabled = false;
      this.helpProvider.SetHelpKeyword(this.autoClose, "");
      this.autoClose.Location = new System.Drawing.Point(10, 102);
      this.autoClose.Name = "autoClose";
      this.helpProvider.SetShowHelp(this.autoClose, false);
      this.autoClose.Size = new System.Drawing.Size(259, 36);
      this.autoClose.TabIndex = 3;
      this.autoClose.Text = "H&ide this window when connected.";
      // 
      // close
      // 
      this.close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.helpProvider.SetHelpKeyword(this.close, "1301");
      this.close.Location = new System.Drawing.Point(432, 102);
      this.close.Name = "close";
      this.helpProvider.SetShowHelp(this.close, false);
      this.close.Size = new System.Drawing.Size(96, 27);
      this.close.TabIndex = 1;
      this.close.Text = "&Hide";
      this.close.Click += new System.EventHandler(this.close_Click);
      // 
      // detailsLabel
      // 
      this.detailsLabel.AutoSize = true;
      this.detailsLabel.Cursor = System.Windows.Forms.Cursors.Hand;
      this.detailsLabel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.detailsLabel.ForeColor = System.Drawing.Color.Blue;
      this.helpProvider.SetHelpKeyword(this.detailsLabel, "1302");
      this.detailsLabel.Location = new System.Drawing.Point(307, 111);
      this.detailsLabel.Name = "detailsLabel";
      this.helpProvider.SetShowHelp(this.detailsLabel, false);
      this.detailsLabel.Size = new System.Drawing.Size(102, 18);
      this.detailsLabel.TabIndex = 6;
      this.detailsLabel.Text = "Show Details >>";
      this.detailsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.detailsLabel.Click += new System.EventHandler(this.detailsLabel_Click);
      // 
      // status
      // 
      this.status.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.status.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
      this.status.Location = new System.Drawing.Point(125, 18);
      this.status.Multiline = true;
      this.status.Name = "status";
      this.status.ReadOnly = true;
      this.status.Size = new System.Drawing.Size(297, 28);
      this.status.TabIndex = 3;
      this.status.TabStop = false;
      this.status.Text = "";
      // 
      // changeStatus
      // 
      this.changeStatus.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.helpProvider.SetHelpKeyword(this.changeStatus, "1300");
      this.changeStatus.Location = new System.Drawing.Point(432, 18);
      this.changeStatus.Name = "changeStatus";
      this.helpProvider.SetShowHelp(this.changeStatus, false);
      this.changeStatus.Size = new System.Drawing.Size(96, 28);
      this.changeStatus.TabIndex = 2;
      this.changeStatus.Text = "&Stop";
      this.changeStatus.Click += new System.EventHandler(this.changeStatus_Click);
      // 
      // failureMessage
      // 
      this.failureMessage.AutoSize = false;
      this.failureMessage.BackColor = System.Drawing.SystemColors.Control;
      this.failureMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.failureMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
      this.failureMessage.Location = new System.Drawing.Point(125, 48);
      this.failureMessage.Multiline = true;
      this.failureMessage.Name = "failureMessage";
      this.failureMessage.ReadOnly = true;
      this.failureMessage.Size = new System.Drawing.Size(299, 56);
      this.failureMessage.TabIndex = 7;
      this.failureMessage.Text = "";
      // 
      // ConnectionForm
      // 
      this.AcceptButton = this.close;
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
      this.CancelButton = this.close;
      this.ClientSize = new System.Drawing.Size(538, 314);
      this.Controls.Add(this.failureMessage);
      this.Controls.Add(this.details);
      this.Controls.Add(this.status);
      this.Controls.Add(this.detailsLabel);
      this.Controls.Add(this.close);
      this.Controls.Add(this.autoClose);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.changeStatus);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(1, 1);
      this.Name = "ConnectionForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "8602 Connection";
      this.Load += new System.EventHandler(this.ConnectionForm_Load);
      this.Activated += new System.EventHandler(this.ConnectionForm_Activated);
      this.ResumeLayout(false);

    }
    #endregion


    public bool ReallyClosing {
      get { return systemShutdown; }
    }

    [PermissionSet(SecurityAction.Demand, Name="FullTrust")]
    protected override void WndProc(ref Message windowsMessage)
    {

      // The flag is set before base processing, so a later close gets through OnClosing instead of
      // being cancelled.
      if (windowsMessage.Msg == ConnectionForm.WM_QUERYENDSESSION)
      {
        systemShutdown = true;
      }

      base.WndProc(ref windowsMessage);
    }

    protected override void OnClosing(CancelEventArgs e) {
      // Every other close, including Close() from the status handler and the title bar, becomes a
      // hide, so the form and its subscriptions stay alive.
      if(!systemShutdown) {
        e.Cancel = true;
        this.Hide();
      }

      // Runs whether or not the close was cancelled, so hiding also stops the animation;
      // ConnectionForm_Activated restarts it.
      progressAnimation.stopPlaying();

      base.OnClosing (e);
    }

    private void close_Click(object sender, System.EventArgs e) {
      this.Hide();
      progressAnimation.stopPlaying();
    }


    private void connection_StatusChanged(object sender, EventArgs e) {
      // Both asserts require the UI thread, so the connection's events must arrive on it or be
      // marshalled there.
      System.Diagnostics.Debug.Assert(!details.InvokeRequired, "Debug:  details.Invoke required in connection_StatusChanged");
      System.Diagnostics.Debug.Assert(!status.InvokeRequired, "Debug:  status.Invoke required in connection_StatusChanged");

      // By default, may automatically close window upon connection.
      autoClose.Enabled = true;

      string desiredAnim = "InProgress";
      bool playingForward = true;

      // Each case sets the button caption, which changeStatus_Click reads as the state: only
      // &Connect leads to Connect, and any other caption leads to Disconnect.
      switch(connection.Status) {
      case ConnectionState.connected:
        desiredAnim = "Connected";
        autoClose.Enabled = false;
        status.Text = "Connected";
        changeStatus.Text = "&Disconnect";
        changeStatus.Enabled = true;
        failureMessage.Text = "";
        helpProvider.SetHelpKeyword(failureMessage, "");
        // OnClosing turns this Close into a hide; the early return skips the animation update
        // below. Only a change of the connection hides it: the form re-applies the status itself
        // when activated, and a form opened while connected stays open.
        if(autoClose.Checked && sender != this) {
          Close();
          return;
        }
        else {
          details.Focus();
        }
        break;
      case ConnectionState.waitingForUser:
        status.Text = "Not Connected";
        failureMessage.Text = failureCause;
        changeStatus.Text = "&Connect";
        changeStatus.Enabled = true;
        desiredAnim = "NotTrying";
        break;
      case ConnectionState.disconnectingByCore:
        status.Text = "Closing connection...";
        failureMessage.Text = failureCause;
        changeStatus.Text = "&Stop";
        changeStatus.Enabled = false;
        playingForward = false;
        break;
      case ConnectionState.disconnectingByUser:
        status.Text = "Closing connection...";
        failureMessage.Text = failureCause;
        changeStatus.Text = "&Connect";
        changeStatus.Enabled = false;
        playingForward = false;
        break;
      case ConnectionState.readyForConfigQuery:
        status.Text = "Connecting...";
        failureMessage.Text = failureCause;
        changeStatus.Text = "&Stop";
        changeStatus.Enabled = false;
        break;
      case ConnectionState.waitingForConfigOK:
        status.Text = "Validating Configuration";
        failureMessage.Text = failureCause;
        changeStatus.Text = "&Connect";
        changeStatus.Enabled = false;
        break;
      default:
        status.Text = "Connecting...";
        failureMessage.Text = failureCause;
        changeStatus.Text = "&Stop";
        changeStatus.Enabled = true;
        break;
      }


      // The sequence restarts only on a real change, so repeated status events don't reset it; the
      // direction is applied on every call.
      if(previousAnimation != desiredAnim) {
        // change the animation to keep track of the connection status.
        previousAnimation = desiredAnim;
        progressAnimation.playSequence(desiredAnim, this.Visible);
      }
      progressAnimation.PlayForward = playingForward;


    }

    private void connection_DetailsChanged(object sender, EventArgs e) {
      // Entries are separated by newlines, with none before the first.
      if(details.Text != "") {
        details.AppendText(Environment.NewLine);
      }

      appendToDetails(connection.Details, connection.ContextID);
    }

    private void changeStatus_Click(object sender, System.EventArgs e) {
      if(changeStatus.Text == changeButtonCaptions.Connect) {
        // Disconnected state.
        connection.Connect();

        // After Connect, the failure text, its help keyword and the details log are cleared so the
        // new attempt starts with an empty record.
        failureMessage.Text = "";
        helpProvider.SetHelpKeyword(failureMessage, "");
        details.Text = "";
      }
      else {
        // Connected state.
        connection.Disconnect();
      }
    }

    private void detailsLabel_Click(object sender, System.EventArgs e) {
      if(!detailsShowing) {
        // Expanding grows the form by detailsSize to reveal the details box, and collapsing
        // shrinks it by the same amount, so repeated toggles return to the same two heights.
        this.Height = this.Height + detailsSize;
        detailsLabel.Text = "Hide Details <<";
        details.Focus();
      }
      else {
        this.Height = this.Height - detailsSize;
        detailsLabel.Text = "Show Details >>";
      }
      detailsShowing = !detailsShowing;
    }

    private void ConnectionForm_Load(object sender, System.EventArgs e)
    {

    }

    private void showFailureMessage(string details, string contextID) {
      failureMessage.Text = details;
      helpProvider.SetHelpKeyword(failureMessage, contextID);

      this.Show();
      Activate();
    }

    private string generateMeaninglessString()
    {
      String s = null;      
      int i, j, k;

      int itemCount = stringTable.Length / numColumns;


      // Don't index out of range if the table is set up incorrectly.
      if(stringTable.Length % numColumns != 0) return "";
      i = stringPicker.Next(0, itemCount);
      j = stringPicker.Next(0, itemCount);
      k = stringPicker.Next(0, itemCount);

      // Each column comes from its own random row; for example i = 0, j = 3, k = 5 gives
      // "Preparing symphonic surfaces."
      s = String.Format("{0} {1} {2}.", stringTable[numColumns*i], stringTable[numColumns*j + 1], stringTable[numColumns*k + 2]);      

      return s;
    }

    private void appendToDetails(string detailedInfo, string contextID) {

      System.Diagnostics.Debug.Assert(!details.InvokeRequired, "Debug message:  details.Invoke is required in appendToDetails.");

      // detailedInfo and contextID must not be null, since methods are called on both.
      string toAppend = detailedInfo;
      // Text after the first @ is a failure message that replaces the appended text and is shown
      // in the failure box; for example, abc@Server busy appends Server busy. Without an @, text
      // starting with # is replaced by a random phrase.
      int index = detailedInfo.IndexOf("@");
      if(index != -1) {
        // This local hides the failureMessage field; the field itself is set inside
        // showFailureMessage.
        string failureMessage = detailedInfo.Substring(index + 1);
        toAppend = failureMessage;
        showFailureMessage(failureMessage, contextID);
      }
      else if(detailedInfo.StartsWith("#"))
      {
        toAppend = generateMeaninglessString();
      }

      details.AppendText(toAppend);
      details.ScrollToCaret();

      if(contextID.Equals("1030")
        || contextID.Equals("1031")
        || contextID.Equals("1032")
        || contextID.Equals("1033")
        || contextID.Equals("1034")
        || contextID.Equals("1035")
        || contextID.Equals("1036")
        || contextID.Equals("1037")
        || contextID.Equals("1038")) {
        // save the reason that the connection failed for later on, in case
        // the user shows the connection form after the ConnectionState
        // isn't ready for it anymore.
        failureCause = toAppend;
      }

    }

    //加入设定Help ID help page的功能
    private void control_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {
      Control c = (Control) sender;
      // Only a keyword that parses as an unsigned integer opens a topic; any other keyword or an
      // error from the help call shows nothing, and Handled is set either way.
      string helpID = helpProvider.GetHelpKeyword(c);
      if((helpID != null) && (helpID != ""))
      {
        try
        {   UInt32 helpContextID;

          helpContextID = UInt32.Parse(helpID);
          CallaTor.Win32.HH1Interop.HtmlHelp_HelpContext(0, helpProvider.HelpNamespace, helpContextID);
        }
        catch(Exception)
        {
          // do nothing.
        }

      }//if helpID overhead
      hlpevent.Handled = true;
    }

    public void MakeSureFormIsInViewableArea() {

      this.StartPosition = FormStartPosition.Manual;
      this.Location = this.Location;

      // Each edge within 5 pixels of the working area, or past it, snaps the form inside. With a
      // working-area right of 1920 and a width of 544, a right edge of 1918 moves Left to 1376;
      // the last check lifts a form whose bottom is near or past the bottom.
      if (this.Left < Screen.GetWorkingArea (this).Left+ 5) this.Left = Screen.GetWorkingArea(this).Left;
      if (this.Top < Screen.GetWorkingArea (this).Top + 5) this.Top = Screen.GetWorkingArea(this).Top;
      if (this.Right > Screen.GetWorkingArea (this).Right - 5) this.Left = Screen.GetWorkingArea(this).Right - this.Width;
      if (this.Bottom > Screen.GetWorkingArea (this).Bottom - 5) this.Top = Screen.GetWorkingArea(this).Bottom - this.Height;
    }

    private void ConnectionForm_Activated(object sender, System.EventArgs e) {
      // Activation re-applies the current status, restarts the animation stopped by hiding, then
      // keeps the form on screen.
      connection_StatusChanged(this, EventArgs.Empty);
      progressAnimation.playSequence();

      MakeSureFormIsInViewableArea();
    }

    /// <summary>
    /// A static holder of captions that cannot be instantiated; the status handler writes captions
    /// as literals, so Connect here must equal the &amp;Connect text it writes.
    /// </summary>
    private class changeButtonCaptions {
      public const string Connect = "&Connect";
      public const string Disconnect = "&Disconnect";
      public const string StopTrying = "&Stop";

      private changeButtonCaptions() {
      }
    }
    /// <summary>
    /// Flat rows of three words read by generateMeaninglessString; the length must stay a multiple
    /// of numColumns or that method returns an empty string.
    /// </summary>
    private static readonly string[] stringTable = {"Preparing", "ion", "inhibitors",
                             "Watching for", "enemy", "fighters",
                             "Producing", "strict", "carbonites",
                             "Composing", "symphonic", "modules",
                             "Fabricating", "complex", "processors",
                             "Assembling", "inspiring", "surfaces",
                             "Advancing", "animated", "transients",
                             "Completing", "obstructed", "scanners",
                             "Constructing", "quantative", "mechanics",
                             "Impacting", "conductive", "sensors",
                             "Querying", "homogenous", "algorithms",
                             "Searching for", "alien", "particles",
                             "Zapping", "exhaustive", "waveforms",
                             "Translating", "worst-case", "scenarios",
                             "Shifting", "transitional", "data structures",
                             "Designing", "common", "patterns",
                             "Following", "winding", "paths",
                             "Unleashing", "real-time", "languages"};
  }
}
