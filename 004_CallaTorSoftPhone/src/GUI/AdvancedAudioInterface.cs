/*
 * Implements the dialog where the user chooses the devices for audio input, audio output and
 * ringing. The owner creates the form and must call LoadAudioDevices before showing it. That
 * method fills the three drop-downs, either from the voice engine's native device enumeration or
 * from AudioDeviceManager, and preselects the devices saved in the shared preference object. OK
 * checks that all three boxes have a selection, writes the names and indexes back into that object
 * and notifies the settings page. Cancel notifies the page with a status text instead, and F1 on a
 * control opens its numbered help topic.
 */
namespace CallaTor.SoftPhone.GUI
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Text;

    public class AdvancedAudioInterface : System.Windows.Forms.Form
    {
        private const int RENDER_TYPE = 0;
        private const int CAPTURE_TYPE = 1;

        private System.ComponentModel.IContainer components;
        public CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardBanner bannerUC;
        private System.Windows.Forms.Panel buttonPanel;
        private Wizard.Controls.EtchedLine etchedLine1;
        private System.Windows.Forms.Button cancel_btn;
        private System.Windows.Forms.Button save_btn;
        private System.Windows.Forms.Label audioIn_lbl;
        private System.Windows.Forms.ComboBox audioIn_ddb;
        private System.Windows.Forms.Label audioOut_lbl;
        private System.Windows.Forms.ComboBox audioOut_ddb;
        private System.Windows.Forms.Label ringOut_lbl;
        private System.Windows.Forms.ComboBox ringOut_ddb;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Preference object passed in by the caller. Its saved interface names drive the
        /// preselection, and the selections are written back into it only when OK succeeds.
        /// </summary>
        private CydeLia.AppPref appPref;
        /// <summary>
        /// Capture device names from the last LoadAudioDevices call, in list order. It is null
        /// until that call succeeds for input.
        /// </summary>
        private string[] aidevList;
        /// <summary>
        /// Playback device names from the last load. Both the audio-out and the ring-out boxes are
        /// filled from this one array, so their indexes refer to the same devices.
        /// </summary>
        private string[] aodevList;

#region 8601 VoiceEngine P/Invoke APIs
        /// <summary>
        /// Writes a line to the native log, with the message marshalled as an ANSI string.
        /// </summary>
        [DllImport("infologwrapper.dll")]
        public static extern void LogMsg(LogErrEnum.ErrorLogType level, [In]
                               [MarshalAs(UnmanagedType.LPStr)] String msg);
 
        [DllImport("GIPSLibWrapper.dll")]
        public static extern int GetNumDevsRecording();

        /// <summary>
        /// Fills devName with the name of the recording device at index and returns a status that
        /// this code ignores.
        /// </summary>
        [DllImport("GIPSLibWrapper.dll")]
        public static extern int GetRecordingDevName([In] int index, StringBuilder devName, [In] int len);

        [DllImport("GIPSLibWrapper.dll")]
        public static extern int GetNumDevsPlayout();

        [DllImport("GIPSLibWrapper.dll")]
        public static extern int GetPlayoutDevName([In] int index, StringBuilder devName, [In] int len);
#endregion 8601 VoiceEngine P/Invoke APIs

        /// <summary>
        /// Owning settings page. It may be null, and every use checks for that first.
        /// </summary>
        private ApplicationSettingsPage parent=null;

        /// <summary>
        /// Only builds the form and wires help. Device lists stay empty until LoadAudioDevices
        /// runs.
        /// </summary>
        public AdvancedAudioInterface(CydeLia.AppPref _appPref, ApplicationSettingsPage _parent)
        {
            InitializeComponent();
            SetToolTips();


            // Attaches the help handler to each direct child of the form. Controls inside
            // buttonPanel are not direct children and are not reached. Those that
            // InitializeComponent already wired lose that copy first, so one F1 opens the help once.
            foreach (Control child in this.Controls)
            {
                child.HelpRequested -= new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
                child.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            }

            // Set up help file
            string appPath = string.Empty;
            // The help file is expected next to the executable.
            appPath = Application.ExecutablePath;
            appPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(appPath),
                      "CallaTor_Model_8602_Softphone.chm");

            helpProvider.HelpNamespace = appPath;

            appPref = _appPref;
            parent = _parent;

            aidevList = null;
            aodevList = null;

            AudioDeviceManager.setACWFlag(true);

        }// end public AdvancedAudioInterface(CydeLia.AppPref _appPref, ApplicationSettingsPage _parent)


        /// <summary>
        /// Returns 0 once all three boxes are filled and selected, and -1 as soon as a device list
        /// comes back empty. On a playback failure the audio-in box has already been filled, and
        /// the two output boxes are left empty. The parent's isVistaOS decides the source: native
        /// voice-engine calls when it is true, AudioDeviceManager otherwise.
        /// </summary>
        public int LoadAudioDevices()
        {
            string msg = string.Format("AdvancedAudioInterface.cs: bVistaOS: parent: {0}, appPref: {1}",
                                           (parent != null) && parent.isVistaOS(), appPref.getVistaOS());
            LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
            int bRet = 0;

            audioOut_ddb.Items.Clear();
            audioIn_ddb.Items.Clear();
            ringOut_ddb.Items.Clear();

            // Load Audio In/out interfaces
            // since 9/9/2010
            if ((parent != null) && parent.isVistaOS())
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "AdvancedAudioInterface.cs: calling VE APIs to get capture devices()...");
                // With no capture devices, the method returns before any box is filled, because
                // all three were cleared above.
                int iDevCount = GetNumDevsRecording();
                msg = string.Format("GetNumDevsRecording() is {0}", iDevCount);
                LogMsg(LogErrEnum.ErrorLogType.DBG, msg);

                if (iDevCount > 0)
                {
                    aidevList = new string[iDevCount];

                    for (int count = 0; count < iDevCount; count++)
                    {
                        // A fresh 256-character buffer is used for each device, so no name can
                        // carry over from the previous one.
                        StringBuilder devName = new StringBuilder(256);
                        GetRecordingDevName(count, devName, devName.Capacity + 1);
                        msg = string.Format("AdvancedAudioInterface.cs: capture device[{0}]: {1}", 
                                                                          count, devName.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
                        aidevList[count] = devName.ToString();

                    }// end for (int count = 0; count < iDevCount; count++)

                }// end if (iDevCount > 0)
                else
                {
                    return -1;
                }    

            }// end if ((parent != null) && parent.isVistaOS())
            else
            {
                // Non-Vista path. The candidate list from AudioDeviceManager stands in for the
                // native enumeration.
                aidevList = AudioDeviceManager.GetAudioInCandidates();
                if (aidevList.Length <= 0)
                    return -1;
            }
            audioIn_ddb.Items.AddRange(aidevList);
            // First tries an exact match on the saved name. The loop below then chooses the index,
            // which overrides this assignment.
            audioIn_ddb.SelectedItem = appPref.audioInInterface;
            int inSel = -1;
            for (int ii = 0; ii < aidevList.Length; ii++)
            {
                // Picks the device whose name is the saved one, so a saved "Speakers (USB)" is
                // not taken for "Speakers".
                if (appPref.audioInInterface.Equals(aidevList[ii]))
                {
                    inSel = ii;
                    break;
                }
            }//end for
            // No device matched the saved name. The list is known to be non-empty at this point,
            // so the first device is selected.
            if (inSel < 0)
            {
                if (aidevList.Length > 0)
                {
                    audioIn_ddb.SelectedIndex = 0;//select the first one if不匹配
                }
            }
            else
            {
                audioIn_ddb.SelectedIndex = inSel;
            }


            // since 9/9/2010
            if ((parent != null) && parent.isVistaOS())
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "AdvancedAudioInterface.cs: calling VE APIs to get playout devices()...");
                // The same enumeration as for capture, now for playback. An empty result returns
                // -1 after the audio-in box has already been filled.
                int iDevCount = GetNumDevsPlayout();

                if (iDevCount > 0)
                {
                    aodevList = new string[iDevCount];

                    for (int count = 0; count < iDevCount; count++)
                    {
                        StringBuilder devName = new StringBuilder(256);
                        GetPlayoutDevName(count, devName, devName.Capacity + 1);
                        msg = string.Format("AdvancedAudioInterface.cs: playout device[{0}]: {1}", 
                                                                           count, devName.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
                        aodevList[count] = devName.ToString();

                    }// end for (int count = 0; count < iDevCount; count++)

                }// end if (iDevCount > 0)
                else
                {
                    return -1;
                }

            }// end if ((parent != null) && parent.isVistaOS())
            else
            {
                aodevList = AudioDeviceManager.GetAudioOutCandidates();
                if (aodevList.Length <= 0)
                    return -1;
            }

            audioOut_ddb.Items.AddRange(aodevList);
            // Ringing uses the same playback devices as the audio output.
            ringOut_ddb.Items.AddRange(aodevList);

            audioOut_ddb.SelectedItem = appPref.audioOutInterface;
            int kk = 0;
            int outSel = -1;
            for (kk = 0; kk < aodevList.Length; kk++)
            {
                if (appPref.audioOutInterface.Equals(aodevList[kk]))
                {
                    outSel = kk;
                    break;
                }
            }//end for
            if (outSel < 0)
            {
                if (aodevList.Length > 0)
                {
                    audioOut_ddb.SelectedIndex = 0;
                }
            }
            else
            {
                audioOut_ddb.SelectedIndex = outSel;
            }

            // Ring-out is matched against its own saved name in the same way, and falls back to
            // index 0 when nothing matches.
            ringOut_ddb.SelectedItem = appPref.ringOutInterface;
            int rr = 0;
            int ringSel = -1;
            for (rr = 0; rr < aodevList.Length; rr++)
            {
                if (appPref.ringOutInterface.Equals(aodevList[rr]))
                {
                    ringSel = rr;
                    break;
                }
            }//end for
            if (ringSel < 0)
            {
                if (aodevList.Length > 0)
                {
                    ringOut_ddb.SelectedIndex = 0;
                }
            }
            else
            {
                ringOut_ddb.SelectedIndex = ringSel;
            }

            // bRet is never changed, so reaching this point always reports 0.
            return bRet;

        }// end public int LoadAudioDevices()


        /// <summary>
        /// Reloads all three lists from scratch. A -1 result is not acted on, so the boxes may
        /// simply stay empty.
        /// </summary>
        private void AdvancedAudioInterface_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            LogMsg(LogErrEnum.ErrorLogType.DBG, "AdvancedAudioInterface.cs: AdvancedAudioInterface_SetActive");
            LoadAudioDevices();

        }// end private void AdvancedAudioInterface_SetActive(object sender, System.ComponentModel.CancelEventArgs e)

