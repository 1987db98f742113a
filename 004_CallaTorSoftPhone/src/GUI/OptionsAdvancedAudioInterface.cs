/*
 * Shows a fixed dialog with three drop-down lists for the audio-in, audio-out and ring-out
 * devices. It fills them from the installed hardware and writes the chosen names and indexes back
 * to the shared AppPref object. The constructor starts the voice engine without a channel, wires
 * tool tips and F1 help, and points the HelpProvider at a compiled help file beside the
 * executable. Dispose closes the engine again, so each dialog instance brackets one Init/Close
 * pair. Nothing else fills the lists, so the caller must call LoadAudioDevices after construction
 * and check its result before showing the dialog. OK saves the choices, tells the parent Options
 * dialog and closes; Cancel only closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CydeLia;
using CallaTor.Win32;
using CallaTor.SoftPhone.GUI.ConfigurationWizard;
using System.Runtime.InteropServices;
using System.Text;

namespace CallaTor.SoftPhone.GUI
{
    /// <summary>
    /// The OptionsAdvancedAudioInterface class is for the advanced audio interface options window
    /// </summary>
    public class OptionsAdvancedAudioInterface : System.Windows.Forms.Form
    {

        #region Dll Imports

        /// <summary>
        /// Native logger used here for debug traces of engine start and stop and of every
        /// enumerated device name.
        /// </summary>
        [DllImport("infologwrapper.dll")]
        public static extern void LogMsg(LogErrEnum.ErrorLogType level, string msg);

        /// <summary>
        /// Starts the voice engine with no call channel so the device count and name calls below
        /// can be used; Dispose pairs it with CloseVEWithNoChannel.
        /// </summary>
        [DllImport("GIPSLibWrapper.dll")]
        public static extern int InitVEWithNoChannel();

        [DllImport("GIPSLibWrapper.dll")]
        public static extern int CloseVEWithNoChannel();

        [DllImport("GIPSLibWrapper.dll")]
        public static extern int GetNumDevsRecording();

        /// <summary>
        /// Fills devName with the name of the capture device at a zero-based index below
        /// GetNumDevsRecording(); len tells the native side how big the buffer is.
        /// </summary>
        [DllImport("GIPSLibWrapper.dll")]
        public static extern int GetRecordingDevName([In] Int32 index, StringBuilder devName, [In] Int32 len);

        [DllImport("GIPSLibWrapper.dll")]
        public static extern int GetNumDevsPlayout();

        [DllImport("GIPSLibWrapper.dll")]
        public static extern int GetPlayoutDevName([In] Int32 index, StringBuilder devName, [In] Int32 len);

        #endregion Dll Imports

        #region Members

        // constants
        private const int RENDER_TYPE = 0;
        private const int CAPTURE_TYPE = 1;

        /// <summary>
        /// Container that owns the tool tip and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public WizardBanner bannerUC;

        private Panel buttonPanel;
        private Wizard.Controls.EtchedLine etchedLine1;
        private Button cancel_btn;
        private Button save_btn;
        private Label ringOut_lbl;
        /// <summary>
        /// Holds the same playout device list as audioOut_ddb, so the ring and the call audio can
        /// be sent to different outputs.
        /// </summary>
        private ComboBox ringOut_ddb;
        /// <summary>
        /// Holds the per-control help keywords set in InitializeComponent; control_HelpRequested
        /// reads them and opens the topic itself.
        /// </summary>
        private HelpProvider helpProvider;

        // added for tool tips
        private ToolTip toolTip;

        // For registry work
        private AppPref appPref;

        // For Audio Device Selection
        private Label audioIn_lbl;
        private ComboBox audioIn_ddb;
        private Label audioOut_lbl;
        private ComboBox audioOut_ddb;

        // audio device lists
        private string[] aidevList;
        /// <summary>
        /// Device names from the last LoadAudioDevices call; each combo box holds the same strings
        /// in the same order, so a combo index is also an index into these arrays.
        /// </summary>
        private string[] aodevList;

        // link to parent options dialog
        // so when save causes us to close the dialog, we can let the
        // parent do a refresh
        private Options parent = null;

        // flag for VE init and close
        private Boolean m_initVE = false;

        #endregion Members

        /// <summary> 
        /// Constructor
        /// </summary>
        public OptionsAdvancedAudioInterface(CydeLia.AppPref _appPref, Options _parent)
        {
            // The controls must exist before tool tips and help handlers are attached to them
            // below.
            InitializeComponent();

            LogMsg(LogErrEnum.ErrorLogType.DBG, "OptionsAdvancedAudioInterface - calling InitVEWithNoChannel()...");
            // The engine is started here, before any device query, because LoadAudioDevices relies
            // on it when getVistaOS() is true; the return code is not checked.
            InitVEWithNoChannel();

            // Records that the engine is open; Dispose clears it after closing the engine.
            m_initVE = true;

            SetToolTips();

            // Only direct children of the form are walked, so the buttons inside buttonPanel do
            // not get this handler. Those that InitializeComponent already wired lose that copy
            // first, so one F1 opens the help once.
            foreach (Control child in this.Controls)
            {
                child.HelpRequested -= new HelpEventHandler(this.control_HelpRequested);
                child.HelpRequested += new HelpEventHandler(this.control_HelpRequested);
            }

            // Due to the new html creation tool's naming scheme
            // We must get the proper path to the html help file manually
            String skbPath = string.Empty;
            // Get the directory of the executable
            skbPath = Application.ExecutablePath;
            // Take the executable's folder, whatever its separator, and add the help file name
            skbPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(skbPath), "CallaTor_Model_8602_Softphone.chm");
            // set the HelpProvider object's HelpNameSpace property to the proper path
            helpProvider.HelpNamespace = skbPath;

            // For registry work
            appPref = _appPref;

            // save off parent pointer
            parent = _parent;

            // always start with false
            AudioDeviceManager.setACWFlag(false);
        }// end constructor

        /// <summary> 
        /// Load audio devices
        /// </summary>
        /// returns  integer - -1 for fail, 0 for success
        public int LoadAudioDevices()
        {
            // Returns -1 as soon as either device list comes back empty, and at that point any
            // combo not yet reached stays empty. Returns 0 once all three combos are filled and
            // each has a selection. When getVistaOS() is true the names come from the voice
            // engine, otherwise from AudioDeviceManager's candidate lists.
            String strLog;
            int sel = 0;

            // Clear out device lists
            audioOut_ddb.Items.Clear();
            // Clearing first lets the method be called again without duplicating entries.
            audioIn_ddb.Items.Clear();
            ringOut_ddb.Items.Clear();

            int i = 0;

            // Get Our Audio Device Lists
            if (null != appPref &&
                appPref.getVistaOS())
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "OptionsAdvancedAudioInterface.cs: calling VE APIs to get capture devices()...");

                int num_channels_in = 0;
                // Capture devices are counted once; a count of zero or less ends the load with -1
                // before any combo is filled.
                num_channels_in = GetNumDevsRecording();

                string[] capsList = null;
                if (0 < num_channels_in)
                {
                    capsList = new string[num_channels_in];

                    for (int j = 0; j < num_channels_in; j++)
                    {
                        // A fresh 256-character buffer is made for each device, so a short name
                        // never carries text left over from the previous one.
                        StringBuilder devName = new StringBuilder(256);
                        GetRecordingDevName(j, devName, devName.Capacity + 1);
                        strLog = string.Format("OptionsAdvancedAudioInterface.cs: capture device[{0}]: {1}", j, devName.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.DBG, strLog);

                        // Position j in capsList matches the engine's device index j.
                        capsList[j] = devName.ToString();
                    }
                }
                else
                {
                    return -1; // FAIL
                }

                aidevList = capsList;
            }
            else
            {
                aidevList = AudioDeviceManager.GetAudioInCandidates();
                // An empty candidate list fails the load the same way as a zero count from the
                // engine.
                if (aidevList.Length <= 0)
                {
                    return -1; // FAIL
                }
            }

            // Set up array in Combo for devices
            audioIn_ddb.Items.AddRange(aidevList);

            // The list is known to be non-empty here, so this exact-match selection is always
            // replaced by the index chosen below.
            audioIn_ddb.SelectedItem = appPref.audioInInterface; //Set back to original selection
            sel = -1;
            for (i = 0; i < aidevList.Length; i++)
            {
                // A device matches when its name is the saved name, so a saved "USB Headset" is
                // not taken for "USB".
                if (appPref.audioInInterface.Equals(aidevList[i]))
                {
                    sel = i;
                    break;
                }
            }
            // When no device matches, for instance because the saved device is no longer listed,
            // the first device is selected so the combo is never left blank.
            if (sel < 0)	//if not yet there
            {
                if (aidevList.Length > 0)	// if not empty
                {
                    audioIn_ddb.SelectedIndex = 0; //default to 0 (first dev.)
                }
            }
            else
            {
                audioIn_ddb.SelectedIndex = sel;
            }

            if (null != appPref &&
                appPref.getVistaOS())
            {
                String[] playoutList = null;

                LogMsg(LogErrEnum.ErrorLogType.DBG, "OptionsAdvancedAudioInterface.cs: calling VE APIs to get playout devices()...");
                int num_channels_out = 0;
                // Playout devices are counted the same way as capture; zero or less returns -1
                // with audioIn_ddb already filled and both output combos empty.
                num_channels_out = GetNumDevsPlayout();
                if (0 < num_channels_out)
                {
                    playoutList = new string[num_channels_out];
                    for (int j = 0; j < num_channels_out; j++)
                    {
                        StringBuilder devName = new StringBuilder(256);
                        GetPlayoutDevName(j, devName, devName.Capacity + 1);
                        strLog = string.Format("OptionsAdvancedAudioInterface.cs: playout device[{0}]: {1}", j, devName.ToString());
                        LogMsg(LogErrEnum.ErrorLogType.DBG, strLog);

                        playoutList[j] = devName.ToString();
                    }
                }
                else
                {
                    return -1; // FAIL
                }

                aodevList = playoutList;
            }
            else
            {
                aodevList = AudioDeviceManager.GetAudioOutCandidates();
                if (aodevList.Length <= 0)
                {
                    return -1; // FAIL
                }
            }

            // Set up array in Combo for devices
            audioOut_ddb.Items.AddRange(aodevList);
            // Both output combos get the same array, so their indexes refer to the same devices.
            ringOut_ddb.Items.AddRange(aodevList);

            audioOut_ddb.SelectedItem = appPref.audioOutInterface; //Set back to original selection
            i = 0;
            sel = -1;
            for (i = 0; i < aodevList.Length; i++)
            {
                // Uses the same rule as for capture, checked against audioOutInterface.
                if (appPref.audioOutInterface.Equals(aodevList[i]))
                {
                    sel = i;
                    break;
                }
            }
            if (sel < 0)	//if not yet there
            {
                if (aodevList.Length > 0)	// if not empty
                {
                    audioOut_ddb.SelectedIndex = 0; //default to 0 (first dev.)
                }
            }
            else
            {
                audioOut_ddb.SelectedIndex = sel;
            }

            ringOut_ddb.SelectedItem = appPref.ringOutInterface; //Set back to original selection
            int j2 = 0;
            int sel2 = -1;
            // Ring-out runs its own search against ringOutInterface, so it can end on a different
            // device than audio-out.
            for (j2 = 0; j2 < aodevList.Length; j2++)
            {
                if (appPref.ringOutInterface.Equals(aodevList[j2]))
                {
                    sel2 = j2;
                    break;
                }
            }
            if (sel2 < 0)	//if not yet there
            {
                if (aodevList.Length > 0)	// if not empty
                {
                    ringOut_ddb.SelectedIndex = 0; //default to 0 (first dev.)
                }
            }
            else
            {
                ringOut_ddb.SelectedIndex = sel2;
            }

            return 0; // SUCCESS
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The engine is closed only on an explicit Dispose (disposing true), matching the
            // single open done in the constructor.
            if (disposing)
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "OptionsAdvancedAudioInterface - calling CloseVEWithNoChannel()...");
                CloseVEWithNoChannel();

                m_initVE = false;

                if (components != null)
                {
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionsAdvancedAudioInterface));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bannerUC = new CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardBanner();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.etchedLine1 = new Wizard.Controls.EtchedLine();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.save_btn = new System.Windows.Forms.Button();
            this.ringOut_lbl = new System.Windows.Forms.Label();
            this.ringOut_ddb = new System.Windows.Forms.ComboBox();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.audioIn_lbl = new System.Windows.Forms.Label();
            this.audioIn_ddb = new System.Windows.Forms.ComboBox();
            this.audioOut_lbl = new System.Windows.Forms.Label();
            this.audioOut_ddb = new System.Windows.Forms.ComboBox();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bannerUC
            // 
            this.bannerUC.BackColor = System.Drawing.SystemColors.Window;
            this.bannerUC.Dock = System.Windows.Forms.DockStyle.Top;
            this.bannerUC.Location = new System.Drawing.Point(0, 0);
            this.bannerUC.Name = "bannerUC";
            this.bannerUC.Size = new System.Drawing.Size(542, 80);
            this.bannerUC.Subtitle = "Select an interface for each of the device interface options listed below.";
            this.bannerUC.TabIndex = 0;
            this.bannerUC.TabStop = false;
            this.bannerUC.Title = "";
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.etchedLine1,
																					  this.cancel_btn,
																					  this.save_btn});
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 216);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(542, 46);
            this.buttonPanel.TabIndex = 1;
            // 
            // etchedLine1
            // 
            this.etchedLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.etchedLine1.Edge = Wizard.Controls.EtchEdge.Top;
            this.etchedLine1.Location = new System.Drawing.Point(0, 0);
            this.etchedLine1.Name = "etchedLine1";
            this.etchedLine1.Size = new System.Drawing.Size(542, 9);
            this.etchedLine1.TabIndex = 0;
            this.etchedLine1.TabStop = false;
            // 
            // cancel_btn
            // 
            this.cancel_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancel_btn.Location = new System.Drawing.Point(436, 10);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(90, 27);
            this.cancel_btn.TabIndex = 5;
            this.cancel_btn.Text = "&Cancel";
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // save_btn
            // 
            this.save_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.save_btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.save_btn.Location = new System.Drawing.Point(334, 10);
            this.save_btn.Name = "save_btn";
            this.save_btn.Size = new System.Drawing.Size(90, 27);
            this.save_btn.TabIndex = 4;
            this.save_btn.Text = "O&K";
            this.save_btn.Click += new System.EventHandler(this.save_btn_Click);
            // 
            // ringOut_lbl
            // 
            this.ringOut_lbl.AutoSize = true;
            this.ringOut_lbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.helpProvider.SetHelpKeyword(this.ringOut_lbl, "1414");
            this.helpProvider.SetHelpNavigator(this.ringOut_lbl, System.Windows.Forms.HelpNavigator.Topic);
            this.ringOut_lbl.Location = new System.Drawing.Point(64, 176);
            this.ringOut_lbl.Name = "ringOut_lbl";
            this.helpProvider.SetShowHelp(this.ringOut_lbl, false);
            this.ringOut_lbl.Size = new System.Drawing.Size(190, 20);
            this.ringOut_lbl.TabIndex = 0;
            this.ringOut_lbl.Text = "Ring-out device interface:";
            this.ringOut_lbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ringOut_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // ringOut_ddb
            // 
            this.ringOut_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ringOut_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.helpProvider.SetHelpKeyword(this.ringOut_ddb, "1414");
            this.helpProvider.SetHelpNavigator(this.ringOut_ddb, System.Windows.Forms.HelpNavigator.Topic);
            this.ringOut_ddb.Location = new System.Drawing.Point(264, 176);
            this.ringOut_ddb.Name = "ringOut_ddb";
            this.helpProvider.SetShowHelp(this.ringOut_ddb, false);
            this.ringOut_ddb.Size = new System.Drawing.Size(208, 24);
            this.ringOut_ddb.TabIndex = 3;
            this.ringOut_ddb.SelectedIndexChanged += new System.EventHandler(this.ringOut_ddb_SelectedIndexChanged);
            this.ringOut_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // audioIn_lbl
            // 
            this.audioIn_lbl.AutoSize = true;
            this.audioIn_lbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.helpProvider.SetHelpKeyword(this.audioIn_lbl, "1412");
            this.helpProvider.SetHelpNavigator(this.audioIn_lbl, System.Windows.Forms.HelpNavigator.Topic);
            this.audioIn_lbl.Location = new System.Drawing.Point(64, 96);
            this.audioIn_lbl.Name = "audioIn_lbl";
            this.helpProvider.SetShowHelp(this.audioIn_lbl, false);
            this.audioIn_lbl.Size = new System.Drawing.Size(188, 20);
            this.audioIn_lbl.TabIndex = 4;
            this.audioIn_lbl.Text = "Audio-in device interface:";
            this.audioIn_lbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.audioIn_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // audioIn_ddb
            // 
            this.audioIn_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.audioIn_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.helpProvider.SetHelpKeyword(this.audioIn_ddb, "1412");
            this.helpProvider.SetHelpNavigator(this.audioIn_ddb, System.Windows.Forms.HelpNavigator.Topic);
            this.audioIn_ddb.Location = new System.Drawing.Point(264, 96);
            this.audioIn_ddb.Name = "audioIn_ddb";
            this.helpProvider.SetShowHelp(this.audioIn_ddb, false);
            this.audioIn_ddb.Size = new System.Drawing.Size(208, 24);
            this.audioIn_ddb.TabIndex = 5;
            this.audioIn_ddb.SelectedIndexChanged += new System.EventHandler(this.audioIn_ddb_SelectedIndexChanged);
            this.audioIn_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // audioOut_lbl
            // 
            this.audioOut_lbl.AutoSize = true;
            this.audioOut_lbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.helpProvider.SetHelpKeyword(this.audioOut_lbl, "1413");
            this.helpProvider.SetHelpNavigator(this.audioOut_lbl, System.Windows.Forms.HelpNavigator.Topic);
            this.audioOut_lbl.Location = new System.Drawing.Point(64, 136);
            this.audioOut_lbl.Name = "audioOut_lbl";
            this.helpProvider.SetShowHelp(this.audioOut_lbl, false);
            this.audioOut_lbl.Size = new System.Drawing.Size(198, 20);
            this.audioOut_lbl.TabIndex = 6;
            this.audioOut_lbl.Text = "Audio-out device interface:";
            this.audioOut_lbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.audioOut_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // audioOut_ddb
            // 
            this.audioOut_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.audioOut_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.helpProvider.SetHelpKeyword(this.audioOut_ddb, "1413");
            this.helpProvider.SetHelpNavigator(this.audioOut_ddb, System.Windows.Forms.HelpNavigator.Topic);
            this.audioOut_ddb.Location = new System.Drawing.Point(264, 136);
            this.audioOut_ddb.Name = "audioOut_ddb";
            this.helpProvider.SetShowHelp(this.audioOut_ddb, false);
            this.audioOut_ddb.Size = new System.Drawing.Size(208, 24);
            this.audioOut_ddb.TabIndex = 7;
            this.audioOut_ddb.SelectedIndexChanged += new System.EventHandler(this.audioOut_ddb_SelectedIndexChanged);
            this.audioOut_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
            // 
            // OptionsAdvancedAudioInterface
            // 
            this.AcceptButton = this.save_btn;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(542, 262);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.audioOut_ddb,
																		  this.audioOut_lbl,
																		  this.audioIn_lbl,
																		  this.ringOut_lbl,
																		  this.audioIn_ddb,
																		  this.ringOut_ddb,
																		  this.bannerUC,
																		  this.buttonPanel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsAdvancedAudioInterface";
            this.helpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Advanced Audio Device Interfaces";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code


        #region Misc Functions

        /// <summary>
        /// Setup the tool tips
        /// </summary>
        protected void SetToolTips()
        {
            // Tool tips go on the two buttons and the three lists; the labels get none.
            this.toolTip.SetToolTip(this.save_btn,
                "Save your settings and close this dialog");

            this.toolTip.SetToolTip(this.cancel_btn,
                "Close this dialog");

            this.toolTip.SetToolTip(this.audioIn_ddb,
                "Select one item from the list for your audio-in interface");

            this.toolTip.SetToolTip(this.audioOut_ddb,
                "Select one item from the list for your audio-out interface");

            this.toolTip.SetToolTip(this.ringOut_ddb,
                "Select one item from the list for your ring-out interface");
        }

        #endregion Misc Functions


        #region Events


        /// <summary>
        /// Save the changes and close the window
        /// </summary>
        /// <param name="sender">The "Save" button</param>
        /// <param name="e">Arguiments associated with the "Click" event</param>
        private void save_btn_Click(object sender, System.EventArgs e)
        {
            // See if we have an audio "in" device selected to save
            if ((this.audioIn_ddb.SelectedItem != null) &&
                (!this.audioIn_ddb.SelectedItem.ToString().Equals("")))
            {
                // Each setting is written only when its list has a non-empty selection, so a blank
                // list leaves the stored value unchanged. The index is stored next to the name and
                // is the position in the list built by the last LoadAudioDevices call.
                this.appPref.audioInInterface = this.audioIn_ddb.SelectedItem.ToString();
                this.appPref.audioInSelID = this.audioIn_ddb.SelectedIndex;
            }

            // See if we have an audio "out" device selected to save
            if ((this.audioOut_ddb.SelectedItem != null) &&
                (!this.audioOut_ddb.SelectedItem.ToString().Equals("")))
            {
                this.appPref.audioOutInterface = this.audioOut_ddb.SelectedItem.ToString();
                this.appPref.audioOutSelID = this.audioOut_ddb.SelectedIndex;
            }

            // See if we have an audio "ring" device selected to save
            if ((this.ringOut_ddb.SelectedItem != null) &&
                (!this.ringOut_ddb.SelectedItem.ToString().Equals("")))
            {
                this.appPref.ringOutInterface = this.ringOut_ddb.SelectedItem.ToString();
                this.appPref.ringOutSelID = this.ringOut_ddb.SelectedIndex;
            }

            // Update current parent dialog to select proper radio button
            if (null != this.parent)
            {
                // Called after all three writes, and only when a parent was passed to the
                // constructor.
                this.parent.SelCustomedItem();
            }

            // Kill the window
            this.Close();
        }


        /// <summary>
        /// Close the window without saving any changes
        /// </summary>
        /// <param name="sender">The "Cancel" button</param>
        /// <param name="e">Arguments associated with the "Click" event</param>
        private void cancel_btn_Click(object sender, System.EventArgs e)
        {
            // Kill the window
            this.Close();
        }


        /// <summary>
        /// Event for ringOut device selection changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ringOut_ddb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // OK is enabled only once all three lists have a selection; none of these handlers
            // ever disables it again.
            if ((null != this.audioIn_ddb.SelectedItem) && (null != this.audioOut_ddb.SelectedItem) && (null != this.ringOut_ddb.SelectedItem))
            {
                this.save_btn.Enabled = true;
            }
        }


        /// <summary>
        /// Event for audioIn device selection changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void audioIn_ddb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same all-three check as the ring-out handler.
            if ((null != this.audioIn_ddb.SelectedItem) && (null != this.audioOut_ddb.SelectedItem) && (null != this.ringOut_ddb.SelectedItem))
            {
                this.save_btn.Enabled = true;
            }
        }


        /// <summary>
        /// Event for audioOut device selection changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void audioOut_ddb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same all-three check as the ring-out handler.
            if ((null != this.audioIn_ddb.SelectedItem) && (null != this.audioOut_ddb.SelectedItem) && (null != this.ringOut_ddb.SelectedItem))
            {
                this.save_btn.Enabled = true;
            }
        }


        /// <summary>
        /// Called when a control on the window registers a "Help Requested" event.
        /// Ex. When a tab key is pressed, and the user hits F1 the control that 
        /// gets the "Help Requsted" event is the control in focus.  This section
        /// of code determines that control and attempts to launch the proper
        /// help file given a control that registers this event.
        /// </summary>
        /// <param name="sender">The control that fired the "Help Requested" event</param>
        /// <param name="hlpevent">"Help Requested" event arguiments</param>
        private void control_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Set up the delegate to be Control as opposed to another type
            // such as Button, CheckBox or whatever control type may be sending us the event.
            Control spawningControl = (Control)sender;

            // Find out what if there is a help topic associated with the given control
            String strHelpKeyword = this.helpProvider.GetHelpKeyword(spawningControl);

            // Make sure the keyword isn't an empty string or a null reference
            if ((strHelpKeyword != null) && (strHelpKeyword != ""))
            {
                // The keywords set in InitializeComponent are digit strings. UInt32.Parse turns
                // one into the context ID that HtmlHelp opens in the help file. A keyword that
                // does not parse is dropped silently and no help is shown. Handled is set either
                // way, so the event is marked as dealt with even when nothing opens.
                try
                {
                    // Convert the string we received to an unsigned integer
                    UInt32 nHelpContextID = UInt32.Parse(strHelpKeyword);

                    // Pass that unsigned integer (HELP CONTEXT ID) to the HtmlHelp method
                    // to launch the help file from the top of the page to the section given
                    // by the topic id given previously.
                    HH1Interop.HtmlHelp_HelpContext(0, this.helpProvider.HelpNamespace, nHelpContextID);

                }
                catch (Exception)//threw an exception due to a number format issue
                {
                    // eat the exception
                }
            }

            // Set the handled property to true.  The help request has been met!
            hlpevent.Handled = true;
        }

        #endregion Events
    }
}
