/*
 * Shows a modal options dialog that copies the preferences object into tabbed controls, lets the
 * user edit them, and on OK validates and writes them back. It also applies power and screen-saver
 * settings through Windows calls and sends DND and advanced settings to the phone server over the
 * ECP link. The constructor fills the audio-interface list for the detected Windows version,
 * subscribes to ConfigEvent and calls setControls. Each later ConfigEvent builds one GroupBox per
 * parameter section on the Advanced tab. Validation handlers record problems in error_hash, keyed
 * by control; validate_audio_ddb either reports one pending error or saves everything and sets
 * DialogResult.OK. Dynamic controls are handed advanced_hash and error_hash, and saveAdvanced
 * sends one set_cfg_info command per advanced_hash entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using Microsoft.Win32;
using CallaTor.SoftPhone.Communication;
using CallaTor.SoftPhone.GUI.ConfigurationControl;
using CydeLia;

namespace CallaTor.SoftPhone.GUI
{
    /// <summary>
    /// DialogResult becomes OK only inside validate_audio_ddb, after advanced settings, dialog
    /// preferences and persisted preferences have all been saved.
    /// </summary>
    public sealed class Options : System.Windows.Forms.Form
    {		
        /// <summary>
        /// validate_audio_ddb compares incoming error text against these two strings by value;
        /// either one pins the error icon on audioInterface_ddb instead of on the sender.
        /// </summary>
        private const string AUDIO_INTERFACE = "Unspecified endpoint audio interface!";
        private const string CUSTOMED_INTERFACES = "Unspecified customed audio interfaces!";

        /// <summary>
        /// Only one of these labels is ever in the audio list, chosen by appPref.getVistaOS();
        /// every later check compares the selection against the label for the current OS.
        /// </summary>
        private const string CUSTOM_IF_TEXT_XP = "Custom";
        private const string CUSTOM_IF_TEXT_VISTA = "Vista Audio Devices";
        private const char ENTER = (char) 13;
        private const int CC_HEIGHT = 32;
        /// <summary>
        /// Serves both as the left margin of every group box and dynamic control and as the
        /// starting y offset of the first group box on the Advanced tab.
        /// </summary>
        private const int XPOS = 15;
        /// <summary>
        /// Vertical gap between consecutive group boxes; ecpLink_ConfigEvent also subtracts it from
        /// the panel width when sizing them.
        /// </summary>
        private const int SPACE_BETWEEN_GBX = 30;
        private const int SPACE_BETWEEN_CC = 15;
        /// <summary>
        /// The label constants must equal the designer's transparencyLevel_ddb item strings
        /// exactly, because setControls selects by item equality and savePreferences switches on
        /// the selected text. Note the pairing: SEMI means "More Transparent" at 50 percent and
        /// MODERATELY means "Less Transparent" at 25 percent.
        /// </summary>
        private const string VERY_TRANSPARENT = "Very Transparent";
        private const string SEMI_TRANSPARENT = "More Transparent";
        private const string MODERATELY_TRANSPARENT = "Less Transparent";
        private const string NOT_TRANSPARENT = "Not Transparent";
        private const int VERY_TRANSPARENT_PERCENT = 75;
        private const int SEMI_TRANSPARENT_PERCENT = 50;
        private const int MODERATELY_TRANSPARENT_PERCENT = 25;

        /// <summary>
        /// Win32 call that savePreferences uses to switch the system screen saver on or off.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", SetLastError = true)]
        public static extern int SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWiniIni);

        [System.Runtime.InteropServices.DllImport("vistammwrapper.dll")]
    	public static extern int GetFullDuplexDeviceCounts();

        [System.Runtime.InteropServices.DllImport("vistammwrapper.dll")]
        public static extern void GetFullDuplexDeviceCandidates([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out,
            System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = 
            System.Runtime.InteropServices.UnmanagedType.LPWStr)] string[] strArray, ref int size);
        [System.Runtime.InteropServices.DllImport("vistammwrapper.dll")]
        public static extern void FreeStrings();

        /// <summary>
        /// Native logger behind the DBG trace lines written throughout the dialog.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("infologwrapper.dll")]
        public static extern void LogMsg(LogErrEnum.ErrorLogType level, string msg);
		
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox alwaysOnTop_cbx;
        private System.Windows.Forms.CheckBox noSleepWhenRunning_cbx;
        private System.Windows.Forms.ErrorProvider optionsErrorProvider;
        private System.Windows.Forms.Label warningTitle_lbl;
        private System.Windows.Forms.Label warningValue_lbl;
        private System.Windows.Forms.Panel dynamicControls_pnl;
        private System.Windows.Forms.CheckBox runOnWindowsStart_cbx;
        private System.Windows.Forms.Button okay_btn;
        private System.Windows.Forms.Button cancel_btn;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.TabPage advanced;
        private System.Windows.Forms.RadioButton noSaverOnCall_rbn;
        private System.Windows.Forms.RadioButton noSaverWhenRunning_rbn;
        private System.Windows.Forms.TabPage other_tab;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage dnd_tab;
        private System.Windows.Forms.TextBox exitMessageNumber_tbx;
        private System.Windows.Forms.TextBox exitMessageText_tbx;
        private System.Windows.Forms.TextBox idleMessageText_tbx;
        private System.Windows.Forms.TextBox idleMessageNumber_tbx;
        private System.Windows.Forms.Label idleMessage1_lbl;
        private System.Windows.Forms.Label idleMessageTimeout_lbl;
        private System.Windows.Forms.Label idleMessage2_lbl;
        private System.Windows.Forms.TextBox idleMessageTimeout_tbx;
        private System.Windows.Forms.CheckBox idleMessage_cbx;
        private System.Windows.Forms.Label exitMessageText_lbl;
        private System.Windows.Forms.CheckBox exitMessage_cbx;
        private System.Windows.Forms.Label exitMessage_lbl;
        private System.Windows.Forms.Label start_lbl;
        private System.Windows.Forms.Button techSupport_btn;
        private System.Windows.Forms.Button default_btn;
        private System.Windows.Forms.TextBox techSupportEmail_tbx;
        private System.Windows.Forms.ComboBox audioInterface_ddb;
        private System.Windows.Forms.Label audioInterface_lbl;
        private System.Windows.Forms.Label techSupportEmail_lbl;
        private System.Windows.Forms.Label general_lbl;
        private System.Windows.Forms.Label receiveCall_lbl;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.RadioButton showOnRing_rbn;
        private System.Windows.Forms.RadioButton makeActive_rbn;
        private System.Windows.Forms.RadioButton notActive_rbn;
        private System.Windows.Forms.Label generalApp_lbl;
        private System.Windows.Forms.Label transparency_lbl;
        private System.Windows.Forms.Label audio_lbl;
        private System.Windows.Forms.Label configuration_lbl;
        private System.Windows.Forms.Label techSupport_lbl;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel bspace1_pnl;
        private System.Windows.Forms.Panel bspace2_pnl;
        private System.Windows.Forms.Panel apspace_pnl;
        private System.Windows.Forms.Panel dspace1_pnl;
        private System.Windows.Forms.Panel dspace2_pnl;
        private System.Windows.Forms.ComboBox transparencyLevel_ddb;
        private System.Windows.Forms.CheckBox dndAutomatic_cbx;
        private System.Windows.Forms.Panel receiveCall_pnl;
        private System.Windows.Forms.Label screenSaver_lbl;
        private System.Windows.Forms.Panel screenSaver_pnl;
        private System.Windows.Forms.RadioButton showScreenSaver_rbn;
        private System.Windows.Forms.CheckBox dualDeviceRing_cbx;
        private System.Windows.Forms.TabPage behavior_tab;
        private System.Windows.Forms.TabPage appearance_tab;
        private System.Windows.Forms.Label transparencyLevel_lbl;

        /// <summary>
        /// Handed to every dynamic control built in ecpLink_ConfigEvent; saveAdvanced sends each
        /// entry to the server with the key as parm_id and the value as the new setting.
        /// </summary>
        private System.Collections.Hashtable advanced_hash = new System.Collections.Hashtable();
        /// <summary>
        /// Pending validation errors. The key is the offending control; the value is a
        /// DictionaryEntry whose Key is the message and whose Value locates the tab to show: a
        /// TabPage, audioInterface_ddb itself, or null for the Advanced tab. OK saves only when
        /// this is empty.
        /// </summary>
        private System.Collections.Hashtable error_hash = new System.Collections.Hashtable();
        private AppPref appPref;
        private EMail email;
        private SocketECPComm ecpLink;
        private AudioDeviceSnapshot audioDeviceSnapshot;
        /// <summary>
        /// Running y offset of the next control inside the current group box; reset to XPOS + 3 at
        /// each new section and moved down 32 per control by setBaseControlProperties.
        /// </summary>
        private int ypos = XPOS;
        /// <summary>
        /// Tab index for dynamic controls; it increments across all group boxes and is never reset.
        /// </summary>
        private int tabIndex = 0;
        /// <summary>
        /// Group box width, recomputed from the panel's client width at every ConfigEvent.
        /// </summary>
        private int XSIZE = 502;
        /// <summary>
        /// Created on the first click of customedBtn and reused on later clicks.
        /// </summary>
        private OptionsAdvancedAudioInterface customedDlg;
        private System.Windows.Forms.CheckBox enableHeadset_cbx;
        private System.Windows.Forms.ComboBox echoAlgorithm_ddb;
        private System.Windows.Forms.Label echoAlgorithm_lbl;
        private System.Windows.Forms.Label diagnostic_lbl;
        private System.Windows.Forms.Button enableDxBtn;
        private System.Windows.Forms.Button customedBtn;
        private System.Windows.Forms.Button disableDxBtn;
        /// <summary>
        /// Set only when the XP candidate list holds nothing but the custom label; the constructor
        /// then skips the event subscription and setControls.
        /// </summary>
        private bool bNoAudioDevs = false;

        /// <summary>
        /// Order matters here. The audio list is filled before setControls so the stored choice can
        /// be matched against real entries. appPref is assigned before the OS test that reads it.
        /// </summary>
        public Options(SocketECPComm _ecpLink, AppPref _appPref, EMail _email, ref AudioDeviceSnapshot _audioDeviceSnapshot)
        {
            InitializeComponent();

            // remove all the initial items from the combobox
            audioInterface_ddb.Items.Clear();

			// Only direct children of the form get this handler here, that is the tab control and
			// the two buttons; nested controls are wired individually in InitializeComponent or
			// ecpLink_ConfigEvent.
			foreach(Control ctrl in Controls){
                ctrl.HelpRequested += new HelpEventHandler(control_HelpRequested);
            }

            // Set the name of the help file
            string assemblyPath = Application.ExecutablePath;
            // Takes the executable's folder and appends the help file name, so the help file must
            // sit beside the executable; control_HelpRequested passes this path to HTML Help.
            assemblyPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(assemblyPath), "CallaTor_Model_8602_Softphone.chm");
            helpProvider.HelpNamespace = assemblyPath;

            // enable Headset checkbox
            {
                // The headset box is clickable only when the snapshot reports the headset
                // connected, and shows checked only if it is also active; savePreferences writes
                // the box back into the snapshot's active flag.
                enableHeadset_cbx.Enabled = _audioDeviceSnapshot.PlantronicsCS50USBConnected;
                enableHeadset_cbx.Checked = enableHeadset_cbx.Enabled && _audioDeviceSnapshot.PlantronicsCS50USBActive;
            }

            appPref   = _appPref;
            ecpLink   = _ecpLink;

            // clear audio choices flag
            AudioDeviceManager.setACWFlag(false);

            // On Vista and later the list gets only the custom label, so device choice goes
            // through the Advanced... dialog; otherwise the system device candidates are listed.
            if ((appPref != null) && (appPref.getVistaOS()))
            {
                // add Vista choice
                string[] items = { CUSTOM_IF_TEXT_VISTA };
                audioInterface_ddb.Items.AddRange(items);
            }
            else
            {
                // add XP choice(s)
                string msg = string.Format("Options.cs: XP - calling AudioDeviceManager.GetSystemDeviceCandidates()...");
                LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
                // The first candidate is read for the log line. A list made of exactly the XP
                // custom label means no real device, which sets bNoAudioDevs.
                string[] items = AudioDeviceManager.GetSystemDeviceCandidates();
                audioInterface_ddb.Items.AddRange(items);
                msg = String.Format("list cnt: {0}, first item: {1}", items.Length , items[0].ToString());
                LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
                if ((items.Length == 1) && (items[0].Equals(CUSTOM_IF_TEXT_XP)))
                {
                    bNoAudioDevs = true;
                }
            }

            // With no devices the dialog skips the ConfigEvent subscription and setControls, so
            // controls keep their designer defaults and only the error box below is shown.
            // Kept whether or not devices were found, since the tech-support button uses it in
            // both cases.
            email = _email;
            if (bNoAudioDevs == false)
            {
                // Removed again in OnClosing; each event adds group boxes to the Advanced tab.
                ecpLink.ConfigEvent += new ConfigEventHandler(ecpLink_ConfigEvent);

                audioDeviceSnapshot = _audioDeviceSnapshot;

                customedDlg = null;

                // fill-up the controls with the values from registry
                setControls();

                // control customed button
                if (audioInterface_ddb.SelectedItem != null)
                {
                    // customed mode cba: Vista or XP
                    if ((appPref != null) && (appPref.getVistaOS()))
                    {
                        // set customed mode
                        if (audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA))
                            customedBtn.Enabled = true;
                        else
                        {
                            customedBtn.Enabled = false;
                        }
                    }
                    else
                    {
                        if (audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP))
                            customedBtn.Enabled = true;
                        else
                        {
                            customedBtn.Enabled = false;
                        }
                    }
                }
                else
                {
                    // No selection also leaves the custom button disabled.
                    // audioInterface_ddb_SelectedIndexChanged reapplies the same rule on every
                    // later selection change.
                    customedBtn.Enabled = false;
                }
            }
            else
                MessageBox.Show(this, 
                    "There is no enabled audio interface in your system. Please exit the 8602, install and enable audio interfaces in your system and restart the 8602 Softphone!",
                    "CallaTor 8602 Messages", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }  // end of options constructor

        // call this method to select custom from parent form
        public void SelCustomedItem()
        {
            // Picks the Vista or the XP custom label with the same getVistaOS test used throughout
            // the dialog and selects it in the list.
            if ((appPref != null) && (appPref.getVistaOS()))
            {
                audioInterface_ddb.SelectedItem = CUSTOM_IF_TEXT_VISTA;    // Vista
            }
            else
            {
                audioInterface_ddb.SelectedItem = CUSTOM_IF_TEXT_XP;    // XP
            }
        }
        // to reset Next button
        public void ResetNextButton(string errorMsg)
        {
            // A null errorMsg means the caller found the audio setup valid, so validate_audio_ddb
            // saves and closes if no other error is pending. A message equal to AUDIO_INTERFACE or
            // CUSTOMED_INTERFACES is pinned on audioInterface_ddb and shown.
            bool ok = true;  // valid

            if (errorMsg != null) ok = false;    // not valid
            validate_audio_ddb(null, errorMsg, ok);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout with five tabs: Behavior, Do Not Disturb, Appearance, Audio and
        /// Other Settings, Advanced. Only the three DND number boxes use TextBox_OnValidatingInt,
        /// and only the e-mail box uses TextBox_OnValidatingStr. The DND checkboxes reach
        /// OnCheckChanged through Click, and OK and Cancel are the form's Accept and Cancel
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
        	components = new System.ComponentModel.Container();
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
        	this.tabControl = new System.Windows.Forms.TabControl();
        	this.behavior_tab = new System.Windows.Forms.TabPage();
        	this.receiveCall_pnl = new System.Windows.Forms.Panel();
        	this.notActive_rbn = new System.Windows.Forms.RadioButton();
        	this.makeActive_rbn = new System.Windows.Forms.RadioButton();
        	this.showOnRing_rbn = new System.Windows.Forms.RadioButton();
        	this.screenSaver_lbl = new System.Windows.Forms.Label();
        	this.general_lbl = new System.Windows.Forms.Label();
        	this.runOnWindowsStart_cbx = new System.Windows.Forms.CheckBox();
        	this.screenSaver_pnl = new System.Windows.Forms.Panel();
        	this.showScreenSaver_rbn = new System.Windows.Forms.RadioButton();
        	this.noSaverWhenRunning_rbn = new System.Windows.Forms.RadioButton();
        	this.noSaverOnCall_rbn = new System.Windows.Forms.RadioButton();
        	this.receiveCall_lbl = new System.Windows.Forms.Label();
        	this.noSleepWhenRunning_cbx = new System.Windows.Forms.CheckBox();
        	this.dnd_tab = new System.Windows.Forms.TabPage();
        	this.start_lbl = new System.Windows.Forms.Label();
        	this.exitMessageNumber_tbx = new System.Windows.Forms.TextBox();
        	this.exitMessageText_tbx = new System.Windows.Forms.TextBox();
        	this.idleMessageText_tbx = new System.Windows.Forms.TextBox();
        	this.idleMessageNumber_tbx = new System.Windows.Forms.TextBox();
        	this.idleMessage1_lbl = new System.Windows.Forms.Label();
        	this.idleMessageTimeout_lbl = new System.Windows.Forms.Label();
        	this.idleMessage2_lbl = new System.Windows.Forms.Label();
        	this.idleMessageTimeout_tbx = new System.Windows.Forms.TextBox();
        	this.idleMessage_cbx = new System.Windows.Forms.CheckBox();
        	this.exitMessageText_lbl = new System.Windows.Forms.Label();
        	this.exitMessage_cbx = new System.Windows.Forms.CheckBox();
        	this.exitMessage_lbl = new System.Windows.Forms.Label();
        	this.dndAutomatic_cbx = new System.Windows.Forms.CheckBox();
        	this.appearance_tab = new System.Windows.Forms.TabPage();
        	this.transparencyLevel_ddb = new System.Windows.Forms.ComboBox();
        	this.transparencyLevel_lbl = new System.Windows.Forms.Label();
        	this.apspace_pnl = new System.Windows.Forms.Panel();
        	this.transparency_lbl = new System.Windows.Forms.Label();
        	this.generalApp_lbl = new System.Windows.Forms.Label();
        	this.alwaysOnTop_cbx = new System.Windows.Forms.CheckBox();
        	this.other_tab = new System.Windows.Forms.TabPage();
        	this.customedBtn = new System.Windows.Forms.Button();
        	this.disableDxBtn = new System.Windows.Forms.Button();
        	this.enableDxBtn = new System.Windows.Forms.Button();
        	this.diagnostic_lbl = new System.Windows.Forms.Label();
        	this.echoAlgorithm_lbl = new System.Windows.Forms.Label();
        	this.echoAlgorithm_ddb = new System.Windows.Forms.ComboBox();
        	this.enableHeadset_cbx = new System.Windows.Forms.CheckBox();
        	this.dualDeviceRing_cbx = new System.Windows.Forms.CheckBox();
        	this.panel3 = new System.Windows.Forms.Panel();
        	this.panel2 = new System.Windows.Forms.Panel();
        	this.configuration_lbl = new System.Windows.Forms.Label();
        	this.techSupport_lbl = new System.Windows.Forms.Label();
        	this.audio_lbl = new System.Windows.Forms.Label();
        	this.techSupportEmail_tbx = new System.Windows.Forms.TextBox();
        	this.audioInterface_ddb = new System.Windows.Forms.ComboBox();
        	this.audioInterface_lbl = new System.Windows.Forms.Label();
        	this.techSupportEmail_lbl = new System.Windows.Forms.Label();
        	this.techSupport_btn = new System.Windows.Forms.Button();
        	this.default_btn = new System.Windows.Forms.Button();
        	this.advanced = new System.Windows.Forms.TabPage();
        	this.dynamicControls_pnl = new System.Windows.Forms.Panel();
        	this.warningValue_lbl = new System.Windows.Forms.Label();
        	this.warningTitle_lbl = new System.Windows.Forms.Label();
        	this.optionsErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
        	this.okay_btn = new System.Windows.Forms.Button();
        	this.cancel_btn = new System.Windows.Forms.Button();
        	this.helpProvider = new System.Windows.Forms.HelpProvider();
        	this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        	this.bspace2_pnl = new System.Windows.Forms.Panel();
        	this.bspace1_pnl = new System.Windows.Forms.Panel();
        	this.dspace2_pnl = new System.Windows.Forms.Panel();
        	this.dspace1_pnl = new System.Windows.Forms.Panel();
        	this.tabControl.SuspendLayout();
        	this.behavior_tab.SuspendLayout();
        	this.receiveCall_pnl.SuspendLayout();
        	this.screenSaver_pnl.SuspendLayout();
        	this.dnd_tab.SuspendLayout();
        	this.appearance_tab.SuspendLayout();
        	this.other_tab.SuspendLayout();
        	this.advanced.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.optionsErrorProvider)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// tabControl
        	// 
        	this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        	this.tabControl.Controls.Add(this.behavior_tab);
        	this.tabControl.Controls.Add(this.dnd_tab);
        	this.tabControl.Controls.Add(this.appearance_tab);
        	this.tabControl.Controls.Add(this.other_tab);
        	this.tabControl.Controls.Add(this.advanced);
        	this.tabControl.Cursor = System.Windows.Forms.Cursors.Default;
        	this.tabControl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.tabControl, "");
        	this.tabControl.Location = new System.Drawing.Point(12, 8);
        	this.tabControl.Name = "tabControl";
        	this.tabControl.SelectedIndex = 0;
        	this.helpProvider.SetShowHelp(this.tabControl, false);
        	this.tabControl.Size = new System.Drawing.Size(592, 496);
        	this.tabControl.TabIndex = 0;
        	this.tabControl.Click += new System.EventHandler(this.tabControl_Click);
        	// 
        	// behavior_tab
        	// 
        	this.behavior_tab.AutoScroll = true;
        	this.behavior_tab.BackColor = System.Drawing.SystemColors.Control;
        	this.behavior_tab.Controls.Add(this.bspace2_pnl);
        	this.behavior_tab.Controls.Add(this.bspace1_pnl);
        	this.behavior_tab.Controls.Add(this.receiveCall_pnl);
        	this.behavior_tab.Controls.Add(this.screenSaver_lbl);
        	this.behavior_tab.Controls.Add(this.general_lbl);
        	this.behavior_tab.Controls.Add(this.runOnWindowsStart_cbx);
        	this.behavior_tab.Controls.Add(this.screenSaver_pnl);
        	this.behavior_tab.Controls.Add(this.receiveCall_lbl);
        	this.behavior_tab.Controls.Add(this.noSleepWhenRunning_cbx);
        	this.behavior_tab.Location = new System.Drawing.Point(4, 23);
        	this.behavior_tab.Name = "behavior_tab";
        	this.behavior_tab.Size = new System.Drawing.Size(584, 469);
        	this.behavior_tab.TabIndex = 2;
        	this.behavior_tab.Text = "Behavior";
        	// 
        	// receiveCall_pnl
        	// 
        	this.receiveCall_pnl.Controls.Add(this.notActive_rbn);
        	this.receiveCall_pnl.Controls.Add(this.makeActive_rbn);
        	this.receiveCall_pnl.Controls.Add(this.showOnRing_rbn);
        	this.receiveCall_pnl.Location = new System.Drawing.Point(144, 152);
        	this.receiveCall_pnl.Name = "receiveCall_pnl";
        	this.receiveCall_pnl.Size = new System.Drawing.Size(224, 72);
        	this.receiveCall_pnl.TabIndex = 4;
        	// 
        	// notActive_rbn
        	// 
        	this.notActive_rbn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.notActive_rbn, "1174");
        	this.helpProvider.SetHelpNavigator(this.notActive_rbn, System.Windows.Forms.HelpNavigator.Topic);
        	this.notActive_rbn.Location = new System.Drawing.Point(0, 48);
        	this.notActive_rbn.Name = "notActive_rbn";
        	this.helpProvider.SetShowHelp(this.notActive_rbn, false);
        	this.notActive_rbn.Size = new System.Drawing.Size(216, 24);
        	this.notActive_rbn.TabIndex = 3;
        	this.notActive_rbn.Text = "Do nothing";
        	this.toolTip.SetToolTip(this.notActive_rbn, "Do not bring the 8602 to the top of all open windows when it receives an call");
        	this.notActive_rbn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// makeActive_rbn
        	// 
        	this.makeActive_rbn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.makeActive_rbn, "1173");
        	this.helpProvider.SetHelpNavigator(this.makeActive_rbn, System.Windows.Forms.HelpNavigator.Topic);
        	this.makeActive_rbn.Location = new System.Drawing.Point(0, 24);
        	this.makeActive_rbn.Name = "makeActive_rbn";
        	this.helpProvider.SetShowHelp(this.makeActive_rbn, false);
        	this.makeActive_rbn.Size = new System.Drawing.Size(216, 24);
        	this.makeActive_rbn.TabIndex = 2;
        	this.makeActive_rbn.Text = "Show the 8602 and make it active";
        	this.toolTip.SetToolTip(this.makeActive_rbn, "Bring the 8602 to the front of all windows and make it the active window");
        	this.makeActive_rbn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// showOnRing_rbn
        	// 
        	this.showOnRing_rbn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.showOnRing_rbn, "1172");
        	this.helpProvider.SetHelpNavigator(this.showOnRing_rbn, System.Windows.Forms.HelpNavigator.Topic);
        	this.showOnRing_rbn.Location = new System.Drawing.Point(0, 0);
        	this.showOnRing_rbn.Name = "showOnRing_rbn";
        	this.helpProvider.SetShowHelp(this.showOnRing_rbn, false);
        	this.showOnRing_rbn.Size = new System.Drawing.Size(216, 24);
        	this.showOnRing_rbn.TabIndex = 1;
        	this.showOnRing_rbn.Text = "Show the 8602";
        	this.toolTip.SetToolTip(this.showOnRing_rbn, "Bring the 8602 to the front of all windows but do not make it the active window");
        	this.showOnRing_rbn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// screenSaver_lbl
        	// 
        	this.screenSaver_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.screenSaver_lbl.Location = new System.Drawing.Point(72, 256);
        	this.screenSaver_lbl.Name = "screenSaver_lbl";
        	this.screenSaver_lbl.Size = new System.Drawing.Size(88, 16);
        	this.screenSaver_lbl.TabIndex = 0;
        	this.screenSaver_lbl.Text = "Screen Saver";
        	this.screenSaver_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// general_lbl
        	// 
        	this.general_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.general_lbl.Location = new System.Drawing.Point(72, 24);
        	this.general_lbl.Name = "general_lbl";
        	this.general_lbl.Size = new System.Drawing.Size(68, 16);
        	this.general_lbl.TabIndex = 0;
        	this.general_lbl.Text = "General";
        	this.general_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// runOnWindowsStart_cbx
        	// 
        	this.runOnWindowsStart_cbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.runOnWindowsStart_cbx, "1170");
        	this.helpProvider.SetHelpNavigator(this.runOnWindowsStart_cbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.helpProvider.SetHelpString(this.runOnWindowsStart_cbx, "");
        	this.runOnWindowsStart_cbx.Location = new System.Drawing.Point(144, 48);
        	this.runOnWindowsStart_cbx.Name = "runOnWindowsStart_cbx";
        	this.helpProvider.SetShowHelp(this.runOnWindowsStart_cbx, false);
        	this.runOnWindowsStart_cbx.Size = new System.Drawing.Size(189, 24);
        	this.runOnWindowsStart_cbx.TabIndex = 1;
        	this.runOnWindowsStart_cbx.Text = "Launch the 8602 with Windows";
        	this.toolTip.SetToolTip(this.runOnWindowsStart_cbx, "Automatically start this application when you log on to Windows");
        	this.runOnWindowsStart_cbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// screenSaver_pnl
        	// 
        	this.screenSaver_pnl.Controls.Add(this.showScreenSaver_rbn);
        	this.screenSaver_pnl.Controls.Add(this.noSaverWhenRunning_rbn);
        	this.screenSaver_pnl.Controls.Add(this.noSaverOnCall_rbn);
        	this.screenSaver_pnl.Location = new System.Drawing.Point(144, 280);
        	this.screenSaver_pnl.Name = "screenSaver_pnl";
        	this.screenSaver_pnl.Size = new System.Drawing.Size(280, 72);
        	this.screenSaver_pnl.TabIndex = 5;
        	this.screenSaver_pnl.TabStop = true;
        	// 
        	// showScreenSaver_rbn
        	// 
        	this.showScreenSaver_rbn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.showScreenSaver_rbn, "1177");
        	this.helpProvider.SetHelpNavigator(this.showScreenSaver_rbn, System.Windows.Forms.HelpNavigator.Topic);
        	this.showScreenSaver_rbn.Location = new System.Drawing.Point(0, 48);
        	this.showScreenSaver_rbn.Name = "showScreenSaver_rbn";
        	this.helpProvider.SetShowHelp(this.showScreenSaver_rbn, false);
        	this.showScreenSaver_rbn.Size = new System.Drawing.Size(272, 24);
        	this.showScreenSaver_rbn.TabIndex = 3;
        	this.showScreenSaver_rbn.TabStop = true;
        	this.showScreenSaver_rbn.Text = "Never disable my screen saver";
        	this.toolTip.SetToolTip(this.showScreenSaver_rbn, "Do not alter the screen saver operation");
        	this.showScreenSaver_rbn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// noSaverWhenRunning_rbn
        	// 
        	this.noSaverWhenRunning_rbn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.noSaverWhenRunning_rbn, "1176");
        	this.helpProvider.SetHelpNavigator(this.noSaverWhenRunning_rbn, System.Windows.Forms.HelpNavigator.Topic);
        	this.noSaverWhenRunning_rbn.Location = new System.Drawing.Point(0, 24);
        	this.noSaverWhenRunning_rbn.Name = "noSaverWhenRunning_rbn";
        	this.helpProvider.SetShowHelp(this.noSaverWhenRunning_rbn, false);
        	this.noSaverWhenRunning_rbn.Size = new System.Drawing.Size(272, 24);
        	this.noSaverWhenRunning_rbn.TabIndex = 2;
        	this.noSaverWhenRunning_rbn.TabStop = true;
        	this.noSaverWhenRunning_rbn.Text = "Always disable my screen saver";
        	this.toolTip.SetToolTip(this.noSaverWhenRunning_rbn, "Don\'t allow the screen saver to start when the 8602 is running");
        	this.noSaverWhenRunning_rbn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// noSaverOnCall_rbn
        	// 
        	this.noSaverOnCall_rbn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.noSaverOnCall_rbn, "1175");
        	this.helpProvider.SetHelpNavigator(this.noSaverOnCall_rbn, System.Windows.Forms.HelpNavigator.Topic);
        	this.noSaverOnCall_rbn.Location = new System.Drawing.Point(0, 0);
        	this.noSaverOnCall_rbn.Name = "noSaverOnCall_rbn";
        	this.helpProvider.SetShowHelp(this.noSaverOnCall_rbn, false);
        	this.noSaverOnCall_rbn.Size = new System.Drawing.Size(272, 24);
        	this.noSaverOnCall_rbn.TabIndex = 1;
        	this.noSaverOnCall_rbn.TabStop = true;
        	this.noSaverOnCall_rbn.Text = "Disable my screen saver when I am on a call";
        	this.toolTip.SetToolTip(this.noSaverOnCall_rbn, "Do not allow the screen saver to run when I\'m on a call");
        	this.noSaverOnCall_rbn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// receiveCall_lbl
        	// 
        	this.receiveCall_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.receiveCall_lbl.Location = new System.Drawing.Point(72, 128);
        	this.receiveCall_lbl.Name = "receiveCall_lbl";
        	this.receiveCall_lbl.Size = new System.Drawing.Size(160, 16);
        	this.receiveCall_lbl.TabIndex = 0;
        	this.receiveCall_lbl.Text = "When I receive a call...";
        	this.receiveCall_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// noSleepWhenRunning_cbx
        	// 
        	this.noSleepWhenRunning_cbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.noSleepWhenRunning_cbx, "1171");
        	this.helpProvider.SetHelpNavigator(this.noSleepWhenRunning_cbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.noSleepWhenRunning_cbx.Location = new System.Drawing.Point(144, 72);
        	this.noSleepWhenRunning_cbx.Name = "noSleepWhenRunning_cbx";
        	this.helpProvider.SetShowHelp(this.noSleepWhenRunning_cbx, false);
        	this.noSleepWhenRunning_cbx.Size = new System.Drawing.Size(288, 24);
        	this.noSleepWhenRunning_cbx.TabIndex = 2;
        	this.noSleepWhenRunning_cbx.Text = "Prevent my computer from sleeping or hibernating";
        	this.toolTip.SetToolTip(this.noSleepWhenRunning_cbx, "Prevent the computer from sleeping or hibernating when the 8602 is running");
        	this.noSleepWhenRunning_cbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// dnd_tab
        	// 
        	this.dnd_tab.Controls.Add(this.dspace2_pnl);
        	this.dnd_tab.Controls.Add(this.dspace1_pnl);
        	this.dnd_tab.Controls.Add(this.start_lbl);
        	this.dnd_tab.Controls.Add(this.exitMessageNumber_tbx);
        	this.dnd_tab.Controls.Add(this.exitMessageText_tbx);
        	this.dnd_tab.Controls.Add(this.idleMessageText_tbx);
        	this.dnd_tab.Controls.Add(this.idleMessageNumber_tbx);
        	this.dnd_tab.Controls.Add(this.idleMessage1_lbl);
        	this.dnd_tab.Controls.Add(this.idleMessageTimeout_lbl);
        	this.dnd_tab.Controls.Add(this.idleMessage2_lbl);
        	this.dnd_tab.Controls.Add(this.idleMessageTimeout_tbx);
        	this.dnd_tab.Controls.Add(this.idleMessage_cbx);
        	this.dnd_tab.Controls.Add(this.exitMessageText_lbl);
        	this.dnd_tab.Controls.Add(this.exitMessage_cbx);
        	this.dnd_tab.Controls.Add(this.exitMessage_lbl);
        	this.dnd_tab.Controls.Add(this.dndAutomatic_cbx);
        	this.helpProvider.SetHelpKeyword(this.dnd_tab, "");
        	this.dnd_tab.Location = new System.Drawing.Point(4, 23);
        	this.dnd_tab.Name = "dnd_tab";
        	this.dnd_tab.Size = new System.Drawing.Size(584, 469);
        	this.dnd_tab.TabIndex = 5;
        	this.dnd_tab.Text = "Do Not Disturb";
        	// 
        	// start_lbl
        	// 
        	this.start_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.start_lbl.Location = new System.Drawing.Point(72, 24);
        	this.start_lbl.Name = "start_lbl";
        	this.start_lbl.Size = new System.Drawing.Size(160, 16);
        	this.start_lbl.TabIndex = 0;
        	this.start_lbl.Text = "When the 8602 launches...";
        	this.start_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// exitMessageNumber_tbx
        	// 
        	this.exitMessageNumber_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.exitMessageNumber_tbx, "1191");
        	this.helpProvider.SetHelpNavigator(this.exitMessageNumber_tbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.exitMessageNumber_tbx.Location = new System.Drawing.Point(296, 128);
        	this.exitMessageNumber_tbx.MaxLength = 2;
        	this.exitMessageNumber_tbx.Name = "exitMessageNumber_tbx";
        	this.helpProvider.SetShowHelp(this.exitMessageNumber_tbx, false);
        	this.exitMessageNumber_tbx.Size = new System.Drawing.Size(32, 20);
        	this.exitMessageNumber_tbx.TabIndex = 3;
        	this.toolTip.SetToolTip(this.exitMessageNumber_tbx, "Automatically turn on DND when I shutdown the 8602");
        	this.exitMessageNumber_tbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.exitMessageNumber_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_OnValidatingInt);
        	// 
        	// exitMessageText_tbx
        	// 
        	this.exitMessageText_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.exitMessageText_tbx, "1191");
        	this.helpProvider.SetHelpNavigator(this.exitMessageText_tbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.exitMessageText_tbx.Location = new System.Drawing.Point(416, 128);
        	this.exitMessageText_tbx.MaxLength = 16;
        	this.exitMessageText_tbx.Name = "exitMessageText_tbx";
        	this.helpProvider.SetShowHelp(this.exitMessageText_tbx, false);
        	this.exitMessageText_tbx.Size = new System.Drawing.Size(104, 20);
        	this.exitMessageText_tbx.TabIndex = 4;
        	this.toolTip.SetToolTip(this.exitMessageText_tbx, "Automatically turn on DND when I shutdown the 8602");
        	this.exitMessageText_tbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// idleMessageText_tbx
        	// 
        	this.idleMessageText_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.idleMessageText_tbx, "1192");
        	this.helpProvider.SetHelpNavigator(this.idleMessageText_tbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.idleMessageText_tbx.Location = new System.Drawing.Point(416, 208);
        	this.idleMessageText_tbx.MaxLength = 16;
        	this.idleMessageText_tbx.Name = "idleMessageText_tbx";
        	this.helpProvider.SetShowHelp(this.idleMessageText_tbx, false);
        	this.idleMessageText_tbx.Size = new System.Drawing.Size(104, 20);
        	this.idleMessageText_tbx.TabIndex = 8;
        	this.toolTip.SetToolTip(this.idleMessageText_tbx, "Automatically turn on DND when I am idle for a specified amount of time");
        	this.idleMessageText_tbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// idleMessageNumber_tbx
        	// 
        	this.idleMessageNumber_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.idleMessageNumber_tbx, "1192");
        	this.helpProvider.SetHelpNavigator(this.idleMessageNumber_tbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.idleMessageNumber_tbx.Location = new System.Drawing.Point(296, 208);
        	this.idleMessageNumber_tbx.MaxLength = 2;
        	this.idleMessageNumber_tbx.Name = "idleMessageNumber_tbx";
        	this.helpProvider.SetShowHelp(this.idleMessageNumber_tbx, false);
        	this.idleMessageNumber_tbx.Size = new System.Drawing.Size(32, 20);
        	this.idleMessageNumber_tbx.TabIndex = 7;
        	this.toolTip.SetToolTip(this.idleMessageNumber_tbx, "Automatically turn on DND when I am idle for a specified amount of time");
        	this.idleMessageNumber_tbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.idleMessageNumber_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_OnValidatingInt);
        	// 
        	// idleMessage1_lbl
        	// 
        	this.idleMessage1_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.idleMessage1_lbl, "1192");
        	this.idleMessage1_lbl.Location = new System.Drawing.Point(72, 176);
        	this.idleMessage1_lbl.Name = "idleMessage1_lbl";
        	this.helpProvider.SetShowHelp(this.idleMessage1_lbl, false);
        	this.idleMessage1_lbl.Size = new System.Drawing.Size(221, 32);
        	this.idleMessage1_lbl.TabIndex = 0;
        	this.idleMessage1_lbl.Text = "When I have not used my computer for";
        	this.idleMessage1_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.idleMessage1_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// idleMessageTimeout_lbl
        	// 
        	this.idleMessageTimeout_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.idleMessageTimeout_lbl, "1192");
        	this.helpProvider.SetHelpNavigator(this.idleMessageTimeout_lbl, System.Windows.Forms.HelpNavigator.Topic);
        	this.idleMessageTimeout_lbl.Location = new System.Drawing.Point(344, 208);
        	this.idleMessageTimeout_lbl.Name = "idleMessageTimeout_lbl";
        	this.helpProvider.SetShowHelp(this.idleMessageTimeout_lbl, false);
        	this.idleMessageTimeout_lbl.Size = new System.Drawing.Size(73, 24);
        	this.idleMessageTimeout_lbl.TabIndex = 0;
        	this.idleMessageTimeout_lbl.Text = "and this text:";
        	this.idleMessageTimeout_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.toolTip.SetToolTip(this.idleMessageTimeout_lbl, "Automatically turn on DND when I am idle for a specified amount of time");
        	this.idleMessageTimeout_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// idleMessage2_lbl
        	// 
        	this.idleMessage2_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.idleMessage2_lbl, "1192");
        	this.idleMessage2_lbl.Location = new System.Drawing.Point(344, 176);
        	this.idleMessage2_lbl.Name = "idleMessage2_lbl";
        	this.helpProvider.SetShowHelp(this.idleMessage2_lbl, false);
        	this.idleMessage2_lbl.Size = new System.Drawing.Size(64, 32);
        	this.idleMessage2_lbl.TabIndex = 0;
        	this.idleMessage2_lbl.Text = "minutes...";
        	this.idleMessage2_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.idleMessage2_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// idleMessageTimeout_tbx
        	// 
        	this.idleMessageTimeout_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.idleMessageTimeout_tbx, "1192");
        	this.idleMessageTimeout_tbx.Location = new System.Drawing.Point(296, 184);
        	this.idleMessageTimeout_tbx.MaxLength = 3;
        	this.idleMessageTimeout_tbx.Name = "idleMessageTimeout_tbx";
        	this.helpProvider.SetShowHelp(this.idleMessageTimeout_tbx, false);
        	this.idleMessageTimeout_tbx.Size = new System.Drawing.Size(32, 20);
        	this.idleMessageTimeout_tbx.TabIndex = 6;
        	this.idleMessageTimeout_tbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.idleMessageTimeout_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_OnValidatingInt);
        	// 
        	// idleMessage_cbx
        	// 
        	this.idleMessage_cbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.idleMessage_cbx, "1192");
        	this.helpProvider.SetHelpNavigator(this.idleMessage_cbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.idleMessage_cbx.Location = new System.Drawing.Point(88, 208);
        	this.idleMessage_cbx.Name = "idleMessage_cbx";
        	this.helpProvider.SetShowHelp(this.idleMessage_cbx, false);
        	this.idleMessage_cbx.Size = new System.Drawing.Size(212, 24);
        	this.idleMessage_cbx.TabIndex = 5;
        	this.idleMessage_cbx.Text = "Turn on DND with message number";
        	this.toolTip.SetToolTip(this.idleMessage_cbx, "Automatically turn on DND when I am idle for a specified amount of time");
        	this.idleMessage_cbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.idleMessage_cbx.Click += new System.EventHandler(this.OnCheckChanged);
        	// 
        	// exitMessageText_lbl
        	// 
        	this.exitMessageText_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.exitMessageText_lbl, "1191");
        	this.helpProvider.SetHelpNavigator(this.exitMessageText_lbl, System.Windows.Forms.HelpNavigator.Topic);
        	this.exitMessageText_lbl.Location = new System.Drawing.Point(344, 128);
        	this.exitMessageText_lbl.Name = "exitMessageText_lbl";
        	this.helpProvider.SetShowHelp(this.exitMessageText_lbl, false);
        	this.exitMessageText_lbl.Size = new System.Drawing.Size(80, 24);
        	this.exitMessageText_lbl.TabIndex = 0;
        	this.exitMessageText_lbl.Text = "and this text:";
        	this.exitMessageText_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.toolTip.SetToolTip(this.exitMessageText_lbl, "Automatically turn on DND when I shutdown the 8602");
        	this.exitMessageText_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// exitMessage_cbx
        	// 
        	this.exitMessage_cbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.exitMessage_cbx, "1191");
        	this.helpProvider.SetHelpNavigator(this.exitMessage_cbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.exitMessage_cbx.Location = new System.Drawing.Point(88, 128);
        	this.exitMessage_cbx.Name = "exitMessage_cbx";
        	this.helpProvider.SetShowHelp(this.exitMessage_cbx, false);
        	this.exitMessage_cbx.Size = new System.Drawing.Size(212, 24);
        	this.exitMessage_cbx.TabIndex = 2;
        	this.exitMessage_cbx.Text = "Turn on DND with message number";
        	this.toolTip.SetToolTip(this.exitMessage_cbx, "Automatically turn on DND when I shutdown the 8602");
        	this.exitMessage_cbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.exitMessage_cbx.Click += new System.EventHandler(this.OnCheckChanged);
        	// 
        	// exitMessage_lbl
        	// 
        	this.exitMessage_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.exitMessage_lbl.Location = new System.Drawing.Point(72, 104);
        	this.exitMessage_lbl.Name = "exitMessage_lbl";
        	this.exitMessage_lbl.Size = new System.Drawing.Size(160, 16);
        	this.exitMessage_lbl.TabIndex = 0;
        	this.exitMessage_lbl.Text = "When the 8602 closes...";
        	this.exitMessage_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// dndAutomatic_cbx
        	// 
        	this.dndAutomatic_cbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.dndAutomatic_cbx, "1190");
        	this.helpProvider.SetHelpNavigator(this.dndAutomatic_cbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.dndAutomatic_cbx.Location = new System.Drawing.Point(144, 48);
        	this.dndAutomatic_cbx.Name = "dndAutomatic_cbx";
        	this.helpProvider.SetShowHelp(this.dndAutomatic_cbx, false);
        	this.dndAutomatic_cbx.Size = new System.Drawing.Size(323, 24);
        	this.dndAutomatic_cbx.TabIndex = 1;
        	this.dndAutomatic_cbx.Text = "Automatically turn off DND status";
        	this.toolTip.SetToolTip(this.dndAutomatic_cbx, "Automatically make me available for calls");
        	this.dndAutomatic_cbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// appearance_tab
        	// 
        	this.appearance_tab.AutoScroll = true;
        	this.appearance_tab.BackColor = System.Drawing.SystemColors.Control;
        	this.appearance_tab.Controls.Add(this.transparencyLevel_ddb);
        	this.appearance_tab.Controls.Add(this.transparencyLevel_lbl);
        	this.appearance_tab.Controls.Add(this.apspace_pnl);
        	this.appearance_tab.Controls.Add(this.transparency_lbl);
        	this.appearance_tab.Controls.Add(this.generalApp_lbl);
        	this.appearance_tab.Controls.Add(this.alwaysOnTop_cbx);
        	this.appearance_tab.Location = new System.Drawing.Point(4, 23);
        	this.appearance_tab.Name = "appearance_tab";
        	this.helpProvider.SetShowHelp(this.appearance_tab, false);
        	this.appearance_tab.Size = new System.Drawing.Size(584, 469);
        	this.appearance_tab.TabIndex = 1;
        	this.appearance_tab.Text = "Appearance";
        	// 
        	// transparencyLevel_ddb
        	// 
        	this.transparencyLevel_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.transparencyLevel_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.transparencyLevel_ddb, "1181");
        	this.helpProvider.SetHelpNavigator(this.transparencyLevel_ddb, System.Windows.Forms.HelpNavigator.Topic);
        	this.transparencyLevel_ddb.ItemHeight = 14;
        	this.transparencyLevel_ddb.Items.AddRange(new object[] {
									"Not Transparent",
									"Less Transparent",
									"More Transparent",
									"Very Transparent"});
        	this.transparencyLevel_ddb.Location = new System.Drawing.Point(256, 128);
        	this.transparencyLevel_ddb.Name = "transparencyLevel_ddb";
        	this.helpProvider.SetShowHelp(this.transparencyLevel_ddb, false);
        	this.transparencyLevel_ddb.Size = new System.Drawing.Size(152, 22);
        	this.transparencyLevel_ddb.TabIndex = 2;
        	this.toolTip.SetToolTip(this.transparencyLevel_ddb, "The transparency setting allows you to see through the 8602 when it is not the ac" +
        			"tive window");
        	this.transparencyLevel_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// transparencyLevel_lbl
        	// 
        	this.transparencyLevel_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.transparencyLevel_lbl, "1181");
        	this.helpProvider.SetHelpNavigator(this.transparencyLevel_lbl, System.Windows.Forms.HelpNavigator.Topic);
        	this.transparencyLevel_lbl.Location = new System.Drawing.Point(136, 128);
        	this.transparencyLevel_lbl.Name = "transparencyLevel_lbl";
        	this.helpProvider.SetShowHelp(this.transparencyLevel_lbl, false);
        	this.transparencyLevel_lbl.Size = new System.Drawing.Size(112, 23);
        	this.transparencyLevel_lbl.TabIndex = 0;
        	this.transparencyLevel_lbl.Text = "Transparency Level:";
        	this.transparencyLevel_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.toolTip.SetToolTip(this.transparencyLevel_lbl, "The transparency setting allows you to see through the 8602 when it is not the ac" +
        			"tive window");
        	this.transparencyLevel_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// apspace_pnl
        	// 
        	this.apspace_pnl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(173)), ((System.Byte)(170)), ((System.Byte)(156)));
        	this.apspace_pnl.Location = new System.Drawing.Point(60, 88);
        	this.apspace_pnl.Name = "apspace_pnl";
        	this.apspace_pnl.Size = new System.Drawing.Size(464, 1);
        	this.apspace_pnl.TabIndex = 0;
        	// 
        	// transparency_lbl
        	// 
        	this.transparency_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.transparency_lbl.Location = new System.Drawing.Point(72, 104);
        	this.transparency_lbl.Name = "transparency_lbl";
        	this.transparency_lbl.Size = new System.Drawing.Size(96, 16);
        	this.transparency_lbl.TabIndex = 0;
        	this.transparency_lbl.Text = "Transparency";
        	this.transparency_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// generalApp_lbl
        	// 
        	this.generalApp_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.generalApp_lbl.Location = new System.Drawing.Point(72, 24);
        	this.generalApp_lbl.Name = "generalApp_lbl";
        	this.generalApp_lbl.Size = new System.Drawing.Size(56, 16);
        	this.generalApp_lbl.TabIndex = 0;
        	this.generalApp_lbl.Text = "General";
        	this.generalApp_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// alwaysOnTop_cbx
        	// 
        	this.alwaysOnTop_cbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.alwaysOnTop_cbx, "1180");
        	this.helpProvider.SetHelpNavigator(this.alwaysOnTop_cbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.alwaysOnTop_cbx.Location = new System.Drawing.Point(144, 48);
        	this.alwaysOnTop_cbx.Name = "alwaysOnTop_cbx";
        	this.helpProvider.SetShowHelp(this.alwaysOnTop_cbx, false);
        	this.alwaysOnTop_cbx.Size = new System.Drawing.Size(256, 24);
        	this.alwaysOnTop_cbx.TabIndex = 1;
        	this.alwaysOnTop_cbx.Text = "Always keep the 8602 in front of all windows";
        	this.toolTip.SetToolTip(this.alwaysOnTop_cbx, "Keep this application on top of all other windows");
        	this.alwaysOnTop_cbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// other_tab
        	// 
        	this.other_tab.Controls.Add(this.customedBtn);
        	this.other_tab.Controls.Add(this.disableDxBtn);
        	this.other_tab.Controls.Add(this.enableDxBtn);
        	this.other_tab.Controls.Add(this.diagnostic_lbl);
        	this.other_tab.Controls.Add(this.echoAlgorithm_lbl);
        	this.other_tab.Controls.Add(this.echoAlgorithm_ddb);
        	this.other_tab.Controls.Add(this.enableHeadset_cbx);
        	this.other_tab.Controls.Add(this.dualDeviceRing_cbx);
        	this.other_tab.Controls.Add(this.panel3);
        	this.other_tab.Controls.Add(this.panel2);
        	this.other_tab.Controls.Add(this.configuration_lbl);
        	this.other_tab.Controls.Add(this.techSupport_lbl);
        	this.other_tab.Controls.Add(this.audio_lbl);
        	this.other_tab.Controls.Add(this.techSupportEmail_tbx);
        	this.other_tab.Controls.Add(this.audioInterface_ddb);
        	this.other_tab.Controls.Add(this.audioInterface_lbl);
        	this.other_tab.Controls.Add(this.techSupportEmail_lbl);
        	this.other_tab.Controls.Add(this.techSupport_btn);
        	this.other_tab.Controls.Add(this.default_btn);
        	this.other_tab.Location = new System.Drawing.Point(4, 23);
        	this.other_tab.Name = "other_tab";
        	this.helpProvider.SetShowHelp(this.other_tab, false);
        	this.other_tab.Size = new System.Drawing.Size(584, 469);
        	this.other_tab.TabIndex = 4;
        	this.other_tab.Text = "Audio and Other Settings";
        	// 
        	// customedBtn
        	// 
        	this.customedBtn.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.customedBtn, "1411");
        	this.helpProvider.SetHelpNavigator(this.customedBtn, System.Windows.Forms.HelpNavigator.Topic);
        	this.customedBtn.Location = new System.Drawing.Point(460, 69);
        	this.customedBtn.Name = "customedBtn";
        	this.helpProvider.SetShowHelp(this.customedBtn, false);
        	this.customedBtn.Size = new System.Drawing.Size(87, 21);
        	this.customedBtn.TabIndex = 12;
        	this.customedBtn.Text = "Advanced...";
        	this.customedBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.customedBtn.Click += new System.EventHandler(this.customedBtn_Click);
        	// 
        	// disableDxBtn
        	// 
        	this.disableDxBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.disableDxBtn, "1206");
        	this.helpProvider.SetHelpNavigator(this.disableDxBtn, System.Windows.Forms.HelpNavigator.Topic);
        	this.disableDxBtn.Location = new System.Drawing.Point(293, 354);
        	this.disableDxBtn.Name = "disableDxBtn";
        	this.helpProvider.SetShowHelp(this.disableDxBtn, false);
        	this.disableDxBtn.Size = new System.Drawing.Size(107, 22);
        	this.disableDxBtn.TabIndex = 11;
        	this.disableDxBtn.Text = "Disable";
        	this.toolTip.SetToolTip(this.disableDxBtn, "Click this button to disable the audio diagnostic feature.");
        	this.disableDxBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.disableDxBtn.Click += new System.EventHandler(this.stopDxBtn_Click);
        	// 
        	// enableDxBtn
        	// 
        	this.enableDxBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.enableDxBtn, "1205");
        	this.helpProvider.SetHelpNavigator(this.enableDxBtn, System.Windows.Forms.HelpNavigator.Topic);
        	this.enableDxBtn.Location = new System.Drawing.Point(167, 354);
        	this.enableDxBtn.Name = "enableDxBtn";
        	this.helpProvider.SetShowHelp(this.enableDxBtn, false);
        	this.enableDxBtn.Size = new System.Drawing.Size(106, 22);
        	this.enableDxBtn.TabIndex = 10;
        	this.enableDxBtn.Text = "Enable";
        	this.toolTip.SetToolTip(this.enableDxBtn, "Click this button to enable the audio diagnostic feature.");
        	this.enableDxBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.enableDxBtn.Click += new System.EventHandler(this.startDxBtn_Click);
        	// 
        	// diagnostic_lbl
        	// 
        	this.diagnostic_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.diagnostic_lbl, "1205");
        	this.helpProvider.SetHelpNavigator(this.diagnostic_lbl, System.Windows.Forms.HelpNavigator.Topic);
        	this.diagnostic_lbl.Location = new System.Drawing.Point(73, 333);
        	this.diagnostic_lbl.Name = "diagnostic_lbl";
        	this.helpProvider.SetShowHelp(this.diagnostic_lbl, false);
        	this.diagnostic_lbl.Size = new System.Drawing.Size(120, 16);
        	this.diagnostic_lbl.TabIndex = 0;
        	this.diagnostic_lbl.Text = "Audio Diagnostic";
        	this.diagnostic_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.toolTip.SetToolTip(this.diagnostic_lbl, "The audio diagnostic feature allows you to record received and transmitted audio " +
        			"for trouble shooting purposes.");
        	this.diagnostic_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// echoAlgorithm_lbl
        	// 
        	this.echoAlgorithm_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.echoAlgorithm_lbl, "1204");
        	this.helpProvider.SetHelpNavigator(this.echoAlgorithm_lbl, System.Windows.Forms.HelpNavigator.Topic);
        	this.echoAlgorithm_lbl.Location = new System.Drawing.Point(147, 132);
        	this.echoAlgorithm_lbl.Name = "echoAlgorithm_lbl";
        	this.helpProvider.SetShowHelp(this.echoAlgorithm_lbl, false);
        	this.echoAlgorithm_lbl.Size = new System.Drawing.Size(146, 23);
        	this.echoAlgorithm_lbl.TabIndex = 9;
        	this.echoAlgorithm_lbl.Text = "Echo control algorithm:";
        	this.echoAlgorithm_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.toolTip.SetToolTip(this.echoAlgorithm_lbl, "You should select an echo control algorithm if you are experiencing undesirable " +
        			"echo while on a call, or if you are not using a headset.");
        	this.echoAlgorithm_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// echoAlgorithm_ddb
        	// 
        	this.echoAlgorithm_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.echoAlgorithm_ddb.Font = new System.Drawing.Font("Arial", 8.25F);
        	this.helpProvider.SetHelpKeyword(this.echoAlgorithm_ddb, "1204");
        	this.helpProvider.SetHelpNavigator(this.echoAlgorithm_ddb, System.Windows.Forms.HelpNavigator.Topic);
        	this.echoAlgorithm_ddb.Items.AddRange(new object[] {
									"None",
									"AES",
									"AEC"});
        	this.echoAlgorithm_ddb.Location = new System.Drawing.Point(293, 132);
        	this.echoAlgorithm_ddb.Name = "echoAlgorithm_ddb";
        	this.helpProvider.SetShowHelp(this.echoAlgorithm_ddb, false);
        	this.echoAlgorithm_ddb.Size = new System.Drawing.Size(160, 22);
        	this.echoAlgorithm_ddb.TabIndex = 8;
        	this.toolTip.SetToolTip(this.echoAlgorithm_ddb, "You should select an echo-handling algorithm if you are experiencing undesirable " +
        			"echo while on a call, or if you are not using a headset.");
        	this.echoAlgorithm_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// enableHeadset_cbx
        	// 
        	this.enableHeadset_cbx.Font = new System.Drawing.Font("Arial", 8.25F);
        	this.helpProvider.SetHelpKeyword(this.enableHeadset_cbx, "1203");
        	this.helpProvider.SetHelpNavigator(this.enableHeadset_cbx, System.Windows.Forms.HelpNavigator.KeywordIndex);
        	this.enableHeadset_cbx.Location = new System.Drawing.Point(107, 28);
        	this.enableHeadset_cbx.Name = "enableHeadset_cbx";
        	this.helpProvider.SetShowHelp(this.enableHeadset_cbx, true);
        	this.enableHeadset_cbx.Size = new System.Drawing.Size(313, 34);
        	this.enableHeadset_cbx.TabIndex = 7;
        	this.enableHeadset_cbx.Text = "Use Plantronics® CS50-USB Wireless Headset";
        	this.toolTip.SetToolTip(this.enableHeadset_cbx, "Check this box to route audio through your integrated Plantronics® headset if you" +
        			" have one connected to your PC.");
        	this.enableHeadset_cbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// dualDeviceRing_cbx
        	// 
        	this.dualDeviceRing_cbx.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
        	this.dualDeviceRing_cbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.dualDeviceRing_cbx, "1415");
        	this.helpProvider.SetHelpNavigator(this.dualDeviceRing_cbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.dualDeviceRing_cbx.Location = new System.Drawing.Point(107, 97);
        	this.dualDeviceRing_cbx.Name = "dualDeviceRing_cbx";
        	this.helpProvider.SetShowHelp(this.dualDeviceRing_cbx, false);
        	this.dualDeviceRing_cbx.Size = new System.Drawing.Size(200, 21);
        	this.dualDeviceRing_cbx.TabIndex = 2;
        	this.dualDeviceRing_cbx.Text = "Ring through this audio interface";
        	this.dualDeviceRing_cbx.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        	this.toolTip.SetToolTip(this.dualDeviceRing_cbx, "When enabled, the 8602 will play its ring tone through both the primary audio dev" +
        			"ice and the above audio interface");
        	this.dualDeviceRing_cbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// panel3
        	// 
        	this.panel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(173)), ((System.Byte)(170)), ((System.Byte)(156)));
        	this.panel3.Location = new System.Drawing.Point(56, 277);
        	this.panel3.Name = "panel3";
        	this.panel3.Size = new System.Drawing.Size(464, 0);
        	this.panel3.TabIndex = 6;
        	// 
        	// panel2
        	// 
        	this.panel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(173)), ((System.Byte)(170)), ((System.Byte)(156)));
        	this.panel2.Location = new System.Drawing.Point(56, 173);
        	this.panel2.Name = "panel2";
        	this.panel2.Size = new System.Drawing.Size(464, 2);
        	this.panel2.TabIndex = 0;
        	// 
        	// configuration_lbl
        	// 
        	this.configuration_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.configuration_lbl.Location = new System.Drawing.Point(72, 270);
        	this.configuration_lbl.Name = "configuration_lbl";
        	this.configuration_lbl.Size = new System.Drawing.Size(104, 17);
        	this.configuration_lbl.TabIndex = 0;
        	this.configuration_lbl.Text = "Configuration";
        	this.configuration_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// techSupport_lbl
        	// 
        	this.techSupport_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.techSupport_lbl.Location = new System.Drawing.Point(72, 187);
        	this.techSupport_lbl.Name = "techSupport_lbl";
        	this.techSupport_lbl.Size = new System.Drawing.Size(104, 17);
        	this.techSupport_lbl.TabIndex = 0;
        	this.techSupport_lbl.Text = "Tech Support";
        	this.techSupport_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// audio_lbl
        	// 
        	this.audio_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.audio_lbl.Location = new System.Drawing.Point(72, 7);
        	this.audio_lbl.Name = "audio_lbl";
        	this.audio_lbl.Size = new System.Drawing.Size(104, 16);
        	this.audio_lbl.TabIndex = 0;
        	this.audio_lbl.Text = "Audio Interface";
        	this.audio_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// techSupportEmail_tbx
        	// 
        	this.techSupportEmail_tbx.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.techSupportEmail_tbx, "1201");
        	this.helpProvider.SetHelpNavigator(this.techSupportEmail_tbx, System.Windows.Forms.HelpNavigator.Topic);
        	this.techSupportEmail_tbx.Location = new System.Drawing.Point(293, 208);
        	this.techSupportEmail_tbx.MaxLength = 320;
        	this.techSupportEmail_tbx.Name = "techSupportEmail_tbx";
        	this.helpProvider.SetShowHelp(this.techSupportEmail_tbx, false);
        	this.techSupportEmail_tbx.Size = new System.Drawing.Size(159, 20);
        	this.techSupportEmail_tbx.TabIndex = 3;
        	this.toolTip.SetToolTip(this.techSupportEmail_tbx, "E-mail address of the technical-support contact");
        	this.techSupportEmail_tbx.Enter += new System.EventHandler(this.TextBox_OnEnter);
        	this.techSupportEmail_tbx.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.techSupportEmail_tbx.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_OnValidatingStr);
        	// 
        	// audioInterface_ddb
        	// 
        	this.audioInterface_ddb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.audioInterface_ddb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.audioInterface_ddb, "1200");
        	this.helpProvider.SetHelpNavigator(this.audioInterface_ddb, System.Windows.Forms.HelpNavigator.Topic);
        	this.audioInterface_ddb.Location = new System.Drawing.Point(262, 69);
        	this.audioInterface_ddb.Name = "audioInterface_ddb";
        	this.helpProvider.SetShowHelp(this.audioInterface_ddb, false);
        	this.audioInterface_ddb.Size = new System.Drawing.Size(192, 22);
        	this.audioInterface_ddb.TabIndex = 1;
        	this.toolTip.SetToolTip(this.audioInterface_ddb, "Sound card or other speaker and microphone to use for audio");
        	this.audioInterface_ddb.SelectedIndexChanged += new System.EventHandler(this.audioInterface_ddb_SelectedIndexChanged);
        	this.audioInterface_ddb.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// audioInterface_lbl
        	// 
        	this.audioInterface_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.audioInterface_lbl, "1200");
        	this.helpProvider.SetHelpNavigator(this.audioInterface_lbl, System.Windows.Forms.HelpNavigator.Topic);
        	this.audioInterface_lbl.Location = new System.Drawing.Point(120, 69);
        	this.audioInterface_lbl.Name = "audioInterface_lbl";
        	this.helpProvider.SetShowHelp(this.audioInterface_lbl, false);
        	this.audioInterface_lbl.Size = new System.Drawing.Size(140, 24);
        	this.audioInterface_lbl.TabIndex = 0;
        	this.audioInterface_lbl.Text = "Endpoint audio interface:";
        	this.audioInterface_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.toolTip.SetToolTip(this.audioInterface_lbl, "Sound card or other speaker and microphone to use for audio");
        	this.audioInterface_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// techSupportEmail_lbl
        	// 
        	this.techSupportEmail_lbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.techSupportEmail_lbl, "1201");
        	this.helpProvider.SetHelpNavigator(this.techSupportEmail_lbl, System.Windows.Forms.HelpNavigator.Topic);
        	this.techSupportEmail_lbl.Location = new System.Drawing.Point(147, 208);
        	this.techSupportEmail_lbl.Name = "techSupportEmail_lbl";
        	this.helpProvider.SetShowHelp(this.techSupportEmail_lbl, false);
        	this.techSupportEmail_lbl.Size = new System.Drawing.Size(144, 23);
        	this.techSupportEmail_lbl.TabIndex = 0;
        	this.techSupportEmail_lbl.Text = "Technical Support E-mail:";
        	this.techSupportEmail_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.toolTip.SetToolTip(this.techSupportEmail_lbl, "E-mail address of the technical-support contact");
        	this.techSupportEmail_lbl.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	// 
        	// techSupport_btn
        	// 
        	this.techSupport_btn.Cursor = System.Windows.Forms.Cursors.Arrow;
        	this.techSupport_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.techSupport_btn, "1201");
        	this.helpProvider.SetHelpNavigator(this.techSupport_btn, System.Windows.Forms.HelpNavigator.Topic);
        	this.techSupport_btn.Location = new System.Drawing.Point(168, 236);
        	this.techSupport_btn.Name = "techSupport_btn";
        	this.helpProvider.SetShowHelp(this.techSupport_btn, false);
        	this.techSupport_btn.Size = new System.Drawing.Size(121, 21);
        	this.techSupport_btn.TabIndex = 4;
        	this.techSupport_btn.Text = "E-mail Tech Support";
        	this.toolTip.SetToolTip(this.techSupport_btn, "E-mail technical support for troubleshooting problems");
        	this.techSupport_btn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.techSupport_btn.Click += new System.EventHandler(this.techSupport_btn_Click);
        	// 
        	// default_btn
        	// 
        	this.default_btn.Cursor = System.Windows.Forms.Cursors.Default;
        	this.default_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.helpProvider.SetHelpKeyword(this.default_btn, "1202");
        	this.helpProvider.SetHelpNavigator(this.default_btn, System.Windows.Forms.HelpNavigator.Topic);
        	this.default_btn.Location = new System.Drawing.Point(168, 291);
        	this.default_btn.Name = "default_btn";
        	this.helpProvider.SetShowHelp(this.default_btn, false);
        	this.default_btn.Size = new System.Drawing.Size(104, 23);
        	this.default_btn.TabIndex = 5;
        	this.default_btn.Text = "Restore Default";
        	this.toolTip.SetToolTip(this.default_btn, "Restores the default settings for the Behavior, Appearance, Do Not Disturb, and" +
        			" Audio Settings tabs.");
        	this.default_btn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
        	this.default_btn.Click += new System.EventHandler(this.default_btn_Click);
        	// 
        	// advanced
        	// 
        	this.advanced.Controls.Add(this.dynamicControls_pnl);
        	this.advanced.Controls.Add(this.warningValue_lbl);
        	this.advanced.Controls.Add(this.warningTitle_lbl);
        	this.advanced.Location = new System.Drawing.Point(4, 23);
        	this.advanced.Name = "advanced";
        	this.advanced.Size = new System.Drawing.Size(584, 469);
        	this.advanced.TabIndex = 3;
        	this.advanced.Text = "Advanced";
        	// 
        	// dynamicControls_pnl
        	// 
        	this.dynamicControls_pnl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        	this.dynamicControls_pnl.AutoScroll = true;
        	this.dynamicControls_pnl.BackColor = System.Drawing.SystemColors.Window;
        	this.dynamicControls_pnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        	this.dynamicControls_pnl.Location = new System.Drawing.Point(8, 49);
        	this.dynamicControls_pnl.Name = "dynamicControls_pnl";
        	this.helpProvider.SetShowHelp(this.dynamicControls_pnl, false);
        	this.dynamicControls_pnl.Size = new System.Drawing.Size(568, 410);
        	this.dynamicControls_pnl.TabIndex = 0;
        	// 
        	// warningValue_lbl
        	// 
        	this.warningValue_lbl.Location = new System.Drawing.Point(88, 16);
        	this.warningValue_lbl.Name = "warningValue_lbl";
        	this.helpProvider.SetShowHelp(this.warningValue_lbl, false);
        	this.warningValue_lbl.Size = new System.Drawing.Size(440, 23);
        	this.warningValue_lbl.TabIndex = 1;
        	this.warningValue_lbl.Text = "Changing the advanced settings may cause the 8602 to become inoperable";
        	this.warningValue_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// warningTitle_lbl
        	// 
        	this.warningTitle_lbl.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.warningTitle_lbl.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
        	this.warningTitle_lbl.Location = new System.Drawing.Point(13, 16);
        	this.warningTitle_lbl.Name = "warningTitle_lbl";
        	this.helpProvider.SetShowHelp(this.warningTitle_lbl, false);
        	this.warningTitle_lbl.Size = new System.Drawing.Size(67, 23);
        	this.warningTitle_lbl.TabIndex = 0;
        	this.warningTitle_lbl.Text = "Warning:";
        	this.warningTitle_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	// 
        	// optionsErrorProvider
        	// 
        	// No BlinkRate of 0 here: NeverBlink already stops the blinking, and Mono's ErrorProvider
        	// takes the rate as its timer interval, which must not be 0.
        	this.optionsErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
        	this.optionsErrorProvider.ContainerControl = this;
        	// 
        	// okay_btn
        	// 
        	this.okay_btn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        	this.okay_btn.Location = new System.Drawing.Point(436, 516);
        	this.okay_btn.Name = "okay_btn";
        	this.helpProvider.SetShowHelp(this.okay_btn, false);
        	this.okay_btn.Size = new System.Drawing.Size(75, 23);
        	this.okay_btn.TabIndex = 2;
        	this.okay_btn.Text = "OK";
        	this.okay_btn.Click += new System.EventHandler(this.okay_btn_Click);
        	// 
        	// cancel_btn
        	// 
        	this.cancel_btn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        	this.cancel_btn.Location = new System.Drawing.Point(524, 516);
        	this.cancel_btn.Name = "cancel_btn";
        	this.helpProvider.SetShowHelp(this.cancel_btn, false);
        	this.cancel_btn.Size = new System.Drawing.Size(75, 23);
        	this.cancel_btn.TabIndex = 3;
        	this.cancel_btn.Text = "Cancel";
        	this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
        	// 
        	// bspace2_pnl
        	// 
        	this.bspace2_pnl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(173)), ((System.Byte)(170)), ((System.Byte)(156)));
        	this.bspace2_pnl.Location = new System.Drawing.Point(60, 240);
        	this.bspace2_pnl.Name = "bspace2_pnl";
        	this.bspace2_pnl.Size = new System.Drawing.Size(464, 1);
        	this.bspace2_pnl.TabIndex = 0;
        	// 
        	// bspace1_pnl
        	// 
        	this.bspace1_pnl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(173)), ((System.Byte)(170)), ((System.Byte)(156)));
        	this.bspace1_pnl.Location = new System.Drawing.Point(60, 112);
        	this.bspace1_pnl.Name = "bspace1_pnl";
        	this.bspace1_pnl.Size = new System.Drawing.Size(464, 1);
        	this.bspace1_pnl.TabIndex = 0;
        	// 
        	// dspace2_pnl
        	// 
        	this.dspace2_pnl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(173)), ((System.Byte)(170)), ((System.Byte)(156)));
        	this.dspace2_pnl.Location = new System.Drawing.Point(56, 168);
        	this.dspace2_pnl.Name = "dspace2_pnl";
        	this.dspace2_pnl.Size = new System.Drawing.Size(464, 1);
        	this.dspace2_pnl.TabIndex = 0;
        	// 
        	// dspace1_pnl
        	// 
        	this.dspace1_pnl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(173)), ((System.Byte)(170)), ((System.Byte)(156)));
        	this.dspace1_pnl.Location = new System.Drawing.Point(56, 88);
        	this.dspace1_pnl.Name = "dspace1_pnl";
        	this.dspace1_pnl.Size = new System.Drawing.Size(464, 1);
        	this.dspace1_pnl.TabIndex = 0;
        	// 
        	// Options
        	// 
        	this.AcceptButton = this.okay_btn;
        	this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        	this.AutoScroll = true;
        	this.BackColor = System.Drawing.SystemColors.Control;
        	this.CancelButton = this.cancel_btn;
        	// cancel_btn_Click decides whether the dialog closes; as CancelButton the button would
        	// otherwise close it with Cancel even after that handler's warning.
        	this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.None;
        	this.ClientSize = new System.Drawing.Size(611, 545);
        	this.Controls.Add(this.cancel_btn);
        	this.Controls.Add(this.okay_btn);
        	this.Controls.Add(this.tabControl);
        	this.HelpButton = true;
        	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        	this.MaximizeBox = false;
        	this.MinimizeBox = false;
        	this.Name = "Options";
        	this.helpProvider.SetShowHelp(this, false);
        	this.ShowInTaskbar = false;
        	this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        	this.Text = "CallaTor 8602 Options";
        	this.Load += new System.EventHandler(this.Options_Load);
        	this.tabControl.ResumeLayout(false);
        	this.behavior_tab.ResumeLayout(false);
        	this.receiveCall_pnl.ResumeLayout(false);
        	this.screenSaver_pnl.ResumeLayout(false);
        	this.dnd_tab.ResumeLayout(false);
        	this.dnd_tab.PerformLayout();
        	this.appearance_tab.ResumeLayout(false);
        	this.other_tab.ResumeLayout(false);
        	this.other_tab.PerformLayout();
        	this.advanced.ResumeLayout(false);
        	((System.ComponentModel.ISupportInitialize)(this.optionsErrorProvider)).EndInit();
        	this.ResumeLayout(false);
        }

        /// <summary>
        /// Detaches the ConfigEvent handler so the server link no longer calls into this form, or
        /// keeps it referenced, once it closes. Removal works because delegates for the same method
        /// and target compare equal.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            ecpLink.ConfigEvent -= new ConfigEventHandler(ecpLink_ConfigEvent);
            base.OnClosing(e);
        }

        private void tabControl_Click(object sender, EventArgs e)
        {
            // Clicking the tab strip moves focus into the dynamic panel. A TextBox that had focus
            // loses it and runs its Validating handler, so its error is recorded in error_hash.
            if (dynamicControls_pnl.CanFocus) { dynamicControls_pnl.Focus(); }
        }

        private void techSupport_btn_Click(object sender, EventArgs e)
        {
            // Refuses to send while the e-mail box has a recorded error. Otherwise the address is
            // copied into appPref at once, ahead of any OK, and GenerateEmail is then called.
            if (error_hash.ContainsKey(techSupportEmail_tbx))
            {
                MessageBox.Show(this, "Please enter a valid e-mail address first!", "CallaTor 8602",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                techSupportEmail_tbx.Focus();
            }
            else
            {
                appPref.techSupportEmail = techSupportEmail_tbx.Text;
                email.GenerateEmail();
            }
        }

        private void default_btn_Click(object sender, System.EventArgs e)
        {
            DialogResult choice = MessageBox.Show(
                "You are about to default the 8602 General and DND Settings. Do you want to continue?",
                "CallaTor 8602 Message",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (choice == DialogResult.Yes)
            {
                // defaultPreferences changes appPref itself, so the in-memory preferences stay
                // defaulted even if the dialog is then cancelled. setControls reloads every
                // control, and resetErrorProvider clears every error icon and error_hash entry
                // under the tab control.
                appPref.defaultPreferences();
                setControls();
                // Validate other fields
                resetErrorProvider(tabControl);
            }
        }

        /// <summary>
        /// Selecting all text on entry lets a typed address replace the old one.
        /// </summary>
        private void TextBox_OnEnter(object sender, System.EventArgs e)
        {
            ((TextBox) sender).SelectAll();
        }

        /// <summary>
        /// Wired to Click, which fires only on user clicks, so setControls calls this directly
        /// after setting Checked in code.
        /// </summary>
        private void OnCheckChanged(object sender, EventArgs e)
        {
            // Dispatches on the control's Name string, so renaming either checkbox silently drops
            // it into the default branch.
            switch (((Control) sender).Name)
            {
                case "idleMessage_cbx":
                    if (idleMessage_cbx.Checked)
                        setDndIdleMessages(true);
                    else
                        setDndIdleMessages(false);
                    break;
                case "exitMessage_cbx":
                    if (exitMessage_cbx.Checked)
                        setDndExitMessages(true);
                    else
                        setDndExitMessages(false);
                    break;
                default:
                    break;
            }
        }

        // parameter ok == true, valid; == false, not valid
        private void validate_audio_ddb(object sender, string errorMsg, bool ok)
        {
            // Central commit point for OK, Cancel and ResetNextButton. It drops the old audio and
            // sender errors, records the new one if any, then either saves and closes or reports
            // one pending error and jumps to its tab.
            string msg = string.Format("Options.cs: validate_audio_ddb()");
            LogMsg(LogErrEnum.ErrorLogType.DBG, msg);

            // to remove error if exist
            if (error_hash.ContainsKey(audioInterface_ddb))
                error_hash.Remove(audioInterface_ddb);
            // Dropping the sender's old entry first means a repeated click does not call
            // Hashtable.Add on a key that already exists.
            if (sender != null)
            {
                if (error_hash.ContainsKey(sender))
                    error_hash.Remove(sender);
            }
            if (errorMsg != null)
            {
                // The two audio messages attach to audioInterface_ddb with the combo itself as
                // locator; any other message attaches to the sender with the current tab as
                // locator.
                if ((errorMsg.Equals(AUDIO_INTERFACE)) || (errorMsg.Equals(CUSTOMED_INTERFACES)))
                {
                    error_hash.Add(audioInterface_ddb, new DictionaryEntry(errorMsg, audioInterface_ddb));
                    optionsErrorProvider.SetError(audioInterface_ddb, errorMsg);
                }
                else
                {
                    error_hash.Add(sender, new DictionaryEntry(errorMsg, tabControl.SelectedTab));
                    optionsErrorProvider.SetError((Control) sender, errorMsg);
                }
            }
            // no error
            if ((error_hash.Count == 0) && ok)
            {
                // Control diagnostic recording
                if (enableDxBtn.Enabled == false)
                    appPref.diagnosticRecording = true;
                else
                    appPref.diagnosticRecording = false;

                // A disabled Enable button means the user switched diagnostic recording on; that
                // state was stored into appPref just before this trace line.
                msg = string.Format("Options.cs: validate_audio_ddb(): saving settings...");
                LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
                // Save order: advanced server parameters first, then savePreferences copies
                // controls into appPref and applies Windows settings, then appPref persists
                // itself. Setting DialogResult closes the modal form.
                saveAdvanced();
                savePreferences();
                appPref.savePreferences();
                DialogResult = DialogResult.OK;
            }
            else
            {
                // Hashtable enumeration does not follow insertion order, so with several errors
                // the one shown is whichever comes first in the table; only one is reported per
                // attempt.
                IDictionaryEnumerator enumerator = error_hash.GetEnumerator();
                if (enumerator.MoveNext())
                {
                    DictionaryEntry error = (DictionaryEntry) enumerator.Value;
                    MessageBox.Show(this, error.Key.ToString(), "CallaTor 8602",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Locator rules: a ComboBox value selects the Audio and Other Settings tab, a
                    // TabPage selects itself, and null selects the Advanced tab. The erroneous
                    // control then gets focus.
                    if (error.Value != null)
                    {
                        if (error.Value.GetType().ToString().Equals("System.Windows.Forms.ComboBox"))
                            tabControl.SelectedTab = other_tab;
                        else
                            tabControl.SelectedTab = error.Value as TabPage;
                    }
                    else
                        tabControl.SelectedTab = advanced;
                    ((Control) enumerator.Key).Focus();
                }
            }
        }

        private void cancel_btn_Click(object sender, System.EventArgs e)
        {
            string errorMsg = null;
            // With no audio interface selected, Cancel records and shows AUDIO_INTERFACE; because
            // ok is false, the save branch cannot run.
            if (audioInterface_ddb.SelectedItem == null)
            {
                errorMsg = Options.AUDIO_INTERFACE;
                validate_audio_ddb(sender, errorMsg, false);
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void okay_btn_Click(object sender, System.EventArgs e)
        {
            string errorMsg = null;
            bool ok = true;

            string msg = string.Format("Options.cs: okay_btn_Click()");
            LogMsg(LogErrEnum.ErrorLogType.DBG, msg);

            // The selection and its index are written into appPref before validation, so they
            // change in memory even when validation then fails.
            if (audioInterface_ddb.SelectedItem != null)
            {
                appPref.systemAudioInterface = audioInterface_ddb.SelectedItem.ToString();
                appPref.systemAudioSelID = audioInterface_ddb.SelectedIndex;
                // check audio devs are ok
                if ((appPref.audioInInterface != null) && (!appPref.audioInInterface.ToString().Equals(""))
                    && (appPref.audioOutInterface != null) && (!appPref.audioOutInterface.ToString().Equals(""))
                    && (appPref.ringOutInterface != null) && (!appPref.ringOutInterface.ToString().Equals("")))
                {
	                // check ring dev is on
	                if (appPref.ringOutInterface.Length > 0)
	                {
	                    // When the input, output and ring devices are all non-empty, ringing on
	                    // the second device is forced on and OK may proceed.
	                    appPref.dualDeviceRing = true;  // enable ring on handset
	                    ok = true;
	                }
                }
                else if ((appPref != null) && (appPref.getVistaOS()))
                {
                    // customed mode cba: Vista or XP
                    // set customed mode
                    if (audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA))
                    {
                    	// Choosing the custom label without all three devices configured blocks OK
                    	// with CUSTOMED_INTERFACES. A non-custom selection with incomplete devices
                    	// still passes with ok true; the XP branch below follows the same rule.
                    	ok = false;
                    	errorMsg = CUSTOMED_INTERFACES;
                    }
                }
                else
                {
                    // customed mode cba: Vista or XP
                    // set customed mode
                    if (audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP))
                    {
                    	ok = false;
                    	errorMsg = CUSTOMED_INTERFACES;
                    }
                }
            }
            else
            {
                ok = false;
                errorMsg = Options.AUDIO_INTERFACE;
            }
            validate_audio_ddb(sender, errorMsg, ok);
        }

        private void Options_Load(object sender, EventArgs e)
        {
            // Locks the minimum size to the designed size while leaving growth unlimited. The tab
            // control and panel are anchored top and bottom, so they stretch vertically.
            MaximumSize = new Size(Int32.MaxValue, Int32.MaxValue);
            MinimumSize = new Size(this.Width, this.Height);
        }

        private void TextBox_OnValidatingInt(object sender, CancelEventArgs e)
        {
            string errorMsg = null;
            string text = ((TextBox) sender).Text;
            string name = ((TextBox) sender).Name;

            // Checks run in order: blank, then any non-digit character, then a range chosen by box
            // name. For example, "007" passes the digit test, is rewritten as "7" and is checked
            // against 1 - 20 in a message-number box.
            if (ValidationHelper.IsWhiteSpace((text))) errorMsg = "This field cannot be empty";
            else
            {
                for (int i = 0; i < text.Length; i++)
                {
                    if (!char.IsDigit(text[i]))
                    {
                        errorMsg = "Please use numbers only";
                        break;
                    }
                }
                if (errorMsg == null)
                {
                    int temp = System.Convert.ToInt32(text);
                    ((TextBox) sender).Text = temp.ToString();
                    switch (name)
                    {
                        case "exitMessageNumber_tbx":
                        case "idleMessageNumber_tbx":
                            if (!ValidationHelper.IsMessageRange(temp))
                                errorMsg = "Invalid range: 1 - 20";
                            break;
                        case "idleMessageTimeout_tbx":
                            if (!ValidationHelper.IsTimeoutRange(temp))
                                errorMsg = "Timeout not in range: 5 - 240 minutes";
                            break;
                        default:
                            break;
                    }
                }
            }

            // e.Cancel is never set, so focus may leave an invalid box. The error stays in
            // error_hash until corrected, and OK reports it. Passing null to SetError clears the
            // icon when the text is valid.
            if (error_hash.ContainsKey(sender))
                error_hash.Remove(sender);
            if (errorMsg != null)
                error_hash.Add(sender, new DictionaryEntry(errorMsg, tabControl.SelectedTab));
            optionsErrorProvider.SetError((Control) sender, errorMsg);
        }

        private void TextBox_OnValidatingStr(object sender, CancelEventArgs e)
        {
            string errorMsg = null;
            string text = ((TextBox) sender).Text;
            string name = ((TextBox) sender).Name;

            // Whitespace-only text is blanked and accepted, so an empty support address is
            // allowed; only non-blank text must pass IsEmail.
            if (ValidationHelper.IsWhiteSpace(text))
                ((TextBox) sender).Text = string.Empty;
            else
            {
                switch (name)
                {
                    case "techSupportEmail_tbx":
                        if (!ValidationHelper.IsEmail(text))
                            errorMsg = "Invalid e-mail address";
                        break;
                    default:
                        break;
                }
            }

            if (error_hash.ContainsKey(sender))
                error_hash.Remove(sender);
            if (errorMsg != null)
                error_hash.Add(sender, new DictionaryEntry(errorMsg, tabControl.SelectedTab));
            optionsErrorProvider.SetError((Control) sender, errorMsg);
        }

        private void ecpLink_ConfigEvent(object sender, ConfigEventArgs e)
        {
            // Builds the Advanced tab from one server reply. A new GroupBox starts whenever an
            // element's section differs from the previous element's, so a section that appears
            // twice with others in between gets two boxes.
            ConfigElement[] configElements = e.ConfigElements;
            string section = string.Empty;
            int y = XPOS;

            // A later reply replaces the boxes of an earlier one, and the pending errors of their
            // controls (the ones located on the Advanced tab).
            for (int i = dynamicControls_pnl.Controls.Count - 1; i >= 0; i--)
            {
                if (dynamicControls_pnl.Controls[i] is GroupBox)
                    dynamicControls_pnl.Controls.RemoveAt(i);
            }
            ArrayList staleErrors = new ArrayList();
            foreach (DictionaryEntry error in error_hash)
            {
                if (((DictionaryEntry) error.Value).Value == null)
                    staleErrors.Add(error.Key);
            }
            foreach (object control in staleErrors)
                error_hash.Remove(control);

            // notFirst starts true and is cleared by the first section, which places that box at y
            // = XPOS; later sections start below the previous box.
            bool notFirst = true;
            Control c = null;
            GroupBox gb = new GroupBox();

            // For example, a client width of 564 and a 17-pixel scroll bar give 564 - 30 - 17 =
            // 517 pixels per group box.
            XSIZE = dynamicControls_pnl.ClientSize.Width - SPACE_BETWEEN_GBX - SystemInformation.VerticalScrollBarWidth;

            foreach (ConfigElement cElement in configElements)
            {
                if (cElement.section != section)
                {
                    section = cElement.section;
                    if (notFirst)
                    {
                        notFirst = false;
                        y = XPOS;
                    }
                    else
                    {
                        // Example: a first section with three controls leaves ypos at 18 + 3 * 32
                        // = 114 and its box 129 high. The next box starts at y = 15 + 114 + 30 =
                        // 159, which is 15 pixels below it.
                        y = y + ypos + SPACE_BETWEEN_GBX;
                    }
                    // ypos restarts at 18, the offset of the first control inside the new box.
                    ypos = XPOS + 3;
                    gb = new GroupBox();
                    dynamicControls_pnl.Controls.Add(gb);
                    gb.Location = new Point(XPOS, y);
                    gb.Name = "gb_" + section;
                    gb.TabIndex = 0;
                    gb.TabStop = false;
                    gb.Text = section;
                }

                // Types are matched case-insensitively, and HEX, NUMBER and PORT all become a
                // GenericText. CODEC and unknown types create no control, so they take no space
                // and do not resize the box.
                switch (cElement.type.ToUpper())
                {
                    case "HEX": // same as TEXT
                    case "NUMBER": // same as TEXT 
                    case "PORT": // same as TEXT
                    case "TEXT":
                        c = new GenericText(optionsErrorProvider, advanced_hash, error_hash);
                        GenericText gtc = (GenericText) c;
                        gb.Controls.Add(gtc);
                        setConfigControlProperties(gtc, cElement);
                        setBaseControlProperties(gtc, gtc.ParmContextID);
                        if (String.Compare(gtc.ParmID, "LOG_PATH") == 0)
                        {
                            gtc.ToolTipText = gtc.ParmValue;
                        }
                        break;
                    case "CHOICE":
                        c = new DropDownBox(optionsErrorProvider, advanced_hash, error_hash);
                        DropDownBox ddb = (DropDownBox) c;
                        gb.Controls.Add(ddb);
                        setConfigControlProperties(ddb, cElement);
                        setBaseControlProperties(ddb, ddb.ParmContextID);
                        break;
                    case "ENABLED_DISABLED":
                        c = new ConfigurationControl.Boolean(optionsErrorProvider, advanced_hash, error_hash);
                        ConfigurationControl.Boolean b = (ConfigurationControl.Boolean) c;
                        gb.Controls.Add(b);
                        setConfigControlProperties(b, cElement);
                        setBaseControlProperties(b, b.ParmContextID);
                        break;
                    case "PASSWORD":
                        // Password is constructed with advanced_hash only, without the error
                        // provider or error_hash.
                        c = new ConfigurationControl.Password(advanced_hash);
                        ConfigurationControl.Password p = (ConfigurationControl.Password) c;
                        gb.Controls.Add(p);
                        setConfigControlProperties(p, cElement);
                        setBaseControlProperties(p, p.ParmContextID);
                        break;
                    case "DEVICE_ID":
                        c = new DeviceID(optionsErrorProvider, advanced_hash, error_hash);
                        DeviceID drCtl = (DeviceID) c;
                        gb.Controls.Add(drCtl);
                        setConfigControlProperties(drCtl, cElement);
                        setBaseControlProperties(drCtl, drCtl.ParmContextID);
                        break;
                    case "IP_ADDR":
                        c = new IPAddress(optionsErrorProvider, advanced_hash, error_hash);
                        IPAddress ipC = (IPAddress) c;
                        gb.Controls.Add(ipC);
						// AllowZeros is set only for this one parameter id; every other IP_ADDR
						// field keeps the control's default.
						if (cElement.parm_id == "CC_SRV_SEC_IP")
							ipC.AllowZeros = true;
                        setConfigControlProperties(ipC, cElement);
                        setBaseControlProperties(ipC, ipC.ParmContextID);
                        break;
                    case "CODEC":
                        break;
                    default:
                        break;
                }

                if (c != null)
                {
                    // The help keyword set in setBaseControlProperties is set again here, and the
                    // help handler attached, only when the element has a parm_id and a context_id
                    // other than "0".
                    if ((cElement.parm_id != string.Empty) && (cElement.context_id != "0"))
                    {
                        c.HelpRequested += new HelpEventHandler(control_HelpRequested);
                        helpProvider.SetHelpKeyword(c, cElement.context_id);
                        // Windows passes F1 on a value box up to this control; Mono does not, so
                        // the boxes inside (and those on an inner panel) pass it on themselves.
                        Control owner = c;
                        HelpEventHandler passOn = delegate(object s, HelpEventArgs h) { control_HelpRequested(owner, h); };
                        foreach (Control inner in c.Controls)
                        {
                            inner.HelpRequested += passOn;
                            foreach (Control box in inner.Controls)
                                box.HelpRequested += passOn;
                        }
                    }
                    helpProvider.SetShowHelp(c, false); // turn-off the "..." button
                    // The box is resized after every added control, so its final height is ypos +
                    // 15 after the last one, e.g. 129 for three controls.
                    gb.Size = new Size(XSIZE, ypos + SPACE_BETWEEN_CC);
                    // Clearing c stops a following CODEC or unknown element from being treated as
                    // a new control.
                    c = null;
                }
            }
        }

        private void setControls()
        {
            // Copies appPref into every static control; called from the constructor and after
            // defaulting.
            techSupportEmail_tbx.Text = appPref.techSupportEmail;

            alwaysOnTop_cbx.Checked = appPref.alwaysOnTop;

            runOnWindowsStart_cbx.Checked = appPref.runOnWindowsStart;
            // makeActive wins over showAppOnRing. savePreferences writes showAppOnRing true
            // whenever Make Active is chosen, so makeActive true with showAppOnRing false reloads
            // as Make Active and is saved back as both true.
            if (appPref.makeActive)
            {
                showOnRing_rbn.Checked = false;
                makeActive_rbn.Checked = true;
                notActive_rbn.Checked = false;
            }
            else if (appPref.showAppOnRing)
            {
                showOnRing_rbn.Checked = true;
                makeActive_rbn.Checked = false;
                notActive_rbn.Checked = false;
            }
            else
            {
                showOnRing_rbn.Checked = false;
                makeActive_rbn.Checked = false;
                notActive_rbn.Checked = true;
            }

            noSleepWhenRunning_cbx.Checked = appPref.noSleepWhenRunning;
            // When neither screen-saver flag is set, the third button, which leaves the screen
            // saver alone, is chosen.
            if (appPref.noScreenSaverOnCall || appPref.noScreenSaverWhenRunning)
            {
                noSaverOnCall_rbn.Checked = appPref.noScreenSaverOnCall;
                noSaverWhenRunning_rbn.Checked = appPref.noScreenSaverWhenRunning;
            }
            else
                showScreenSaver_rbn.Checked = true;

            dndAutomatic_cbx.Checked = appPref.startupAutomatic;
            exitMessage_cbx.Checked = appPref.dndExitEnabled;
            // Called directly because setting Checked does not raise Click. It enables or disables
            // the exit boxes, and when disabled restores them from appPref before the lines below
            // set the same values.
            OnCheckChanged(exitMessage_cbx, new EventArgs());
            exitMessageNumber_tbx.Text = appPref.dndExitMessageNumber.ToString();
            exitMessageText_tbx.Text = appPref.dndExitMessageString;
            idleMessage_cbx.Checked = appPref.dndIdleEnabled;
            OnCheckChanged(idleMessage_cbx, new EventArgs());
            idleMessageNumber_tbx.Text = appPref.dndIdleMessageNumber.ToString();
            idleMessageText_tbx.Text = appPref.dndIdleMessageString;
            idleMessageTimeout_tbx.Text = appPref.dndIdleTimeout.ToString();

            if (appPref.transparencyWhenNotSelected)
            {
                // Only 75 and 50 have their own entries; any other percentage, including 25, shows
                // as Less Transparent. For example, a stored 40 loads as Less Transparent and is
                // saved back as 25.
                switch (appPref.transparencyPercentage)
                {
                    case VERY_TRANSPARENT_PERCENT:
                        transparencyLevel_ddb.SelectedItem = VERY_TRANSPARENT;
                        break;
                    case SEMI_TRANSPARENT_PERCENT:
                        transparencyLevel_ddb.SelectedItem = SEMI_TRANSPARENT;
                        break;
                    case MODERATELY_TRANSPARENT_PERCENT:
                    default:
                        transparencyLevel_ddb.SelectedItem = MODERATELY_TRANSPARENT;
                        break;
                }
            }
            else
            {
                transparencyLevel_ddb.SelectedItem = NOT_TRANSPARENT;
            }

            // display audio interface choice
            // older app prefs version may not contain the system audio interface
            if ((appPref.systemAudioInterface != null) && (appPref.systemAudioInterface.Length > 0) && 
                (!audioInterface_ddb.Items.Contains(appPref.systemAudioInterface)))
            {
                // Adding the stored name keeps the saved choice selectable even when the current
                // device scan does not return it.
                audioInterface_ddb.Items.Add(appPref.systemAudioInterface);
            }
            
			// Same selection rule for both OS labels. The stored custom label selects itself;
			// otherwise, with dual ring on and a ring device stored, the ring device name is
			// selected; otherwise the stored system interface is. A changed selection raises
			// SelectedIndexChanged, which updates the custom button.
			if ((appPref != null) && (appPref.getVistaOS()))
			{
				// customed mode cba: Vista or XP
				// set customed mode
				if ((appPref.systemAudioInterface != null) && (appPref.systemAudioInterface.Equals(CUSTOM_IF_TEXT_VISTA)))
					audioInterface_ddb.SelectedItem = appPref.systemAudioInterface;
				else if ((appPref.systemAudioInterface != null) && (appPref.dualDeviceRing) && (appPref.ringOutInterface != null) && 
						(!appPref.ringOutInterface.ToString().Equals("")))
					audioInterface_ddb.SelectedItem = appPref.ringOutInterface;
				else
					audioInterface_ddb.SelectedItem = appPref.systemAudioInterface;
			}
			else
			{
				// customed mode cba: Vista or XP
				// set customed mode
				if ((appPref.systemAudioInterface != null) && (appPref.systemAudioInterface.Equals(CUSTOM_IF_TEXT_XP)))
					audioInterface_ddb.SelectedItem = appPref.systemAudioInterface;
				else if ((appPref.systemAudioInterface != null) && (appPref.dualDeviceRing) && (appPref.ringOutInterface != null) && 
						(!appPref.ringOutInterface.ToString().Equals("")))
					audioInterface_ddb.SelectedItem = appPref.ringOutInterface;
				else 
					audioInterface_ddb.SelectedItem = appPref.systemAudioInterface;
			}

            // display ring-on-handset
            dualDeviceRing_cbx.Checked = appPref.dualDeviceRing;

            // The stored value is shown only if it equals one of None, AES or AEC.
            echoAlgorithm_ddb.SelectedItem = appPref.echoAlgorithm;

            // Diagnostic Recording
            if (appPref.diagnosticRecording)
            {
                // Until OK, the diagnostic state lives only in which button is enabled;
                // validate_audio_ddb reads enableDxBtn.Enabled back into appPref.
                enableDxBtn.Enabled = false;
                disableDxBtn.Enabled = true;
            }
            else 
            {
                enableDxBtn.Enabled = true;
                disableDxBtn.Enabled = false;
            }
        }

        private void setDndIdleMessages(bool enabled)
        {
            idleMessageNumber_tbx.Enabled = enabled;
            idleMessageText_tbx.Enabled = enabled;
            idleMessageTimeout_tbx.Enabled = enabled;

            // Unchecking restores the saved values and clears their errors. Invalid text in a
            // disabled box therefore cannot block OK, and savePreferences, which parses these
            // boxes whatever the checkbox says, gets numeric text.
            if (!enabled)
            {
                idleMessageNumber_tbx.Text = appPref.dndIdleMessageNumber.ToString();
                resetErrorStatus(idleMessageNumber_tbx);
                idleMessageText_tbx.Text = appPref.dndIdleMessageString.ToString();
                resetErrorStatus(idleMessageText_tbx);
                idleMessageTimeout_tbx.Text = appPref.dndIdleTimeout.ToString();
                resetErrorStatus(idleMessageTimeout_tbx);
            }
        }

        private void setDndExitMessages(bool enabled)
        {
            exitMessageNumber_tbx.Enabled = enabled;
            exitMessageText_tbx.Enabled = enabled;

            // Same restore-and-clear as for the idle boxes; the exit pair has no timeout box.
            if (!enabled)
            {
                exitMessageNumber_tbx.Text = appPref.dndExitMessageNumber.ToString();
                resetErrorStatus(exitMessageNumber_tbx);
                exitMessageText_tbx.Text = appPref.dndExitMessageString.ToString();
                resetErrorStatus(exitMessageText_tbx);
            }
        }

        private void resetErrorProvider(Control parent)
        {
            // Walks every descendant depth-first, clearing each child's children before the child
            // itself, so icons and error_hash entries go for all tabs, dynamic controls included.
            // It walks a copy: Mono's ErrorProvider adds its icon to the parent being walked. Tab
            // pages never carry an error, and Mono cannot put an icon beside one.
            foreach (Control child in new ArrayList(parent.Controls))
            {
                resetErrorProvider(child);
                if (!(child is TabPage))
                    resetErrorStatus(child);
            }
        }

        private void request_FullConfigInfo()
        {
            if (ecpLink != null)
            {
				// The request goes out only when a command sink exists and the link is connected;
				// otherwise nothing is sent.
				if ((ecpLink.Command != null) && (ecpLink.IsConnected))
				{
					ecpLink.Command("<get_cfg_info/>");
				}
            }
        }

        private void setBaseControlProperties(Control control, string contextID)
        {
            // Every control in a box sits at x = XPOS and the current ypos, then ypos moves down
            // 32 for the next one, giving 18, 50, 82 for the first three.
            control.Location = new Point(XPOS, ypos);
            control.TabIndex = tabIndex++;
            control.TabStop = true;
            // An empty or "0" context id gets no help keyword.
            if ((contextID != string.Empty) && (contextID != "0"))
            {
                helpProvider.SetHelpKeyword(control, contextID);
            }
            helpProvider.SetShowHelp(control, false);
            ypos = ypos + CC_HEIGHT;
        }

        private void setConfigControlProperties(IConfigControl iConfigControl, ConfigElement configElement)
        {
            // The order of attribution is important because the control will
            // react to the value inserted into all properties other than ParmValue.
            iConfigControl.ParmID = configElement.parm_id;
            iConfigControl.ParmName = configElement.parm_name;
            // parm_values is a semicolon-separated list; for example, "Low;Medium;High" becomes
            // three entries.
            iConfigControl.ParmValues = configElement.parm_values.Split(';');
            iConfigControl.ParmValue = configElement.parm_value;
            iConfigControl.ParmContextID = configElement.context_id;
            iConfigControl.ParmModifiable = configElement.modifiable;
            iConfigControl.ParmType = configElement.type;
            iConfigControl.ParmSection = configElement.section;
        }

        private void savePreferences()
        {
            // Windows action code for SystemParametersInfo below: uiParam 1 turns the screen saver
            // on, 0 turns it off.
            const uint SPI_SETSCREENSAVEACTIVE = 17;

            appPref.techSupportEmail = techSupportEmail_tbx.Text;

            // Window Preferences
            appPref.alwaysOnTop = alwaysOnTop_cbx.Checked;
            // Switches on the displayed text, so the labels must stay equal to the designer items.
            // Not Transparent only clears the flag and keeps the old percentage.
            switch (transparencyLevel_ddb.SelectedItem.ToString())
            {
                case NOT_TRANSPARENT:
                    appPref.transparencyWhenNotSelected = false;
                    break;
                case VERY_TRANSPARENT:
                    appPref.transparencyWhenNotSelected = true;
                    appPref.transparencyPercentage = VERY_TRANSPARENT_PERCENT;
                    break;
                case SEMI_TRANSPARENT:
                    appPref.transparencyWhenNotSelected = true;
                    appPref.transparencyPercentage = SEMI_TRANSPARENT_PERCENT;
                    break;
                case MODERATELY_TRANSPARENT:
                    appPref.transparencyWhenNotSelected = true;
                    appPref.transparencyPercentage = MODERATELY_TRANSPARENT_PERCENT;
                    break;
                default:
                    break;
            }

            // DND Preferences
            appPref.dndExitEnabled = exitMessage_cbx.Checked;
            // Convert.ToInt32 relies on the boxes holding digits; any error recorded by
            // TextBox_OnValidatingInt keeps validate_audio_ddb from calling this method.
            appPref.dndExitMessageNumber = System.Convert.ToInt32(exitMessageNumber_tbx.Text);
            appPref.dndExitMessageString = exitMessageText_tbx.Text;
            appPref.dndIdleEnabled = idleMessage_cbx.Checked;
            appPref.dndIdleMessageNumber = System.Convert.ToInt32(idleMessageNumber_tbx.Text);
            appPref.dndIdleMessageString = idleMessageText_tbx.Text;
            appPref.dndIdleTimeout = System.Convert.ToInt32(idleMessageTimeout_tbx.Text);

            // Power Management
            // Note that the WindowsHelper calls are bypassed unless the settings actually
            // change.  This is because the app preferences might not match the settings
            // applied by the OS on start up.  (And one possible solution might be to
            // actually read and cache the OS settings on start up.)
            string msg = string.Format("Options.cs: savePreferences(): saving hibernation settings...");
            LogMsg(LogErrEnum.ErrorLogType.DBG, msg);

            bool OldNoHiB = appPref.noSleepWhenRunning;
            appPref.noSleepWhenRunning = noSleepWhenRunning_cbx.Checked;
            // For example, leaving the checkbox unchanged makes no Windows call, while switching
            // it on calls DoNotAllowPCToHibernate once.
            if(OldNoHiB != appPref.noSleepWhenRunning)
            {
                if (noSleepWhenRunning_cbx.Checked)
                {
                    msg = string.Format("Options.cs: savePreferences(): telling Windows to NOT hibernate...");
                    LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
                    CallaTor.Win32.WindowHelper.DoNotAllowPCToHibernate();
                }
                else
                {
                    msg = string.Format("Options.cs: savePreferences(): telling Windows to hibernate...");
                    LogMsg(LogErrEnum.ErrorLogType.DBG, msg);
                    CallaTor.Win32.WindowHelper.AllowPCToHibernate();
                }
            }

            appPref.runOnWindowsStart = runOnWindowsStart_cbx.Checked;
            appPref.showAppOnRing = showOnRing_rbn.Checked || makeActive_rbn.Checked;
            appPref.makeActive = makeActive_rbn.Checked;
            appPref.noScreenSaverOnCall = noSaverOnCall_rbn.Checked;
            appPref.noScreenSaverWhenRunning = noSaverWhenRunning_rbn.Checked;
            appPref.startupAutomatic = dndAutomatic_cbx.Checked;

            // check in the new audio selections
            // save audio choice
            if ((appPref != null) && (appPref.getVistaOS()))
            {
                // ring dev on
                if ((audioInterface_ddb.SelectedItem != null) &&
                    (!audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA)) 
                    && (!appPref.useSupportedHeadset) && (dualDeviceRing_cbx.Checked))
                {
                    // Vista rule: a real device with no supported headset and ring-on-device
                    // checked becomes the ring output. With the headset in use it becomes the
                    // system interface instead. The custom label changes neither.
                    appPref.ringOutInterface = audioInterface_ddb.SelectedItem.ToString();
                }
                else if ((audioInterface_ddb.SelectedItem != null) &&
                    (!audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA)) 
                    && (appPref.useSupportedHeadset))
                {
                    // ring dev off
                    appPref.systemAudioInterface = audioInterface_ddb.SelectedItem.ToString();
                }
            }
            else
            {
                // ring dev on
                if ((audioInterface_ddb.SelectedItem != null) &&
                    (!audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP)) 
                    && (!appPref.useSupportedHeadset) && (dualDeviceRing_cbx.Checked))
                {
                    // The XP branch follows the same rule with the XP custom label.
                    appPref.ringOutInterface = audioInterface_ddb.SelectedItem.ToString();
                }
                else if ((audioInterface_ddb.SelectedItem != null) &&
                    (!audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP)) 
                    && (appPref.useSupportedHeadset))
                {
                    // ring dev off
                    appPref.systemAudioInterface = audioInterface_ddb.SelectedItem.ToString();
                }
            }

            appPref.dualDeviceRing = dualDeviceRing_cbx.Checked;

            IntPtr p = new System.IntPtr(0);
            int s = 0;
            // Always-disable turns the system screen saver off; either other choice turns it back
            // on, so the on-call choice leaves it active here.
            if (noSaverWhenRunning_rbn.Checked)
            {
                s = SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, 0, p, 0);
            }
            else
            {
                s = SystemParametersInfo(SPI_SETSCREENSAVEACTIVE, 1, p, 0);
            }

            // Writes the headset checkbox into the snapshot object given to the constructor.
            audioDeviceSnapshot.PlantronicsCS50USBActive = enableHeadset_cbx.Checked;

            // only send message is connected
            if (ecpLink != null)
            {
				// Only the exit DND settings go to the server; the idle settings stay in appPref.
				if ((ecpLink.Command != null) && (ecpLink.IsConnected))
				{
					string auto = "off";
					string number = exitMessageNumber_tbx.Text;
					string text = XMLHelper.encodeToXML(exitMessageText_tbx.Text);
					if (exitMessage_cbx.Checked)
					{
						auto = "on";
					}
					// Example: exit checked, number 3 and text Out give <SERVER AUTODND="on"
					// DNDNumber="3" DNDMessage="Out"/>. Only the text is XML-encoded; the number
					// is already validated digits.
					string message = "<SERVER AUTODND=\"" + auto + "\" DNDNumber=\"" + number + "\" DNDMessage=\"" + text + "\"/>";
					ecpLink.Command(message);
				}
			}

            // Assigned only when the dropdown text differs from the stored algorithm.
            if (appPref.echoAlgorithm.CompareTo(echoAlgorithm_ddb.Text) != 0)
            {
                appPref.echoAlgorithm = echoAlgorithm_ddb.Text;
            }
        }

        private void saveAdvanced()
        {
            // only send message is connected
            if (ecpLink != null)
            {
				if ((ecpLink.Command != null) && (ecpLink.IsConnected))
				{
					// Sends one command per advanced_hash entry, in hashtable order, with the
					// value XML-encoded and the key written as is. Nothing is sent while
					// disconnected, and the entries are not cleared afterwards.
					foreach (DictionaryEntry de in advanced_hash)
					{
						ecpLink.Command("<set_cfg_info parm_id=\"" + de.Key + "\" value=\"" + XMLHelper.encodeToXML(de.Value.ToString()) + "\" />");
						Console.WriteLine("Options.cs::saveAdvanced(): key: {0}", de.Key);
					}
				}
			}
        }

        /// <summary>
        /// Asks the server for the full parameter set; the Advanced tab fills only when the link
        /// raises ConfigEvent, handled by ecpLink_ConfigEvent.
        /// </summary>
        public void getConfigInfo()
        {
            request_FullConfigInfo();
        }

        // select Core config tab in Advanced tab
        public void SelectCoreConfig()
        {
            tabControl.SelectedTab = advanced;
        }

        private void control_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // Get the control calling and look at its keyword.
            System.Windows.Forms.Control control = (System.Windows.Forms.Control) sender;
            // Keywords come from the designer or from setBaseControlProperties and
            // ecpLink_ConfigEvent. A keyword that does not parse as an unsigned number throws
            // inside the try, and no help is shown.
            string keyword = helpProvider.GetHelpKeyword(control);

            if (keyword != null && keyword != "")
            {
                try
                {
                    uint keywordUint = uint.Parse(keyword);
                    CallaTor.Win32.HH1Interop.HtmlHelp_HelpContext
                        (0, helpProvider.HelpNamespace, keywordUint);
                }
                catch (Exception)
                {
                }
            }

            // Marking the event handled suppresses the form's default help handling every time,
            // even when no topic was opened.
            hlpevent.Handled = true;
        }
		
        private void resetErrorStatus(Object control)
        {
            // Clears the icon for any control and removes its error_hash entry if one exists, so
            // it also works for controls that never had an error.
            optionsErrorProvider.SetError((Control) control, null);
            if (error_hash.ContainsKey(control))
            {
                error_hash.Remove(control);
            }
        }

        private void startDxBtn_Click(object sender, System.EventArgs e)
        {
            // Enable and Disable only swap which button is active; nothing reaches appPref until
            // OK.
            enableDxBtn.Enabled = false;
            disableDxBtn.Enabled = true;
        }

        private void stopDxBtn_Click(object sender, System.EventArgs e)
        {
            disableDxBtn.Enabled = false;
            enableDxBtn.Enabled = true;
        }

        private void customedBtn_Click(object sender, System.EventArgs e)
        {
            // The dialog is created once with appPref and this form, then reloaded with
            // LoadAudioDevices on every click. A return of -1 shows the no-device error instead of
            // the dialog.
            if (customedDlg == null)
                customedDlg = new OptionsAdvancedAudioInterface(appPref, this);

            if (customedDlg != null)
            {
                if (customedDlg.LoadAudioDevices() != -1)
                    customedDlg.ShowDialog();
                else
                {
                    MessageBox.Show(this, 
                        "There is no enabled audio interface in your system. Please exit the 8602, install and enable audio interfaces in your system and restart the 8602 Softphone!",
                        "CallaTor 8602 Messages", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        /// <summary>
        /// Enables the Advanced... button only while the custom label for the current OS is
        /// selected; any real device, or no selection, disables it.
        /// </summary>
        private void audioInterface_ddb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // control customed button
            if (audioInterface_ddb.SelectedItem != null)
            {
                // customed mode cba: Vista or XP
                if ((appPref != null) && (appPref.getVistaOS()))
                {
                    // set customed mode
                    if (audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_VISTA))
                    {
                        customedBtn.Enabled = true;
                    }
                    else
                    {
                        customedBtn.Enabled = false;
                    }
                }
                else
                {
                    // set customed mode
                    if (audioInterface_ddb.SelectedItem.ToString().Equals(CUSTOM_IF_TEXT_XP))
                    {
                        customedBtn.Enabled = true;
                    }
                    else
                    {
                        customedBtn.Enabled = false;
                    }
                }
            }
            else
            {
                customedBtn.Enabled = false;
            }
        }


    }
}