#region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container owns the tooltip created in InitializeComponent and is released only
            // on an explicit dispose.
            if( disposing )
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedAudioInterface));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bannerUC = new CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardBanner();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.etchedLine1 = new Wizard.Controls.EtchedLine();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.save_btn = new System.Windows.Forms.Button();
            this.audioIn_lbl = new System.Windows.Forms.Label();
            this.audioIn_ddb = new System.Windows.Forms.ComboBox();
            this.audioOut_lbl = new System.Windows.Forms.Label();
            this.audioOut_ddb = new System.Windows.Forms.ComboBox();
            this.ringOut_lbl = new System.Windows.Forms.Label();
            this.ringOut_ddb = new System.Windows.Forms.ComboBox();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bannerUC
            // 
            this.bannerUC.BackColor = System.Drawing.SystemColors.Window;
            this.bannerUC.Dock = System.Windows.Forms.DockStyle.Top;
            this.bannerUC.Location = new System.Drawing.Point(0, 0);
            this.bannerUC.Name = "bannerUC";
            this.bannerUC.Size = new System.Drawing.Size(542, 69);
            this.bannerUC.Subtitle = "Select an interface for each of the device interface options listed below.";
            this.bannerUC.TabIndex = 0;
            this.bannerUC.TabStop = false;
            this.bannerUC.Title = "";

            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.etchedLine1);
            this.buttonPanel.Controls.Add(this.cancel_btn);
            this.buttonPanel.Controls.Add(this.save_btn);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 254);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(542, 40);
            this.buttonPanel.TabIndex = 1;
            // 
            // etchedLine1
            // 
            this.etchedLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.etchedLine1.Edge = Wizard.Controls.EtchEdge.Top;
            this.etchedLine1.Location = new System.Drawing.Point(0, 0);
            this.etchedLine1.Name = "etchedLine1";
            this.etchedLine1.Size = new System.Drawing.Size(542, 8);
            this.etchedLine1.TabIndex = 0;
            this.etchedLine1.TabStop = false;
            // 
            // cancel_btn
            // 
            this.cancel_btn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancel_btn.Location = new System.Drawing.Point(453, 9);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 23);
            this.cancel_btn.TabIndex = 5;
            this.cancel_btn.Text = "&Cancel";
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // save_btn
            // 
            this.save_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.save_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.save_btn.Location = new System.Drawing.Point(368, 9);
            this.save_btn.Name = "save_btn";
            this.save_btn.Size = new System.Drawing.Size(75, 23);
            this.save_btn.TabIndex = 4;
            this.save_btn.Text = "O&K";
            this.save_btn.Click += new System.EventHandler(this.save_btn_Click);
            // 
            // audioIn_lbl
            // 
            this.audioIn_lbl.AutoSize = true;
            this.audioIn_lbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider.SetHelpKeyword(this.audioIn_lbl, "1412");
            this.helpProvider.SetHelpNavigator(this.audioIn_lbl, System.Windows.Forms.HelpNavigator.Topic);
            this.audioIn_lbl.Location = new System.Drawing.Point(47, 83);
            this.audioIn_lbl.Name = "audioIn_lbl";
            this.helpProvider.SetShowHelp(this.audioIn_lbl, false);
            this.audioIn_lbl.Size = new System.Drawing.Size(151, 13);
            this.audioIn_lbl.TabIndex = 0;
            this.audioIn_lbl.Text = "Audio-in device interface:";
            this.audioIn_lbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.audioIn_lbl.HelpRequested  += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // audioIn_ddb
            // 
            this.audioIn_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.audioIn_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider.SetHelpKeyword(this.audioIn_ddb, "1412");
            this.helpProvider.SetHelpNavigator(this.audioIn_ddb, System.Windows.Forms.HelpNavigator.Topic);
            this.audioIn_ddb.Location = new System.Drawing.Point(220, 83);
            this.audioIn_ddb.Name = "audioIn_ddb";
            this.helpProvider.SetShowHelp(this.audioIn_ddb, false);
            this.audioIn_ddb.Size = new System.Drawing.Size(198, 22);
            this.audioIn_ddb.TabIndex = 1;
            this.audioIn_ddb.SelectedIndexChanged += new System.EventHandler(this.audioIn_ddb_SelectedIndexChanged);
            this.audioIn_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // audioOut_lbl
            // 
            this.audioOut_lbl.AutoSize = true;
            this.audioOut_lbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider.SetHelpKeyword(this.audioOut_lbl, "1413");
            this.helpProvider.SetHelpNavigator(this.audioOut_lbl, System.Windows.Forms.HelpNavigator.Topic);
            this.audioOut_lbl.Location = new System.Drawing.Point(47, 125);
            this.audioOut_lbl.Name = "audioOut_lbl";
            this.helpProvider.SetShowHelp(this.audioOut_lbl, false);
            this.audioOut_lbl.Size = new System.Drawing.Size(160, 13);
            this.audioOut_lbl.TabIndex = 0;
            this.audioOut_lbl.Text = "Audio-out device interface:";
            this.audioOut_lbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.audioOut_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // audioOut_ddb
            // 
            this.audioOut_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.audioOut_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider.SetHelpKeyword(this.audioOut_ddb, "1413");
            this.helpProvider.SetHelpNavigator(this.audioOut_ddb, System.Windows.Forms.HelpNavigator.Topic);
            this.audioOut_ddb.Location = new System.Drawing.Point(220, 125);
            this.audioOut_ddb.Name = "audioOut_ddb";
            this.helpProvider.SetShowHelp(this.audioOut_ddb, false);
            this.audioOut_ddb.Size = new System.Drawing.Size(198, 22);
            this.audioOut_ddb.TabIndex = 2;
            this.audioOut_ddb.SelectedIndexChanged += new System.EventHandler(this.audioOut_ddb_SelectedIndexChanged);
            this.audioOut_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // ringOut_lbl
            // 
            this.ringOut_lbl.AutoSize = true;
            this.ringOut_lbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider.SetHelpKeyword(this.ringOut_lbl, "1414");
            this.helpProvider.SetHelpNavigator(this.ringOut_lbl, System.Windows.Forms.HelpNavigator.Topic);
            this.ringOut_lbl.Location = new System.Drawing.Point(47, 166);
            this.ringOut_lbl.Name = "ringOut_lbl";
            this.helpProvider.SetShowHelp(this.ringOut_lbl, false);
            this.ringOut_lbl.Size = new System.Drawing.Size(153, 13);
            this.ringOut_lbl.TabIndex = 0;
            this.ringOut_lbl.Text = "Ring-out device interface:";
            this.ringOut_lbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ringOut_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // ringOut_ddb
            // 
            this.ringOut_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ringOut_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider.SetHelpKeyword(this.ringOut_ddb, "1414");
            this.helpProvider.SetHelpNavigator(this.ringOut_ddb, System.Windows.Forms.HelpNavigator.Topic);
            this.ringOut_ddb.Location = new System.Drawing.Point(220, 166);
            this.ringOut_ddb.Name = "ringOut_ddb";
            this.helpProvider.SetShowHelp(this.ringOut_ddb, false);
            this.ringOut_ddb.Size = new System.Drawing.Size(198, 22);
            this.ringOut_ddb.TabIndex = 3;
            this.ringOut_ddb.SelectedIndexChanged += new System.EventHandler(this.ringOut_ddb_SelectedIndexChanged);
            this.ringOut_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // AdvancedAudioInterface
            // 
            this.AcceptButton = this.save_btn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(542, 294);
            this.Controls.Add(this.ringOut_ddb);
            this.Controls.Add(this.ringOut_lbl);
            this.Controls.Add(this.audioOut_lbl);
            this.Controls.Add(this.audioIn_lbl);
            this.Controls.Add(this.audioOut_ddb);
            this.Controls.Add(this.audioIn_ddb);
            this.Controls.Add(this.bannerUC);
            this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedAudioInterface";
			this.helpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Advanced Audio Device Interfaces";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }// end private void InitializeComponent()
