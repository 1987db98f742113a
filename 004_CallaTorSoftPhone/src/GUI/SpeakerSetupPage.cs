/*
 * Runs the wizard page that tests the speakers. On first activation it unmutes the output device,
 * sets up the level bar and a 0–255 volume slider from the device volume, and starts a listener
 * thread. That thread polls every 100 ms: it starts the test sound once when startSpkCheck is
 * raised, then copies the native output level into the bar, the device volume into the slider and
 * the mute state into the checkbox. Moving the slider writes the volume back and shows a warning
 * for its range. Leaving the page turns the sound off and stops playout, and Dispose stops and
 * joins the thread before the controls are released.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ColorProgressBar;
using CallaTor.SoftPhone.GUI.ConfigurationWizard;
using CallaTor.Win32;

namespace CallaTor.SoftPhone.GUI
{
	public class SpeakerSetupPage : InternalWizardPage
	{
		private ColorProgressBar.ColorProgressBar spkProgressBar;
		private System.Windows.Forms.TrackBar spkVolAdjustBar;
		/// <summary>
		/// Created once, on the first SetActive, and cleared only by Dispose after Join returns, so
		/// at most one listener thread ever exists per page.
		/// </summary>
		private System.Threading.Thread spkThread = null;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		/// <summary>
		/// Loop condition of SpkListenerThread. It is set by Dispose and read by the listener on
		/// another thread, so the loop can run one more pass before it sees the change.
		/// </summary>
		private bool spkStopThread;
		/// <summary>
		/// One-shot request from the UI thread to the listener. StartSpk raises it, the listener
		/// calls OnSpeakerCheck and lowers it, and leaving the page lowers it so a pending request
		/// is dropped.
		/// </summary>
		private bool startSpkCheck = false;
		/// <summary>
		/// True while the test sound may be playing. Whichever of Back, Next, Finish or the end of
		/// the listener loop sees it first calls OnSpeakerOff and clears it, so the sound is turned
		/// off once per activation.
		/// </summary>
		private bool bActive = false;
        private System.Windows.Forms.ToolTip toolTip;
		private CydeLia.AppPref appPref;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox muteChkBox;
		private System.Windows.Forms.HelpProvider helpProvider;
		/// <summary>
		/// Guards the one-time setup in SpeakerSetupPage_SetActive. Later activations skip
		/// unmuting, control setup and thread creation and only restart playout and the test sound.
		/// </summary>
		private bool init;

        /// <summary>
        /// Makes Dispose run its body once. Dispose is reached from DoClose, from WizardFinish and
        /// QueryCancel, and from the framework, so a second call must not join or dispose again.
        /// </summary>
        private bool bClosing = false;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Index 0 goes to the level bar and index 1 to the slider in SetToolTips, so the order of
        /// these strings must match.
        /// </summary>
        internal string[] toolTips = {
                                         "If you speaker is working properly the bar will be moving",
                                         "Click and drag this slider to adjust the speaker volume"
                                     };

		//Imports
		[DllImport("infologwrapper.dll")] 
		public static extern void LogMsg(LogErrEnum.ErrorLogType level, string msg);
		/// <summary>
		/// These native calls are made from the UI thread and from the listener thread. Playout is
		/// started in SetActive and stopped in every handler that leaves the page.
		/// </summary>
		[DllImport("GIPSLibWrapper.dll")] 
		public static extern void OnSpeakerCheck();
		[DllImport("GIPSLibWrapper.dll")] 
		public static extern void OnSpeakerOff();
		[DllImport("GIPSLibWrapper.dll")] 
		public static extern int SetSpeakerVolume(int level);
		[DllImport("GIPSLibWrapper.dll")] 
        public static extern int GetSpeakerVolume();
		[DllImport("GIPSLibWrapper.dll")] 
        public static extern int GetOutputLevel();
        [DllImport("GIPSLibWrapper.dll")]
        public static extern int StartSendPlayout();
        [DllImport("GIPSLibWrapper.dll")]
        public static extern int StopSendPlayout();
#region Helper functions
        /// <summary>
        /// Only wires up controls and the help file here. All audio work waits for the first
        /// SetActive, so creating the page plays no sound and starts no thread.
        /// </summary>
        public SpeakerSetupPage(CydeLia.AppPref _appPref)
		{
            Console.WriteLine("SpeakerSetupPage()");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage constructor");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), initializing components...");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Routes F1 on every child control to control_HelpRequested, which opens a topic from
            // the numeric keyword each control holds. Those that InitializeComponent already wired
            // lose that copy first, so one F1 opens the help once.
            foreach (Control c in this.Controls)
            {
                c.HelpRequested -= new HelpEventHandler(control_HelpRequested);
                c.HelpRequested += new HelpEventHandler(control_HelpRequested);
            }
            string path = string.Empty;

            path = Application.ExecutablePath;
            // Takes the executable's folder and appends the help file name, so the help file is
            // looked up next to the executable.
            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "CallaTor_Model_8602_Softphone.chm");
            helpProvider.HelpNamespace = path;

			// The warning labels start hidden. spkVolAdjustBar_Scroll is what shows them.
			label3.Visible = false;
			this.appPref = _appPref;
			init = false;
		}

        public void DoClose()
        {
            Console.WriteLine("SpeakerSetupPage(): DoClose()");
            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::DoClose()");

            // Goes through the bClosing guard in Dispose, so calling this after the wizard has
            // already disposed the page does nothing more.
            Dispose(true);
        }

		/// <summary>
		/// Called on every activation after the one-time setup. Setting startSpkCheck makes the
		/// listener start the test sound on its next pass, and the slider is reset to the current
		/// device volume.
		/// </summary>
		public void StartSpk()
        {
            string errMsg;

            int vol;

            try
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::StartSpk()");
                startSpkCheck = true;
                bActive = true;
                if (appPref != null && appPref.getVistaOS())
                {
                    vol = GetSpeakerVolume();
                }
                else
                {
                    vol = GetSpeakerVolume();
                }

                // Clamps the device volume into the slider range, because setting TrackBar.Value
                // outside Minimum..Maximum throws. With the range set to 0..255 in
                // InitSpkSliderState, 300 becomes 255 and -1 becomes 0.
                if (vol < spkVolAdjustBar.Minimum)
                    spkVolAdjustBar.Value = spkVolAdjustBar.Minimum;
                else if (vol > spkVolAdjustBar.Maximum)
                    spkVolAdjustBar.Value = spkVolAdjustBar.Maximum;
                else
                    spkVolAdjustBar.Value = vol;
            }
            catch (System.Exception exc)
            {
                errMsg = string.Format("SpeakerSetupPage()::StartSpk(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

		public void ClearProgBar()
		{
			// Sets the bar back to empty, its Minimum of 0.
			spkProgressBar.Value = 0;
		}
#endregion Helper functions

#region Spk Thread
		protected override void Dispose(bool disposing)
		{
            try
            {
                Console.WriteLine("SpeakerSetupPage(): Dispose()");
                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::Dispose()");

                // Everything below runs only on the first call, whichever path reaches Dispose
                // first.
                if (!bClosing)
                {
                    bClosing = true;

                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::Dispose(), terminating the listener thread...");
                    if (appPref != null && appPref.getVistaOS())
                    {
                    }
                    else
                    {
                        // The shared audio-device object is released only on the non-getVistaOS
                        // branch. The getVistaOS branch leaves it alive.
                        SelAudioDeviceInfo.Instance().Dispose();
                    }

                    // Raises the stop flag before Join. The listener sees it after at most one
                    // more 100 ms pass, and Join blocks the calling thread until then.
                    spkStopThread = true;
                    if (spkThread != null)
                    {
                        // Joining before base.Dispose means the listener has stopped queueing
                        // updates of the level bar, slider and checkbox before those controls are
                        // released.
                        spkThread.Join();
                        spkThread = null;
                    }

                    // The component container, which holds the tooltip, is disposed only on an
                    // explicit Dispose(true). Stopping the thread above happens in both cases.
                    if (disposing)
                    {
                        if (components != null)
                        {
                            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::Dispose(), disposing components...");
                            components.Dispose();
                        }
                    }
                    base.Dispose(disposing);
                }
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::Dispose(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

		private int convert2SpkAdjustBarVolume(float scalarVol)
		{
			float vol;

			vol = 255f * scalarVol;

			return (int)vol;
		}

		private void stopSpkThread(object sender, System.EventArgs e)
		{
			spkStopThread = true;
			LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::setting spkStopThread to true...");
		}
#endregion Spk Thread

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.spkProgressBar = new ColorProgressBar.ColorProgressBar();
			this.spkVolAdjustBar = new System.Windows.Forms.TrackBar();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.muteChkBox = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.spkVolAdjustBar)).BeginInit();
			this.SuspendLayout();
			// 
			// bannerUC
			// 
			this.bannerUC.Name = "bannerUC";
			this.bannerUC.Title = "Speaker Setup";
			this.bannerUC.Subtitle = "Adjust the volume so that you hear the sound at a comfortable level.";
			// 
			// spkProgressBar
			// 
			this.spkProgressBar.BarColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.spkProgressBar.BorderColor = System.Drawing.Color.Gray;
			this.spkProgressBar.FillStyle = ColorProgressBar.ColorProgressBar.FillStyles.Solid;
			this.helpProvider.SetHelpKeyword(this.spkProgressBar, "1401");
			this.helpProvider.SetHelpNavigator(this.spkProgressBar, System.Windows.Forms.HelpNavigator.Topic);
			this.spkProgressBar.Location = new System.Drawing.Point(80, 88);
			this.spkProgressBar.Maximum = 100;
			this.spkProgressBar.Minimum = 0;
			this.spkProgressBar.Name = "spkProgressBar";
			this.helpProvider.SetShowHelp(this.spkProgressBar, false);
			this.spkProgressBar.Size = new System.Drawing.Size(272, 16);
			this.spkProgressBar.Step = 10;
			this.spkProgressBar.TabIndex = 0;
			this.spkProgressBar.Value = 0;
			this.spkProgressBar.Click += new System.EventHandler(this.spkProgressBar_Click);
			this.spkProgressBar.HelpRequested += new HelpEventHandler(this.control_HelpRequested);
			// 
			// spkVolAdjustBar
			// 
			this.helpProvider.SetHelpKeyword(this.spkVolAdjustBar, "1402");
			this.helpProvider.SetHelpNavigator(this.spkVolAdjustBar, System.Windows.Forms.HelpNavigator.Topic);
			this.spkVolAdjustBar.Location = new System.Drawing.Point(80, 112);
			this.spkVolAdjustBar.Name = "spkVolAdjustBar";
			this.helpProvider.SetShowHelp(this.spkVolAdjustBar, false);
			this.spkVolAdjustBar.Size = new System.Drawing.Size(272, 56);
			this.spkVolAdjustBar.SmallChange = 2;
			this.spkVolAdjustBar.TabIndex = 0;
			this.spkVolAdjustBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.spkVolAdjustBar.HelpRequested += new HelpEventHandler(this.control_HelpRequested);
			this.spkVolAdjustBar.Scroll += new System.EventHandler(this.spkVolAdjustBar_Scroll);
			// 
			// label3
			// 
			this.label3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.label3.Location = new System.Drawing.Point(8, 264);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(384, 16);
			this.label3.TabIndex = 0;
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 280);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(384, 16);
			this.label4.TabIndex = 0;
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 296);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(384, 16);
			this.label5.TabIndex = 0;
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(56, 112);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 40);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Location = new System.Drawing.Point(344, 112);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 32);
			this.pictureBox2.TabIndex = 0;
			this.pictureBox2.TabStop = false;
			// 
			// muteChkBox
			// 
			this.helpProvider.SetHelpKeyword(this.muteChkBox, "1403");
			this.helpProvider.SetHelpNavigator(this.muteChkBox, System.Windows.Forms.HelpNavigator.Topic);
			this.muteChkBox.Location = new System.Drawing.Point(24, 168);
			this.muteChkBox.Name = "muteChkBox";
			this.helpProvider.SetShowHelp(this.muteChkBox, false);
			this.muteChkBox.Size = new System.Drawing.Size(368, 24);
			this.muteChkBox.TabIndex = 1;
			this.muteChkBox.Text = "Your speakers are muted. Clear this box to unmute them.";
			this.muteChkBox.HelpRequested += new HelpEventHandler(this.control_HelpRequested);
			this.muteChkBox.CheckedChanged += new System.EventHandler(this.muteChkBox_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 312);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(384, 16);
			this.label6.TabIndex = 0;
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// SpeakerSetupPage
			// 
			this.Controls.Add(this.label6);
			this.Controls.Add(this.muteChkBox);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.spkVolAdjustBar);
			this.Controls.Add(this.spkProgressBar);
			this.Name = "SpeakerSetupPage";
			this.Size = new System.Drawing.Size(400, 336);
			this.WizardFinish += new System.ComponentModel.CancelEventHandler(this.SpeakerSetupPage_WizardFinish);
			this.WizardNext += new CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardPageEventHandler(this.SpeakerSetupPage_WizardNext);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.SpeakerSetupPage_SetActive);
            this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.SpeakerSetupPage_WizardFinish);
			this.WizardBack += new CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardPageEventHandler(this.SpeakerSetupPage_WizardBack);
			this.Controls.SetChildIndex(this.spkProgressBar, 0);
			this.Controls.SetChildIndex(this.spkVolAdjustBar, 0);
			this.Controls.SetChildIndex(this.bannerUC, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.pictureBox2, 0);
			this.Controls.SetChildIndex(this.muteChkBox, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			((System.ComponentModel.ISupportInitialize)(this.spkVolAdjustBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// first call initializeComponents() then initialize...
		private void InitSpkProgressBar()
        {
            // Restores the 0–100 range and clears the bar. The listener writes values scaled from
            // the native output level into this range.
            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::InitSpkProgressBar()");

            this.spkProgressBar.BackColor = Color.LightGray;
			this.spkProgressBar.BarColor = Color.FromArgb(255,255,128);
			this.spkProgressBar.BorderColor = Color.Gray;
			this.spkProgressBar.FillStyle = ColorProgressBar.ColorProgressBar.FillStyles.Solid;
			this.spkProgressBar.Maximum = 100;
			this.spkProgressBar.Minimum = 0;
			this.spkProgressBar.Step = 10;
			spkProgressBar.Value = 0;
		}

		// first call initializeComponents() then initialize...
		private void InitSpkSliderState()
		{
            string errMsg;

            int vol;

            try
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::InitSpkSliderState()");
                // Widens the slider from the designer range to 0..255 before the clamp below, so
                // device volumes up to 255 fit. It also sets the range that the thresholds in
                // spkVolAdjustBar_Scroll and the clamps in StartSpk and SpkSpeechLevelProgress
                // rely on.
                spkVolAdjustBar.Minimum=0;
                spkVolAdjustBar.Maximum=(255);
                spkVolAdjustBar.TickStyle= TickStyle.None;
                spkVolAdjustBar.LargeChange=3;
                spkVolAdjustBar.SmallChange=2;
                spkVolAdjustBar.Orientation= Orientation.Horizontal;
                if (appPref != null && appPref.getVistaOS())
                {
                    vol = GetSpeakerVolume();
                }
                else
                {
                    vol = GetSpeakerVolume();
                }

                if (vol < spkVolAdjustBar.Minimum)
                    spkVolAdjustBar.Value = spkVolAdjustBar.Minimum;
                else if (vol > spkVolAdjustBar.Maximum)
                    spkVolAdjustBar.Value = spkVolAdjustBar.Maximum;
                else
                    spkVolAdjustBar.Value = vol;
            }
            catch (System.Exception exc)
            {
                errMsg = string.Format("SpeakerSetupPage()::InitSpkSliderState(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

		/// <summary>
		/// Keeps the checkbox in step with the device. Any other reading leaves the box as it was:
		/// only a reading of 1 checks and enables it, and only 0 clears and disables it. While
		/// disabled, the user cannot check it again and can only clear it.
		/// </summary>
		private void SetSpkMuteChkbox()
        {
            try
            {
                if (appPref != null && appPref.getVistaOS())
                {
                    if (SelAudioDeviceInfo.Instance().GetSpkMuteVista(appPref.audioOutSelID) == 1)
                    {
                        // Changing Checked from code raises muteChkBox_CheckedChanged, so checking
                        // the box here also runs that handler.
                        muteChkBox.Checked = true;
                        muteChkBox.Enabled = true;
                    }
                    else if (SelAudioDeviceInfo.Instance().GetSpkMuteVista(appPref.audioOutSelID) == 0)
                    {
                        muteChkBox.Checked = false;
                        muteChkBox.Enabled = false;
                    }
                }
                else
                {
                    // On the non-getVistaOS branch, either the speaker mute or the wave-out mute
                    // being 1 counts as muted. Both must read 0 for the box to clear.
                    if ((SelAudioDeviceInfo.Instance().getSpkMute() == 1) || (SelAudioDeviceInfo.Instance().getWOMute() == 1))
                    {
                        muteChkBox.Checked = true;
                        muteChkBox.Enabled = true;
                    }
                    else if ((SelAudioDeviceInfo.Instance().getSpkMute() == 0) && (SelAudioDeviceInfo.Instance().getWOMute() == 0))
                    {
                        muteChkBox.Checked = false;
                        muteChkBox.Enabled = false;
                    }
                }
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::SetSpkMutechkbox(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

		/// <summary>
		/// The loop body runs about ten times a second until spkStopThread is set. Each pass
		/// updates the level bar, the slider and the checkbox.
		/// </summary>
		private void SpkListenerThread()
		{
            try
            {
                while (spkStopThread != true)
                {
                    // OnSpeakerCheck runs on this thread and only when StartSpk has raised the
                    // flag, so each activation starts the test sound once rather than on every
                    // pass.
                    if (true == startSpkCheck)
                    {
                        Console.WriteLine("start spk now...");
                        LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage: in SpkListenerThread, turning on speaker...");
                        OnSpeakerCheck();
                        startSpkCheck = false;
                    }
                    // The controls belong to the window thread, so the updates are queued to it.
                    BeginInvoke(new MethodInvoker(SpkSpeechLevelProgress));
                    BeginInvoke(new MethodInvoker(SetSpkMuteChkbox));
                    System.Threading.Thread.Sleep(100);
                }

                // Covers closing the page without Back, Next or Finish. If the sound is still
                // marked active when the loop ends, it is turned off here.
                if (bActive)
                {
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage: SpkListenerThread has been stopped, turning off speaker...");
                    OnSpeakerOff();
                    startSpkCheck = false;
                    bActive = false;
                }
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::SpkListenerThread(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

		private void SpkSpeechLevelProgress()
		{
			int outputLevel;
            int vol;

            try
            {
                // Negative readings are treated as silence. The level is multiplied by 15 to fill
                // the 0–100 bar, so a level of 5 shows as 75.
                outputLevel = GetOutputLevel();
                if (outputLevel < 0) outputLevel = 0;
                spkProgressBar.SetPos(outputLevel*15);

                if (appPref != null && appPref.getVistaOS())
                {
                    vol = GetSpeakerVolume();
                }
                else
                {
                    vol = GetSpeakerVolume();
                }

                // Follows volume changes made outside the page, such as in the system mixer, by
                // writing the device volume back into the slider on every pass. Values at or past
                // either end are pinned to that end.
                if (vol <= spkVolAdjustBar.Minimum)
                    spkVolAdjustBar.Value = spkVolAdjustBar.Minimum;
                else if (vol >= spkVolAdjustBar.Maximum)
                    spkVolAdjustBar.Value = spkVolAdjustBar.Maximum;
                else
                    spkVolAdjustBar.Value = vol;
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::SpkSpeechLevelProgress(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}
#region Global Event Handlers
		private void SpeakerSetupPage_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
		{
            try
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::SpeakerSetupPage_SetActive()");

                // This block runs on the first activation only, because init is set at its end.
                if (init == false)
                {
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), setting tooltips...");
                    SetToolTips();

                    int mute;
                    string noticeText;

                    if (appPref != null && appPref.getVistaOS())
                    {
                        mute = SelAudioDeviceInfo.Instance().GetSpkMuteVista(appPref.audioOutSelID);
                        noticeText = string.Format("SpeakerSetupPage()::spkMute: {0}.", mute);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, noticeText);

                        // Any nonzero mute state is cleared so the test sound can be heard. Only
                        // the selected output device, audioOutSelID, is touched on this branch.
                        if (mute != 0)
                        {
                            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), un-muting speakers...");
                            SelAudioDeviceInfo.Instance().SetSpkMuteVista(appPref.audioOutSelID, 0);
                            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), done un-muting speakers.");
                        }
                    }
                    else
                    {
                        mute = SelAudioDeviceInfo.Instance().getSpkMute();
                        int woMute = SelAudioDeviceInfo.Instance().getWOMute();
                        noticeText = string.Format("SpeakerSetupPage()::spkMute: {0}, woMute: {1}.", mute, woMute);
                        LogMsg(LogErrEnum.ErrorLogType.DBG, noticeText);

                        // On the non-getVistaOS branch, both the speaker mute and the wave-out
                        // mute are cleared if either one is set.
                        if ((mute != 0) || (woMute != 0))
                        {
                            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), un-muting speakers and wave-out...");
                            SelAudioDeviceInfo.Instance().setSpkMute(0);
                            SelAudioDeviceInfo.Instance().setWOMute(0);
                            LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), done un-muting speakers and wave-out.");
                        }
                    }

                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), initializing progress bar level...");
                    // The order matters. The bar and slider are set up and the checkbox is read
                    // before the thread starts, so the thread's first pass finds the 0..255 slider
                    // range in place.
                    InitSpkProgressBar();
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), initializing volume adjusting bar level...");
                    InitSpkSliderState();
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), initializing 'Mute' checkbox...");
                    SetSpkMuteChkbox();

                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), spawning the listener thread...");
                    // Cleared before the thread starts, so the loop does not exit at once.
                    spkStopThread = false;
                    spkThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.SpkListenerThread));
                    spkThread.Name = "GUI.SpkThread";
                    spkThread.Start();

                    init = true;
                }

                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);

                // Runs on every activation, including returns through Back. Playout is started and
                // a new test sound is requested each time the page is shown.
                StartSendPlayout();
                StartSpk();
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::SpeakerSetupPage_SetActive(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

		private void SpeakerSetupPage_WizardBack(object sender, WizardPageEventArgs e)
		{
            try
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage: 'Back' button clicked");

                // The sound is turned off only if it was marked active. Playout is stopped on
                // every Back, whether or not it was.
                if (bActive)
                {
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::backBtn(): turning off speaker...");
                    OnSpeakerOff();
                    startSpkCheck = false;
                    bActive = false;
                }

                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::backBtn(): calling StopSendPlayout()...");
                StopSendPlayout();
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::SpeakerSetupPage_WizardBack(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

		private void SpeakerSetupPage_WizardNext(object sender, WizardPageEventArgs e)
		{
            try
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage: 'Next' button clicked");

                // Same shutdown as Back: the sound is turned off only if it is active, then
                // playout is stopped.
                if (bActive)
                {
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::nextBtn(): turning off speaker...");
                    OnSpeakerOff();
                    startSpkCheck = false;
                    bActive = false;
                }

                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::nextBtn(): calling StopSendPlayout()...");
                StopSendPlayout();

                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage: leaving 'Next' button clicked...");
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::SpeakerSetupPage_WizardNext(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

		/// <summary>
		/// Also bound to QueryCancel, so Cancel and Finish both stop the sound and playout and then
		/// dispose the page through the bClosing guard.
		/// </summary>
		private void SpeakerSetupPage_WizardFinish(object sender, System.ComponentModel.CancelEventArgs e)
		{
            try
            {
                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage: 'Cancel' button clicked");

                // The sound is turned off here only if the one-time setup has run. Before the
                // first activation there is no listener thread and no sound.
                if (bActive && init)
                {
                    LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::cancelBtn(): turning off speaker...");
                    OnSpeakerOff();
                    startSpkCheck = false;
                    StopSendPlayout();
                    bActive = false;
                }

                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::cancelBtn(): calling StopSendPlayout()...");
                StopSendPlayout();

                LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage::cancelBtn(): calling Dispose()...");
                Dispose(true);
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::SpeakerSetupPage_WizardFinish(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}
#endregion Global Event Handlers

#region Slider Events

		/// <summary>
		/// Runs through BeginInvoke when a label must be hidden from another thread. It hides
		/// whichever control is passed in as sender.
		/// </summary>
		private void disableLabel(object sender, System.EventArgs e)
		{
			Control label = sender as Control;
			if (label != null)
			{
				label.Visible = false;
			}
		}

		private void displayMsg2SpkAdjustVol(object sender, System.EventArgs e)
		{
		}

		private void spkVolAdjustBar_Scroll(object sender, System.EventArgs e)
		{
            try
            {
                // Each label is hidden first, on its own thread. The range checks below decide
                // which labels become visible again.
                if (label3.InvokeRequired)
                {
                    label3.BeginInvoke(new System.EventHandler(disableLabel));
                }
                else
                {
                    label3.Visible = false;
                }

                if (label4.InvokeRequired)
                {
                    label4.BeginInvoke(new System.EventHandler(disableLabel));
                }
                else
                {
                    label4.Visible = false;
                }

                if (label5.InvokeRequired)
                {
                    label5.BeginInvoke(new System.EventHandler(disableLabel));
                }
                else
                {
                    label5.Visible = false;
                }
                if (label6.InvokeRequired)
                {
                    label6.BeginInvoke(new System.EventHandler(disableLabel));
                }
                else
                {
                    label6.Visible = false;
                }

                if (spkVolAdjustBar.InvokeRequired)
                {
                    spkVolAdjustBar.BeginInvoke(new System.EventHandler(displayMsg2SpkAdjustVol));
                }
                else
                {
                    System.Drawing.Font font;
                    FontStyle Style;

                    // Slider range 0..255. At 10 or below, a low-volume warning is shown in
                    // regular font on label3 and label4, while label5 is made visible with empty
                    // text. Above 150, a bold troubleshooting list fills all four labels. From 62
                    // to 150, all four are hidden. From 11 to 61, no branch runs, so the labels
                    // stay hidden from above.
                    if (spkVolAdjustBar.Value <= 10)
                    {
                        font = label3.Font;
                        Style = FontStyle.Regular;

                        label3.Font = new System.Drawing.Font(font.FontFamily, font.Size, Style);
                        label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                        label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                        label3.Text = "Warning: Your volume slider is too far to the left. ";
                        label4.Font = new System.Drawing.Font(font.FontFamily, font.Size, Style);
                        label5.Font = new System.Drawing.Font(font.FontFamily, font.Size, Style);
                        label4.Text = "Move it to the right to increase the volume.";
                        label5.Text = "";
                        label3.Visible = true;
                        label4.Visible = true;
                        label5.Visible = true;
                    }
                    else if (spkVolAdjustBar.Value > 150)
                    {
                        font = label3.Font;
                        Style = FontStyle.Bold;

                        label3.Font = new System.Drawing.Font(font.FontFamily, font.Size, Style);
                        label3.Image = null;
                        label3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                        label4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                        label5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                        label6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                        label3.Text = "  If you cannot hear the sound or the sound is too soft: ";
                        label4.Text = "   -Are your speakers plugged into your computer correctly?";
                        label5.Text = "   -Are your speakers attached to a power source?";
                        label6.Text = "   -Are your speakers turned on and the volume turned up?";
                        label3.Visible = true;
                        label4.Visible = true;
                        label5.Visible = true;
                        label6.Visible = true;
                    }
                    else if (spkVolAdjustBar.Value >= 62)
                    {
                        label3.Visible = false;
                        label4.Visible = false;
                        label5.Visible = false;
                        label6.Visible = false;
                    }
                }


                // The slider value is sent to the device unchanged on every scroll. For example,
                // moving to 200 writes 200 and shows the troubleshooting list.
                if (appPref != null && appPref.getVistaOS())
                {
                    SetSpeakerVolume(spkVolAdjustBar.Value);
                }
                else
                {
                    SetSpeakerVolume(spkVolAdjustBar.Value);
                }
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::spkVolAdjustBar_Scroll(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}
#endregion Slider Events

#region TrackBar Helpers

		private float convert2DevVolume(int value)
		{
			return (float)((int)(value*1000/255.00));
		}
#endregion TrackBar Helpers

		/// <summary>
		/// Runs once, from the one-time setup in SetActive.
		/// </summary>
		private void SetToolTips()
		{
            toolTip.SetToolTip(this.spkProgressBar, toolTips[0]);
            toolTip.SetToolTip(this.spkVolAdjustBar, toolTips[1]);
		}

		private void muteChkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			int mute;
			int woMute = 0;
			string noticeText;

            try
            {
                // Runs both on user clicks and when SetSpkMuteChkbox changes Checked. Clearing the
                // box unmutes. Checking it first clears any existing mutes and then sets only the
                // speaker mute.
                if (muteChkBox.Checked)
                {
                    if (appPref != null && appPref.getVistaOS())
                    {
                        mute = SelAudioDeviceInfo.Instance().GetSpkMuteVista(appPref.audioOutSelID);
                    }
                    else
                    {
                        mute = SelAudioDeviceInfo.Instance().getSpkMute();
                        woMute = SelAudioDeviceInfo.Instance().getWOMute();
                    }

                    noticeText = string.Format("SpeakerSetupPage()::spkMute: {0}, woMute: {1}.", mute, woMute);
                    LogMsg(LogErrEnum.ErrorLogType.DBG, noticeText);

                    // Traced on the non-getVistaOS branch: with spkMute 0 and woMute 1, checking
                    // the box sets both to 0 and then spkMute to 1. This leaves wave-out unmuted
                    // and the speaker muted. On the getVistaOS branch, woMute stays 0, so only the
                    // device mute decides.
                    if ((mute != 0) || (woMute != 0))
                    {
                        LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), un-muting speakers and wave-out...");
                        if (appPref != null && appPref.getVistaOS())
                        {
                            SelAudioDeviceInfo.Instance().SetSpkMuteVista(appPref.audioOutSelID, 0);
                        }
                        else
                        {
                            SelAudioDeviceInfo.Instance().setSpkMute(0);
                            SelAudioDeviceInfo.Instance().setWOMute(0);
                        }
                        LogMsg(LogErrEnum.ErrorLogType.DBG, "SpeakerSetupPage(), done un-muting speakers and wave-out.");
                    }

                    if (appPref != null && appPref.getVistaOS())
                    {
                        SelAudioDeviceInfo.Instance().SetSpkMuteVista(appPref.audioOutSelID, 1);
                    }
                    else
                    {
                        SelAudioDeviceInfo.Instance().setSpkMute(1);
                    }
                }
                else if (!muteChkBox.Checked)
                {
                    // Clearing the box always writes unmuted. The next listener pass then reads 0
                    // and disables the box.
                    if (appPref != null && appPref.getVistaOS())
                    {
                        SelAudioDeviceInfo.Instance().SetSpkMuteVista(appPref.audioOutSelID, 0);
                    }
                    else
                    {
                        SelAudioDeviceInfo.Instance().setSpkMute(0);
                        SelAudioDeviceInfo.Instance().setWOMute(0);
                    }
                }
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::muteChkBox_CheckedChanged(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
		}

        private void control_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // The keyword comes from the HelpProvider settings made in InitializeComponent.
                // Controls without a keyword return null or empty and open nothing.
                Control ctrl = (Control)sender;
                string helpKey = this.helpProvider.GetHelpKeyword(ctrl);
                if (helpKey != null && helpKey != "")
                {
                    try
                    {
                        // The keyword must be an unsigned number, for example "1402" opens context
                        // id 1402. Text that does not parse throws, and the inner catch drops it,
                        // so no topic opens.
                        uint helpKeyInt = uint.Parse(helpKey);
                        HH1Interop.HtmlHelp_HelpContext(0, this.helpProvider.HelpNamespace, helpKeyInt);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                // Marks the event handled even when no topic opened, so the request does not
                // travel on to parent controls.
                hlpevent.Handled = true;
            }
            catch (System.Exception exc)
            {
                string errMsg = string.Format("SpeakerSetupPage()::control_HelpRequested(): Exception: {0}", exc.Message);
                LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
            }
        }

        private void spkProgressBar_Click(object sender, System.EventArgs e)
        {
        }
   }
}