#endregion

        /// <summary>
        /// Must run after InitializeComponent, which creates toolTip and the controls it targets.
        /// </summary>
        protected void SetToolTips()
        {
            // Set the ToolTips
            this.toolTip.SetToolTip(this.save_btn, "Save your settings and close this dialog");
            this.toolTip.SetToolTip(this.cancel_btn, "Close this dialog");
            this.toolTip.SetToolTip(this.audioIn_ddb, "Select one item from the list for your audio-in interface");
            this.toolTip.SetToolTip(this.audioOut_ddb, "Select one item from the list for your audio-out interface");
            this.toolTip.SetToolTip(this.ringOut_ddb, "Select one item from the list for your ring-out interface");
        }// end protected void SetToolTips()

        private void save_btn_Click(System.Object sender, System.EventArgs e)
        {
            string errorMsg = null;
            bool isReady = false;

            // Because all three boxes are drop-down lists, a selection can only be an item from
            // the loaded device lists. This check only fails when a list is empty or has no
            // selection.
            if(    (audioIn_ddb.SelectedItem != null) && (audioOut_ddb.SelectedItem != null)
                && (ringOut_ddb.SelectedItem != null)
                && (!audioIn_ddb.SelectedItem.ToString().Equals(""))
                && (!audioOut_ddb.SelectedItem.ToString().Equals(""))
                && (!ringOut_ddb.SelectedItem.ToString().Equals("")))
            {
                isReady = true;
            }
            else
            {
                isReady = false;
            }

            if (!isReady)
            {
                // Disables OK until one of the SelectedIndexChanged handlers sees all three
                // selections again and re-enables it.
                save_btn.Enabled = false;
                MessageBox.Show(this, "You have to select audio-in, audio-out and ring-out interfaces " 
                                             + "before you can click 'OK'",
                                                "CallaTor 8602 Messages",
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Hand);
            }
            else
            {
                if ((audioIn_ddb.SelectedItem != null) && !audioIn_ddb.SelectedItem.ToString().Equals("")
                    && (audioOut_ddb.SelectedItem != null) && !audioOut_ddb.SelectedItem.ToString().Equals(""))
                {
                    // Both the display name and the list index are stored. The name is what
                    // LoadAudioDevices matches against next time.
                    appPref.audioInInterface = audioIn_ddb.SelectedItem.ToString();
                    appPref.audioOutInterface = audioOut_ddb.SelectedItem.ToString();
                    appPref.audioInSelID = audioIn_ddb.SelectedIndex;
                    appPref.audioOutSelID = audioOut_ddb.SelectedIndex;
                }
                
                if ((ringOut_ddb.SelectedItem != null) && !ringOut_ddb.SelectedItem.ToString().Equals(""))
                {
                    appPref.ringOutInterface = ringOut_ddb.SelectedItem.ToString();
                    appPref.ringOutSelID = ringOut_ddb.SelectedIndex;
                }                

                // A null errorMsg is what ResetNextButton receives on success. Cancel passes a
                // message text instead.
                if (parent != null)
                {
                    parent.SelCustomedItem();
                    // enable NEXT button
                    parent.ResetNextButton(errorMsg);
                }

                // OK has no DialogResult set, so the dialog is closed explicitly here.
                Close();
            
            }// end if(    (audioIn_ddb.SelectedItem != null) && (audioOut_ddb.SelectedItem != null)

        }// end private void save_btn_Click(System.Object sender, System.EventArgs e)

        /// <summary>
        /// Leaves appPref untouched, so any change in the boxes is discarded.
        /// </summary>
        private void cancel_btn_Click(System.Object sender, System.EventArgs e)
        {
            string errorMsg = "Unspecified customed audio interfaces!"; // the settings page marks the audio interface as failed
            if (parent != null)
            {
                // enable NEXT button
                parent.ResetNextButton(errorMsg);
            }
            Close();
        }// end private void cancel_btn_Click(System.Object sender, System.EventArgs e)

        /// <summary>
        /// Re-enables OK after a failed attempt once every box has a selection. The two handlers
        /// below apply the same test.
        /// </summary>
        private void audioIn_ddb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (   (audioIn_ddb.SelectedItem != null) && (audioOut_ddb.SelectedItem != null)
                && (ringOut_ddb.SelectedItem != null))
            {
                save_btn.Enabled = true;
            }
        }// end private void audioIn_ddb_SelectedIndexChanged(object sender, System.EventArgs e)

        private void audioOut_ddb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (   (audioIn_ddb.SelectedItem != null) && (audioOut_ddb.SelectedItem != null)
                && (ringOut_ddb.SelectedItem != null))
            {
                save_btn.Enabled = true;
            }
        }// end private void audioOut_ddb_SelectedIndexChanged(object sender, System.EventArgs e)

        private void ringOut_ddb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (   (audioIn_ddb.SelectedItem != null) && (audioOut_ddb.SelectedItem != null)
                && (ringOut_ddb.SelectedItem != null))
            {
                save_btn.Enabled = true;
            }            
        }// end private void ringOut_ddb_SelectedIndexChanged(object sender, System.EventArgs e)

        /// <summary>
        /// The help keywords come from InitializeComponent (1412 for audio in, 1413 for audio out,
        /// 1414 for ring out). Each one is a numeric context id that opens a topic in the .chm
        /// file.
        /// </summary>
        private void control_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Control ctl = (Control)sender;
            string key = this.helpProvider.GetHelpKeyword(ctl);
			if ((key != null) && (key != ""))
            {
                try
                {
                    // A keyword that does not parse as an unsigned number throws, and the catch
                    // below drops it, so no help is shown.
                    UInt32 helpKeyword = UInt32.Parse(key);
                    CallaTor.Win32.HH1Interop.HtmlHelp_HelpContext(0, helpProvider.HelpNamespace, helpKeyword);
                }

                catch (Exception)
                {
                    // Do nothing
                }
            }
            {
                // Marking the request handled keeps it from reaching the form, whose help provider
                // would open the table of contents.
                hlpevent.Handled = true;
            }
        }

    }// end public class AdvancedAudioInterface : System.Windows.Forms.Form

}
