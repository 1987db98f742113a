/*
 * Runs a wizard page that tests the microphone through native voice-engine calls, with a level
 * bar, a 0–255 volume slider kept in step with the device, a mute box and Record/Stop/Play
 * buttons. The first activation does one-time setup, and every activation starts the engine and
 * the mic through StartMic. A listener thread refreshes the bar, slider and mute box, then sleeps
 * 100 ms. A 100 ms timer shows troubleshooting hints or a success message from the input level.
 * Back, Next and Cancel stop the mic and any recording or playback, and Cancel also joins the
 * thread and closes the engine.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

using CallaTor.SoftPhone.GUI.ConfigurationWizard;
using ColorProgressBar;
using CydeLia;


namespace CallaTor.SoftPhone.GUI
{
	/// <summary>
	/// Summary description for MicrophoneSetupPage.
	/// </summary>
	public class MicrophoneSetupPage : InternalWizardPage
	{
		/// <summary>
		/// Writes a message at the given level to the native log; the handlers below log exceptions
		/// through it instead of rethrowing them.
		/// </summary>
		[DllImport("infologwrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static void LogMsg(LogErrEnum.ErrorLogType level, String msg);
		
		/// <summary>
		/// Native voice-engine entry points used by this page, each bound by name to a cdecl
		/// export.
		/// </summary>
		[DllImport( "GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl )]
		public extern static int CloseVE();

		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)] 
		public extern static int IsAudioAvail(int playout, int record);
		
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int GetInputLevel();
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int StartMicInputLevelCheck();
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int StopMicInputLevelCheck();
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int StartRecordingMic();
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int StopRecordingMic();
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int PlayPCMAsMic();
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int StopPlayingFileAsMic();
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static bool IsPlayingFileAsMic();
		
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int GetMicVolume();
		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		public extern static int SetMicVolume(int level);

		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		 public extern static int StartSendPlayoutListen();

		[DllImport("GIPSLibWrapper.dll", CallingConvention=CallingConvention.Cdecl)]
		 public extern static int StopSendPlayoutListen();

		/// <summary>
		/// Record/playback states. ConfigAudioBtns sets the buttons for the current state, and
		/// HandleStateAction then moves it on: startRecording becomes recording, startPlaying
		/// becomes playing, and stopRecording and stopPlaying end at idle.
		/// </summary>
		private enum states { idle=0, startRecording, stopRecording, 
			startPlaying, stopPlaying, recording, playing };

		private System.Windows.Forms.Label label1;
		private ColorProgressBar.ColorProgressBar micProgressBar;
		private System.Windows.Forms.Button recordBtn;
		private System.Windows.Forms.Button stopBtn;
		private System.Windows.Forms.Button playBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TrackBar micVolAdjustBar;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Background thread running MicListenerThread; it is created once in the first SetActive
		/// and joined in Dispose after micStopThread is set.
		/// </summary>
		private System.Threading.Thread micListener;
		/// <summary>
		/// Loop flag for the listener thread; only Dispose sets it true, and it then waits for the
		/// thread to leave its loop.
		/// </summary>
		private bool micStopThread = false;
		/// <summary>
		/// Shared by the button handlers on the UI thread and by the listener thread, which moves
		/// playing to stopPlaying when playback ends.
		/// </summary>
		private states curState = states.idle;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Raises OnTimedEvent every 100 ms on a thread-pool thread. It is created in the first
		/// SetActive, enabled by StartMic and disabled when the page is left, so it is null until
		/// the page has been activated once.
		/// </summary>
		private System.Timers.Timer aTimer;

		/// <summary>
		/// Range given to the level bar in InitMicProgressBar; MAX_SPEECH_LEVEL also serves as the
		/// listener thread's 100 ms sleep.
		/// </summary>
		private const int MIN_SPEECH_LEVEL = 0;
		private const int MAX_SPEECH_LEVEL = 100;
		/// <summary>
		/// Interface names meaning the input device is chosen separately; when systemAudioInterface
		/// equals the one for the current OS, the device check tracks audioInInterface instead.
		/// </summary>
		private const string CUSTOM_IF_TEXT_XP = "Custom";
		private const string CUSTOM_IF_TEXT_VISTA = "Vista Audio Devices";
		private System.Windows.Forms.CheckBox micMuteChkBox;
		private CydeLia.AppPref appPref;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Kept as a field so DisplayCompleteMsg and setLabelText can reload label7's image,
		/// which the constructor clears.
		/// </summary>
		private System.Resources.ResourceManager resources;
		/// <summary>
		/// Set by the first Dispose so that any later call, such as DoClose after Cancel, does
		/// nothing.
		/// </summary>
		private bool bClosing = false;
		/// <summary>
		/// True while mic level checking is on. StartMic sets it, and whichever of Back, Next,
		/// Cancel or the exiting listener thread turns checking off first clears it.
		/// </summary>
		private bool bActive = false;
		/// <summary>
		/// Asks the listener thread to call StartMicInputLevelCheck on its next pass; StartMic sets
		/// it and the thread clears it.
		/// </summary>
		private bool bStartMic = false;
		/// <summary>
		/// True once the input level has exceeded 5; it stops OnTimedEvent from showing the hints
		/// and is reset whenever the tracked input device changes.
		/// </summary>
		private bool bMicConfig = false;
		/// <summary>
		/// True after the one-time setup in SetActive; it also keeps Cancel from touching the timer
		/// and bar before that setup has run.
		/// </summary>
		private bool init;
		// This is the text to display in each of the above list boxes when its
		// corresponding radio button is clicked
		internal string[] toolTips = new String[] {"Record your speech", "Stop recording", 
			"Play your recorded speech", "Watch and see if the bar moving, indicating that your microphone is working.",
			"Click and drag this slider to adjust the microphone volume",
			"Stop playing"};
		/// <summary>
		/// Input device last recorded by the device check in StartMic and SetActive. It starts
		/// empty, so the first check with a non-empty interface records a device and clears
		/// bMicConfig.
		/// </summary>
		private string curAudioDev = string.Empty;
		private System.Windows.Forms.HelpProvider helpProvider;

		
		/// <summary>
		/// Wires context help for each child control, points the help provider at a help file
		/// beside the executable and hides label7's image until success. Device setup, threads and
		/// the timer wait for the first SetActive.
		/// </summary>
		public MicrophoneSetupPage(CydeLia.AppPref _appPref)
		{
			Console.WriteLine( "MicrophoneSetupPage()" );
			LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage constructor");	

			LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage(), initializing components...");	
			InitializeComponent();

			// An F1 request on each child goes to control_HelpRequested, which opens the topic
			// named by that control's help keyword. Those that InitializeComponent already wired
			// lose that copy first, so one F1 opens the help once.
			foreach( Control c in Controls ) {
				c.HelpRequested -= new HelpEventHandler( this.control_HelpRequested );
				c.HelpRequested += new HelpEventHandler( this.control_HelpRequested );
            }

			string helpFile = string.Empty;
			helpFile = System.Windows.Forms.Application.ExecutablePath;
			// Takes the executable's directory and appends the help file name.
			helpFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(helpFile),
				@"CallaTor_Model_8602_Softphone.chm");
			helpProvider.HelpNamespace = helpFile;

			// Only DisplayCompleteMsg restores the success image.
			label7.Image = null;
			appPref = _appPref;
			init = false;
		}
		
		public void ClearProgBar()
		{
			micProgressBar.Clear();
			micProgressBar.Value = 0;
		}

		/// <summary>
		/// Runs the full Dispose path: it stops the timer, joins the listener thread and closes the
		/// voice engine.
		/// </summary>
		public void DoClose()
		{
			Console.WriteLine( "MicrophoneSetupPage(): DoClose()" );
			LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::DoClose()");

			Dispose( true );
		}

		/// <summary>
		/// Turns the mic on for this activation. It marks it active, asks the listener thread to
		/// start level checking, enables the hint timer, syncs the slider to the device volume and
		/// re-runs the device check. It needs aTimer, so it must follow the first SetActive setup.
		/// </summary>
		public void StartMic()
		{
			LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::StartMic()");	
			bActive   = true;
			bStartMic = true;
			aTimer.Enabled = true;
			try
			{
				int vol;
				if(appPref != null && appPref.getVistaOS())
				{
					// The volume comes from GetMicVolume on either OS.
					vol = GetMicVolume();
				}
				else
					vol = GetMicVolume();

				// Clamps into the 0–255 slider range set by InitMicSliderState; for example, 300
				// shows as 255 and -1 shows as 0.
				if (vol < micVolAdjustBar.Minimum)	micVolAdjustBar.Value = micVolAdjustBar.Minimum;
				else if (vol > micVolAdjustBar.Maximum)	micVolAdjustBar.Value = micVolAdjustBar.Maximum;
				else micVolAdjustBar.Value = vol;

				if ((appPref != null)) 
				{
					// A null or empty interface name leaves curAudioDev and bMicConfig unchanged.
					if( (appPref.systemAudioInterface != null) && !appPref.systemAudioInterface.Equals(string.Empty) )
					{
						if(appPref.getVistaOS())
						{
							// A named system interface is tracked directly; the custom text means
							// audioInInterface is tracked. A change clears bMicConfig so the hints
							// can show again for the new device. For example, with curAudioDev
							// "A", the custom interface and audioInInterface "B", curAudioDev
							// becomes "B".
							if(!appPref.systemAudioInterface.Equals( CUSTOM_IF_TEXT_VISTA ) &&
								 !curAudioDev.Equals(appPref.systemAudioInterface))
							{
								bMicConfig = false;
								curAudioDev = appPref.systemAudioInterface;
							}
							else if(appPref.systemAudioInterface != null &&
								appPref.systemAudioInterface.Equals( CUSTOM_IF_TEXT_VISTA ) &&
								!curAudioDev.Equals(appPref.audioInInterface) )
							{ 
								bMicConfig = false;
								curAudioDev = appPref.audioInInterface;
							}
						}
						else
						{
							// Same rule as above, using the custom text for the other OS path.
							if(!appPref.systemAudioInterface.Equals( CUSTOM_IF_TEXT_XP ) &&
								!curAudioDev.Equals(appPref.systemAudioInterface))
							{
								bMicConfig = false;
								curAudioDev = appPref.systemAudioInterface;
							}
							else if(appPref.systemAudioInterface != null &&
								appPref.systemAudioInterface.Equals( CUSTOM_IF_TEXT_XP ) &&
								!curAudioDev.Equals(appPref.audioInInterface) )
							{ 
								bMicConfig = false;
								curAudioDev = appPref.audioInInterface;
							}
						}
					}
				}
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::StartMic(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Shutdown order: stop the timer so no more ticks touch the labels, then stop and join
			// the listener thread, which turns off level checking if it is still active. Then
			// close the voice engine, and finally dispose the components and the base page.
			// Exceptions are logged, not thrown.
			try
			{
				Console.WriteLine( "MicrophoneSetupForm(): Dispose()" );
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::Dispose()");

				if( ! bClosing )
				{
					bClosing = true;  // guard against reentrance

					if(aTimer != null) {
						aTimer.Enabled = false;
						aTimer.Dispose();
					}

					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::Dispose(), terminating the listener thread...");	
					// The listener tests this flag once per pass, so Join returns after the
					// current pass, its sleep and its exit cleanup finish.
					micStopThread = true;
					if(micListener != null) { 
						micListener.Join();
						micListener = null;
					}

					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage(), closing Voice Engine...");	
					CloseVE();

					if( disposing )
					{
						if (components != null) {
							LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::Dispose(), disposing components...");	
							components.Dispose();
						}
					}

					base.Dispose( disposing );
				}
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::Dispose(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			resources = new System.Resources.ResourceManager(typeof(MicrophoneSetupPage));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.micProgressBar = new ColorProgressBar.ColorProgressBar();
			this.recordBtn = new System.Windows.Forms.Button();
			this.stopBtn = new System.Windows.Forms.Button();
			this.playBtn = new System.Windows.Forms.Button();
			this.micVolAdjustBar = new System.Windows.Forms.TrackBar();
			this.micMuteChkBox = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.micVolAdjustBar)).BeginInit();
			this.SuspendLayout();
			// 
			// bannerUC
			// 
			this.bannerUC.Name = "bannerUC";
			this.bannerUC.Size = new System.Drawing.Size(488, 80);
			this.bannerUC.Subtitle = "Read the sentence below into your microphone. If desired, click \'Record\' to reco" +
				"rd your voice, then click \'Stop\' and \'Play\' to hear your recorded speech.";
			this.bannerUC.Title = "Microphone Setup";
			// 
			// micProgressBar
			// 
			this.micProgressBar.BarColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.micProgressBar.BorderColor = System.Drawing.Color.Gray;
			this.micProgressBar.FillStyle = ColorProgressBar.ColorProgressBar.FillStyles.Solid;
			this.micProgressBar.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			this.helpProvider.SetHelpKeyword(this.micProgressBar, "1404");
			this.helpProvider.SetHelpNavigator(this.micProgressBar, System.Windows.Forms.HelpNavigator.Topic);
			this.micProgressBar.Location = new System.Drawing.Point(64, 112);
			this.micProgressBar.Maximum = 100;
			this.micProgressBar.Minimum = 0;
			this.micProgressBar.Name = "micProgressBar";
			this.helpProvider.SetShowHelp(this.micProgressBar, false);
			this.micProgressBar.Size = new System.Drawing.Size(280, 16);
			this.micProgressBar.Step = 10;
			this.micProgressBar.TabIndex = 2;
			this.micProgressBar.Value = 0;
			// 
			// recordBtn
			// 
			this.recordBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			this.helpProvider.SetHelpKeyword(this.recordBtn, "1405");
			this.helpProvider.SetHelpNavigator(this.recordBtn, System.Windows.Forms.HelpNavigator.Topic);
			this.recordBtn.Location = new System.Drawing.Point(104, 136);
			this.recordBtn.Name = "recordBtn";
			this.helpProvider.SetShowHelp(this.recordBtn, false);
			this.recordBtn.Size = new System.Drawing.Size(60, 24);
			this.recordBtn.TabIndex = 3;
			this.recordBtn.Text = "&Record";
			this.recordBtn.Click += new System.EventHandler(this.recordBtn_Click);
			// 
			// stopBtn
			// 
			this.stopBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			this.helpProvider.SetHelpKeyword(this.stopBtn, "1406");
			this.helpProvider.SetHelpNavigator(this.stopBtn, System.Windows.Forms.HelpNavigator.Topic);
			this.stopBtn.Location = new System.Drawing.Point(172, 136);
			this.stopBtn.Name = "stopBtn";
			this.helpProvider.SetShowHelp(this.stopBtn, false);
			this.stopBtn.Size = new System.Drawing.Size(60, 24);
			this.stopBtn.TabIndex = 4;
			this.stopBtn.Text = "&Stop";
			this.stopBtn.Click += new System.EventHandler(this.stopBtn_Click);
			this.stopBtn.MouseHover += new System.EventHandler(this.stopBtn_MouseHover);
			// 
			// playBtn
			// 
			this.playBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			this.helpProvider.SetHelpKeyword(this.playBtn, "1407");
			this.helpProvider.SetHelpNavigator(this.playBtn, System.Windows.Forms.HelpNavigator.Topic);
			this.playBtn.Location = new System.Drawing.Point(240, 136);
			this.playBtn.Name = "playBtn";
			this.helpProvider.SetShowHelp(this.playBtn, false);
			this.playBtn.Size = new System.Drawing.Size(60, 24);
			this.playBtn.TabIndex = 5;
			this.playBtn.Text = "&Play";
			this.playBtn.Click += new System.EventHandler(this.playBtn_Click);
			// 
			// micVolAdjustBar
			// 
			this.micVolAdjustBar.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			this.helpProvider.SetHelpKeyword(this.micVolAdjustBar, "1408");
			this.helpProvider.SetHelpNavigator(this.micVolAdjustBar, System.Windows.Forms.HelpNavigator.Topic);
			this.micVolAdjustBar.Location = new System.Drawing.Point(64, 192);
			this.micVolAdjustBar.Name = "micVolAdjustBar";
			this.helpProvider.SetShowHelp(this.micVolAdjustBar, false);
			this.micVolAdjustBar.Size = new System.Drawing.Size(280, 56);
			this.micVolAdjustBar.TabIndex = 0;
			this.micVolAdjustBar.Scroll += new System.EventHandler(this.micVolAdjustBar_Scroll);
			// 
			// micMuteChkBox
			// 
			this.micMuteChkBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.control_HelpRequested);
			this.helpProvider.SetHelpKeyword(this.micMuteChkBox, "1409");
			this.helpProvider.SetHelpNavigator(this.micMuteChkBox, System.Windows.Forms.HelpNavigator.Topic);
			this.micMuteChkBox.Location = new System.Drawing.Point(48, 240);
			this.micMuteChkBox.Name = "micMuteChkBox";
			this.helpProvider.SetShowHelp(this.micMuteChkBox, false);
			this.micMuteChkBox.Size = new System.Drawing.Size(360, 16);
			this.micMuteChkBox.TabIndex = 7;
			this.micMuteChkBox.Text = "Your microphone is muted. Clear this box to unmute it.";
			this.micMuteChkBox.CheckedChanged += new System.EventHandler(this.micMuteChkBox_CheckedChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label1.Location = new System.Drawing.Point(24, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(416, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "I can see the colored bar moving as I speak into my microphone.";
			this.label1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 176);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(400, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Adjust the microphone volume so that you hear your voice clearly.";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 272);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(472, 16);
			this.label3.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 288);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(472, 16);
			this.label4.TabIndex = 0;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 304);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(472, 16);
			this.label5.TabIndex = 0;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 320);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(472, 16);
			this.label6.TabIndex = 0;
			// 
			// label7
			// 
			this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
			this.label7.Location = new System.Drawing.Point(8, 320);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(472, 32);
			this.label7.TabIndex = 0;
			this.label7.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(40, 200);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 40);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Location = new System.Drawing.Point(336, 200);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(40, 40);
			this.pictureBox2.TabIndex = 0;
			this.pictureBox2.TabStop = false;
			// 
			// MicrophoneSetupPage
			// 
			this.Controls.Add(this.micMuteChkBox);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.micVolAdjustBar);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.playBtn);
			this.Controls.Add(this.stopBtn);
			this.Controls.Add(this.recordBtn);
			this.Controls.Add(this.micProgressBar);
			this.Controls.Add(this.label1);
			this.Name = "MicrophoneSetupPage";
			this.Size = new System.Drawing.Size(488, 360);
			this.WizardFinish += new System.ComponentModel.CancelEventHandler(this.MicrophoneSetupPage_WizardFinish);
			this.WizardNext += new CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardPageEventHandler(this.MicrophoneSetupPage_WizardNext);
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.MicrophoneSetupPage_SetActive);
			this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.MicrophoneSetupPage_WizardFinish);
			this.WizardBack += new CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardPageEventHandler(this.MicrophoneSetupPage_WizardBack);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.micProgressBar, 0);
			this.Controls.SetChildIndex(this.recordBtn, 0);
			this.Controls.SetChildIndex(this.bannerUC, 0);
			this.Controls.SetChildIndex(this.stopBtn, 0);
			this.Controls.SetChildIndex(this.playBtn, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.micVolAdjustBar, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.label7, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.pictureBox2, 0);
			this.Controls.SetChildIndex(this.micMuteChkBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.micVolAdjustBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs on a thread-pool thread every 100 ms. A level of 5 or below shows the hints only
		/// until the mic has once passed. A level above 5 shows the success message on every tick.
		/// For example, level 3 with bMicConfig false shows the hints; level 6 shows success and
		/// sets bMicConfig, after which level 3 changes nothing.
		/// </summary>
		private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				int inputLevel = GetInputLevel();
				if (inputLevel <= 5 && !(bMicConfig)) 
				{
					DisplayInstruction();
				}
				else if (inputLevel > 5) 
				{
					DisplayCompleteMsg();
				}
				
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::OnTimedEvent(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}	

		/// <summary>
		/// Scales a 0–1 volume to 0–255 with truncation: 0.5 gives 127.5, which becomes 127.
		/// </summary>
		private int convert2MICAdjustBarVolume(float scalarVol)
		{
			float f = 255f * scalarVol;
			return (Int32)f;
		}

		/// <summary>
		/// Rebuilds label1's font in bold with the same family and size.
		/// </summary>
		private void SetBoldFont()
		{
			
			{
				Font fnt = label1.Font;
				FontStyle fntstyle = FontStyle.Bold;
				label1.Font = new Font(fnt.FontFamily, fnt.Size, fntstyle);
			}
		}
		/// <summary>
		/// Resets the level bar to the 0–100 range at zero; SpeechLevelProgress later writes the
		/// level times 15 into it.
		/// </summary>
		private void InitMicProgressBar()
		{
			LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::InitMicProgressBar()");	
			
			micProgressBar.BackColor = System.Drawing.Color.LightGray;
			micProgressBar.BarColor = Color.FromArgb(255, 255, 128);
			micProgressBar.BorderColor = Color.Gray;
			micProgressBar.FillStyle = ColorProgressBar.ColorProgressBar.FillStyles.Solid;
			micProgressBar.Maximum = MAX_SPEECH_LEVEL;
			micProgressBar.Minimum = MIN_SPEECH_LEVEL;
			micProgressBar.Step = 10;
			micProgressBar.Value = 0;
		}

		/// <summary>
		/// Sets the slider range to 0–255 before reading the device volume, so this clamp and the
		/// later ones in StartMic, SpeechLevelProgress and setMicAdjustVol all use that range.
		/// </summary>
		private void InitMicSliderState() 
		{
			try 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::InitMicSliderState()");	
				micVolAdjustBar.Minimum = 0;
				micVolAdjustBar.Maximum = 255;
				micVolAdjustBar.TickStyle = System.Windows.Forms.TickStyle.None;
				micVolAdjustBar.LargeChange = 3;
				micVolAdjustBar.SmallChange = 2;
				micVolAdjustBar.Orientation = System.Windows.Forms.Orientation.Horizontal;

				int micVol;

				if(appPref != null && appPref.getVistaOS())
				{
					micVol = GetMicVolume();
				}
				else
					micVol = GetMicVolume();

				if (micVol < micVolAdjustBar.Minimum)		micVolAdjustBar.Value = micVolAdjustBar.Minimum;
				else if (micVol > micVolAdjustBar.Maximum) micVolAdjustBar.Value = micVolAdjustBar.Maximum;
				else micVolAdjustBar.Value = micVol;
			}
			catch(Exception ex)
			{
				string errMsg = string.Format("MicrophoneSetupPage()::InitMicSliderState(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		
		/// <summary>
		/// Background loop that runs until Dispose sets micStopThread. Each pass starts level
		/// checking if StartMic asked, refreshes the bar, slider and mute box, and ends playback
		/// handling when the engine stops playing. On exit it turns level checking off if the mic
		/// is still marked active.
		/// </summary>
		private void MicListenerThread() 
		{
			try 
			{
				while(!micStopThread) 
				{
					if (bStartMic) 
					{
						LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage: in MicListenerThread, turning on microphone...");	
						StartMicInputLevelCheck();
						bStartMic = false;					
					}

					SpeechLevelProgress();
					// The box and the buttons belong to the window thread, so their updates are
					// queued to it.
					BeginInvoke(new MethodInvoker(SetMicMuteChkbox));

					// Moving to stopPlaying makes ConfigAudioBtns re-enable Record and Play, and
					// HandleStateAction then stops playback and returns to idle.
					if(curState == states.playing && IsPlayingFileAsMic() == false) 
					{
						curState = states.stopPlaying;
						BeginInvoke(new MethodInvoker(ConfigAudioBtns));
					}
					// Sleeps 100 ms, the value of MAX_SPEECH_LEVEL.
					Thread.Sleep(MAX_SPEECH_LEVEL);
				}

				if(bActive) 
				{
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage: MicListenerThread has been stopped, turning off microphone...");	
					StopMicInputLevelCheck();
					bActive = false;
				}
			} 
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::MicListenerThread(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Called from the listener thread, where InvokeRequired is normally true, so both updates
		/// are queued to the UI thread through setMicProgressPos and setMicAdjustVol. The else
		/// branches do the same work inline on the UI thread.
		/// </summary>
		private void SpeechLevelProgress() 
		{		
			try 
			{
				if(this.micProgressBar.InvokeRequired)
					micProgressBar.BeginInvoke(new EventHandler(setMicProgressPos));
				else 
				{
					int inputLevel = GetInputLevel();
					if (inputLevel < 0) inputLevel = 0;
					// Negative levels are drawn as 0; level 4 sets position 60 on the 0–100 bar.
					micProgressBar.SetPos (inputLevel*15);
				}
				if(this.micVolAdjustBar.InvokeRequired)
					micVolAdjustBar.BeginInvoke(new EventHandler(setMicAdjustVol));
				else
				{
					
					int v;
				
					if(appPref != null && appPref.getVistaOS())
					{
						v = GetMicVolume();
					}
					else
						v = GetMicVolume();

					// Values at or below Minimum give Minimum, and values at or above Maximum give
					// Maximum; anything strictly between is used as is.
					if (v > micVolAdjustBar.Minimum) 
					{
						if (v < micVolAdjustBar.Maximum) 
						{
							micVolAdjustBar.Value = v;
						} 
						else 
						{
							micVolAdjustBar.Value = micVolAdjustBar.Maximum;
						}
					} 
					else
					{
						micVolAdjustBar.Value = micVolAdjustBar.Minimum;
					}
				}
                              
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::SpeechLevelProgress(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Mirrors the device mute state. 1 checks and enables the box so the user can clear it to
		/// unmute. 0 clears and disables it. Any other value leaves the box as it is. Changing
		/// Checked raises micMuteChkBox_CheckedChanged, which writes the same state back to the
		/// device.
		/// </summary>
		private void SetMicMuteChkbox() 
		{
			if(appPref != null && appPref.getVistaOS())
			{
				// The Vista path looks up the selected input device by audioInSelID; the other
				// path reads a single mute state.
				if(SelAudioDeviceInfo.Instance().GetMicMuteVista(appPref.audioInSelID) == 1)
				{
					micMuteChkBox.Checked = true;
					micMuteChkBox.Enabled = true;
				} 
				else if(SelAudioDeviceInfo.Instance().GetMicMuteVista(appPref.audioInSelID) == 0) 
				{
					micMuteChkBox.Checked = false;
					micMuteChkBox.Enabled = false;
				}
			}
			else
			{
				if(SelAudioDeviceInfo.Instance().getMicMute() == 1)
				{
					micMuteChkBox.Checked = true;
					micMuteChkBox.Enabled = true;
				} 
				else if(SelAudioDeviceInfo.Instance().getMicMute() == 0) 
				{
					micMuteChkBox.Checked = false;
					micMuteChkBox.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Runs each time the page is shown. The first time it records the current device, unmutes
		/// the mic and sets up the buttons, tooltips, bar, slider and mute box. It also creates the
		/// timer and starts the listener thread. Every time, it enables Back and Next, starts the
		/// voice engine and calls StartMic.
		/// </summary>
		private void MicrophoneSetupPage_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::MicrophoneSetupPage_SetActive()");

				if(init == false) 
				{
					if ((appPref != null)) 
					{
						if( (appPref.systemAudioInterface != null) && !appPref.systemAudioInterface.Equals(string.Empty) )
						{
							if(appPref.getVistaOS())
							{
								if(!appPref.systemAudioInterface.Equals( CUSTOM_IF_TEXT_VISTA ) &&
								!curAudioDev.Equals(appPref.systemAudioInterface))
								{
									bMicConfig = false;
									curAudioDev = appPref.systemAudioInterface;
								}
								else if(appPref.systemAudioInterface != null &&
									appPref.systemAudioInterface.Equals( CUSTOM_IF_TEXT_VISTA ) &&
									!curAudioDev.Equals(appPref.audioInInterface) )
								{ 
									bMicConfig = false;
									curAudioDev = appPref.audioInInterface;
								}
							}
							else
							{
								if(!appPref.systemAudioInterface.Equals( CUSTOM_IF_TEXT_XP ) &&
									!curAudioDev.Equals(appPref.systemAudioInterface))
								{
									bMicConfig = false;
									curAudioDev = appPref.systemAudioInterface;
								}
								else if(appPref.systemAudioInterface != null &&
									appPref.systemAudioInterface.Equals( CUSTOM_IF_TEXT_XP ) &&
									!curAudioDev.Equals(appPref.audioInInterface) )
								{ 
									bMicConfig = false;
									curAudioDev = appPref.audioInInterface;
								}
							}
						}
					}
					SetBoldFont();
					// Unmuting first means SetMicMuteChkbox below normally reads 0 and shows the
					// box cleared and disabled.
					checkNUnmuteMIC();

					// initialize button state
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage(), initializing button state...");	
					curState = states.idle;
					ConfigAudioBtns();

					// set tool tip for buttons
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage(), setting tooltips...");	
					SetToolTips();

					// initialize progress bar level
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage(), initializing progress bar level...");	
					InitMicProgressBar();

					// initialize volume adjusting bar level
					LogMsg(LogErrEnum.ErrorLogType.DBG,  "MicrophoneSetupPage(), initializing volume adjusting bar level...");	
					InitMicSliderState();

					// set the 'Mute' checkbox
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage(), setting the 'Mute' checkbox...");	
					SetMicMuteChkbox();

					// Must exist before StartMic, called below, enables it.
					aTimer = new System.Timers.Timer();
					aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
					aTimer.Interval = 100;    // Timer will tick every 100 milliseconds

					// start listener thread
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage(), spawning the listener thread...");	

					// Cleared before start so the new thread does not leave its loop at once.
					micStopThread = false;
					micListener = new Thread(new ThreadStart(MicListenerThread));
					micListener.Name = "GUI.MicListenerThread";
					micListener.Start();

					init = true;
				}

				SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
				
				// start playing and recording interface
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage(), calling StartSendPlayoutListen()...");	
				// Started on every activation and stopped by Back, Next and Cancel.
				StartSendPlayoutListen();	// start GIPS Lib Voice Engine

				// start mic adjustment
				StartMic();
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::MicrophoneSetupPage_SetActive(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Leaving backward: stop the timer and level checking if they are on, and push any
		/// recording or playback into its stop state so ConfigAudioBtns ends it. Then stop the
		/// engine. The listener thread keeps running, and the next SetActive restarts checking
		/// through StartMic.
		/// </summary>
		private void MicrophoneSetupPage_WizardBack(object sender, CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardPageEventArgs e)
		{
			LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage: 'Back' button clicked");
			try 
			{
				micProgressBar.Clear();

				if (bActive) 
				{
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::backBtn(): turning off mic...");	
					aTimer.Enabled = false;
					StopMicInputLevelCheck();
					bActive = false;
				}
		
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::backBtn(): resetting mic state...");	
				// While recording, for example, ConfigAudioBtns then calls StopRecordingMic and
				// curState ends at idle.
				if (curState == states.recording)       curState = states.stopRecording;
				else if (curState == states.playing)    curState = states.stopPlaying;

				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::backBtn(): reconfiguring buttons...");	
				ConfigAudioBtns();

				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::backBtn(): calling StopSendPlayoutListen()...");	
				// stop GIPS Lib Voice Engine
				StopSendPlayoutListen();
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::MicrophoneSetupPage_WizardBack(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Same teardown as WizardBack, for leaving the page forward.
		/// </summary>
		private void MicrophoneSetupPage_WizardNext(object sender, CallaTor.SoftPhone.GUI.ConfigurationWizard.WizardPageEventArgs e)
		{			
			LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage: 'Next' button clicked");
			try 
			{
				micProgressBar.Clear();

				if (bActive) 
				{
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::nextBtn(): turning off mic...");	
					aTimer.Enabled = false;
					StopMicInputLevelCheck();
					bActive = false;
				}
		
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::nextBtn(): resetting mic state...");	
				if (curState == states.recording)       curState = states.stopRecording;
				else if (curState == states.playing)    curState = states.stopPlaying;

				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::nextBtn(): reconfiguring buttons...");	
				ConfigAudioBtns();

				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::nextBtn(): calling StopSendPlayoutListen()...");	
				// stop GIPS Lib Voice Engine
				StopSendPlayoutListen();
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::MicrophoneSetupPage_WizardNext(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Handles both WizardFinish and QueryCancel. It does the same teardown as Back and Next,
		/// then calls Dispose(true), which joins the listener thread and closes the voice engine.
		/// The init checks let it run before the first SetActive, while aTimer is still null.
		/// </summary>
		private void MicrophoneSetupPage_WizardFinish(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage: 'Cancel' button clicked");
				if(init == true)
					micProgressBar.Clear();

				if (bActive && init == true) 
				{
					LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::cancelBtn(): turning off mic...");	
					aTimer.Enabled = false;
					StopMicInputLevelCheck();
					bActive = false;
				}
		
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::cancelBtn(): resetting mic state...");	
				if (curState == states.recording)       curState = states.stopRecording;
				else if (curState == states.playing)    curState = states.stopPlaying;

				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::cancelBtn(): reconfiguring buttons...");	
				ConfigAudioBtns();

				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::cancelBtn(): calling StopSendPlayoutListen()...");	
				// stop GIPS Lib Voice Engine
				StopSendPlayoutListen();

				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage::cancelBtn(): calling Dispose()...");	
				// close the Wizard
				Dispose(true);
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::MicrophoneSetupPage_WizardFinish(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}

		}


		/// <summary>
		/// Stops playback if curState is playing, then moves to startRecording. ConfigAudioBtns
		/// leaves only Stop enabled, and HandleStateAction calls StartRecordingMic and sets
		/// recording.
		/// </summary>
		private void recordBtn_Click(object sender, System.EventArgs e)
		{
			try 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage: 'Record' button clicked");
				// if the 'Play' button is being clicked, stop playing
				if (curState == states.playing) 
				{
					StopPlayingFileAsMic();
				}
				curState = states.startRecording;
				ConfigAudioBtns();
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::recordBtn_Click(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// From recording, stopRecording ends the recording and returns to idle with Record and
		/// Play enabled. After Play, playing becomes stopPlaying, and ConfigAudioBtns stops
		/// playback and returns to idle.
		/// </summary>
		private void stopBtn_Click(object sender, System.EventArgs e)
		{
			try 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage: 'Stop' button clicked");
				if (curState == states.recording) {
					curState = states.stopRecording;
				} 
				else if (curState == states.playing) {
					curState = states.stopPlaying;
				}
				ConfigAudioBtns();
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::stopBtn_Click(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Ends a recording first, then moves to startPlaying. ConfigAudioBtns leaves only Stop
		/// enabled, and HandleStateAction starts playback and sets playing.
		/// </summary>
		private void playBtn_Click(object sender, System.EventArgs e)
		{
			try 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage: 'Play' button clicked");
				// if the 'Record' button is being clicked, stop recording
				if (curState == states.recording) {
					StopRecordingMic();
				}
				curState = states.startPlaying;
				ConfigAudioBtns();
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::playBtn_Click(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Sets the buttons from the state before HandleStateAction moves it on. So after
		/// stopRecording, Record and Play show enabled while curState ends at idle. recording and
		/// playing have no case and leave the buttons unchanged.
		/// </summary>
		private void ConfigAudioBtns() 
		{
			Console.WriteLine("ConfigAudioBtns(): state: {0}", curState);	
			string msg = string.Format("MicrophoneSetupPage::ConfigAudioBtns(): current state: {0}", curState);
			LogMsg(LogErrEnum.ErrorLogType.DBG, msg);	
			
			switch (curState) 
			{
				case states.idle:
					recordBtn.Enabled = true;
					stopBtn.Enabled   = false;
					playBtn.Enabled   = false;
					break;
				case states.startRecording:
					recordBtn.Enabled = false;
					stopBtn.Enabled   = true;
					playBtn.Enabled   = false;
					break;
				case states.startPlaying:
					recordBtn.Enabled = false;
					stopBtn.Enabled   = true;
					playBtn.Enabled   = false;
					break;
				case states.stopRecording:
					recordBtn.Enabled = true;
					stopBtn.Enabled   = false;
					playBtn.Enabled   = true;
					break;
				case states.stopPlaying:
					recordBtn.Enabled = true;
					stopBtn.Enabled   = false;
					playBtn.Enabled   = true;
					break;
			}
			HandleStateAction();
		}

		/// <summary>
		/// Runs the native action for a start or stop state and advances curState; recording,
		/// playing and idle do nothing. startPlaying calls StopRecordingMic before PlayPCMAsMic.
		/// </summary>
		private void HandleStateAction() 
		{
			try 
			{
				// start action based on new state
				switch (curState) 
				{
					case states.startRecording:
						curState = states.recording;
						StartRecordingMic();
						break;
					case states.stopRecording:
						StopRecordingMic();
						curState = states.idle;
						break;
					case states.startPlaying:
						StopRecordingMic();
						PlayPCMAsMic();
						// playing, so that Stop, or the listener when playback ends, returns to idle.
						curState = states.playing;
						break;
					case states.stopPlaying:
						StopPlayingFileAsMic();
						curState = states.idle;
						break;
				}
			} 
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::HandleStateAction(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Reads the mute state on the path for the current OS and writes 0 if the value is
		/// anything but 0.
		/// </summary>
		private void checkNUnmuteMIC() 
		{
			int muteChk;

			if(appPref != null && appPref.getVistaOS()) 
			{
				muteChk = SelAudioDeviceInfo.Instance().GetMicMuteVista(appPref.audioInSelID);
			}
			else 
			{
				muteChk = SelAudioDeviceInfo.Instance().getMicMute();
			}

			string msg = string.Format("MicrophoneSetupPage()::checkNUnmuteMIC(): micMute: {0}.", muteChk);
			LogMsg(LogErrEnum.ErrorLogType.DBG, msg);		

			if(muteChk != 0) 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage()::checkNUnmuteMIC(): un-muting microphone...");	
				if(appPref != null && appPref.getVistaOS()) 
				{
					SelAudioDeviceInfo.Instance().SetMicMuteVista(appPref.audioInSelID, 0);
				}
				else 
				{
					SelAudioDeviceInfo.Instance().setMicMute(0);
				}
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage()::checkNUnmuteMIC(): done un-muting microphone.");	
			}
		}

		/// <summary>
		/// Writes 1 only when the read state is exactly 0, so other nonzero values are left alone.
		/// </summary>
		private void checkNMuteMIC() 
		{
			int muteChk;

			if(appPref != null && appPref.getVistaOS()) 
			{
				muteChk = SelAudioDeviceInfo.Instance().GetMicMuteVista(appPref.audioInSelID);
			}
			else 
			{
				muteChk = SelAudioDeviceInfo.Instance().getMicMute();
			}

			string msg = string.Format("MicrophoneSetupPage()::checkNMuteMIC(): micMute: {0}.", muteChk);
			LogMsg(LogErrEnum.ErrorLogType.DBG, msg);

			if(muteChk == 0) 
			{
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage()::checkNMuteMIC(): muting microphone...");	
				if(appPref != null && appPref.getVistaOS()) 
				{
					SelAudioDeviceInfo.Instance().SetMicMuteVista(appPref.audioInSelID, 1);
				}
				else 
				{
					SelAudioDeviceInfo.Instance().setMicMute(1);
				}
				LogMsg(LogErrEnum.ErrorLogType.DBG, "MicrophoneSetupPage()::checkNMuteMIC(): done muting microphone.");	
			}
		}

		/// <summary>
		/// Sends the slider value, 0–255, straight to the device. Every 100 ms the listener thread
		/// reads the device volume back into the slider, so a value the device stores differently
		/// shows on the next pass.
		/// </summary>
		private void micVolAdjustBar_Scroll(object sender, System.EventArgs e)
		{
			try 
			{
				if(micVolAdjustBar.InvokeRequired) 
				{

					micVolAdjustBar.BeginInvoke(new EventHandler(CallSetMicVolume));
				}
				else 
				{
					if(appPref != null && appPref.getVistaOS()) 
					{
						SetMicVolume(micVolAdjustBar.Value);
					}
					else
						SetMicVolume(micVolAdjustBar.Value);
				}
			}	
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::micVolAdjustBar_Scroll(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Maps 0–255 to 0–1000 in int arithmetic before the conversion to float, so the fraction
		/// is dropped: 128 gives 128000 / 255 = 501.
		/// </summary>
		private float convert2DevVolume(int value) 
		{
			return value * 1000/255;
		}

		//Set tool tips for buttons
		private void SetToolTips() 
		{
			// Stop's tooltip is not set here; stopBtn_MouseHover picks index 1 or 5 by state.
			toolTip.SetToolTip(recordBtn, toolTips[0]);
			toolTip.SetToolTip(playBtn, toolTips[2]);
			toolTip.SetToolTip(micProgressBar, toolTips[3]);
			toolTip.SetToolTip(micVolAdjustBar, toolTips[4]);
		}

		/// <summary>
		/// Recording states get tooltip index 1 and playing states get index 5; in other states the
		/// tooltip last set stays.
		/// </summary>
		private void stopBtn_MouseHover(object sender, System.EventArgs e)
		{
			try 
			{
				if (curState == states.startRecording || curState == states.recording)
					toolTip.SetToolTip(stopBtn, toolTips[1]);
				else if (curState == states.startPlaying || curState == states.playing)
					toolTip.SetToolTip(stopBtn, toolTips[5]);
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::stopBtn_MouseHover(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}
		
		/// <summary>
		/// Runs on the UI thread through BeginInvoke. A parameterless EventHandler passed to
		/// Control.BeginInvoke receives that control as sender, which is why sender is cast back to
		/// the bar. A sender of any other type does nothing.
		/// </summary>
		private void setMicProgressPos(object sender, System.EventArgs e)
		{
			try 
			{
				ColorProgressBar.ColorProgressBar pb = sender as ColorProgressBar.ColorProgressBar;
			
				if(pb != null) {
					int inputLevel = GetInputLevel();
					if (inputLevel < 0) inputLevel = 0;
					pb.SetPos (inputLevel*15);
				}
			}	
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::setMicProgressPos(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// UI-thread part of SpeechLevelProgress for the slider: it reads the device volume and
		/// clamps it to the slider's range, so 300 becomes 255.
		/// </summary>
		private void setMicAdjustVol(object sender, System.EventArgs e)
		{
			try 
			{
				System.Windows.Forms.TrackBar s = sender as System.Windows.Forms.TrackBar;
				
				if(s != null) {
					int v;

					if(appPref != null && appPref.getVistaOS()) 
					{
						v = GetMicVolume();
					}
					else
						v = GetMicVolume();


					if (v > s.Minimum) 
					{
						if (v < s.Maximum) 
						{
							s.Value = v;
						} 
						else 
						{
							s.Value = s.Maximum;
						}
					} 
					else 
					{
						s.Value = s.Minimum;
					}
				}	                
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::setMicAdjustVol(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// UI-thread form of the scroll handler; the slider arrives as sender, and its current
		/// value is logged and written to the device.
		/// </summary>
		private void CallSetMicVolume(object sender, System.EventArgs e)
		{
			string msg;
			try 
			{
				System.Windows.Forms.TrackBar s = sender as System.Windows.Forms.TrackBar;
				
				if(s != null) 
				{
					msg = string.Format("CallSetMicVolume(): new MIC vol: {0}", s.Value);
					LogMsg(LogErrEnum.ErrorLogType.DBG, msg);

					if(appPref != null && appPref.getVistaOS()) 
					{
						SetMicVolume(s.Value);
					}
					else
						SetMicVolume(s.Value);
				}
			}	
			catch(Exception ex) 
			{
				msg = string.Format("MicrophoneSetupPage()::CallSetMicVolume(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, msg);
			}
		}

		/// <summary>
		/// These helpers are queued with BeginInvoke, which passes the target control as sender, so
		/// one method serves any label.
		/// </summary>
		private void disableLabel(object sender, System.EventArgs e)
		{
			Control control = sender as Control;
			
			if(control != null) 
			{
				control.Visible = false;
			}
		}

		private void enableLabel(object sender, System.EventArgs e)
		{
			Control control = sender as Control;
			
			if(control != null) 
			{
				control.Visible = true;
			}
		}

		private void removeLabel(object sender, System.EventArgs e)
		{
			Control control = sender as Control;
			
			if(control != null) 
			{
				this.Controls.Remove(control);
			}
		}

		private void setEmptyText(object sender, System.EventArgs e)
		{
			Control control = sender as Control;
			
			if(control != null) 
			{
				control.Text = "";
			}
		}

		/// <summary>
		/// Chooses each label's text by its Name, giving the same strings DisplayInstruction and
		/// DisplayCompleteMsg write inline; for label7 it also reloads the success image. It leaves
		/// the font as is, so the regular style is applied only by the inline branches.
		/// </summary>
		private void setLabelText(object sender, System.EventArgs e)
		{
			Control control = sender as Control;
			
			if((control != null) && (control.Name == "label3")) 
			{
				control.Text = "    Your voice cannot be detected by the microphone: ";
			}
			else if((control != null) && (control.Name == "label4")) 
			{
				control.Text = "    -Is your microphone plugged into your computer correctly?";
			}
			else if((control != null) && (control.Name == "label5")) 
			{
				control.Text = "    -Is your microphone positioned close to your mouth?";
			}
			else if((control != null) && (control.Name == "label6")) 
			{
				control.Text = "    -Is your microphone not muted?";
			}
			else if((control != null) && (control.Name == "label7")) 
			{				
				control.Text = "You've successfully configured your microphone. Click 'Next' to continue.";
				((Label)control).Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
				((Label)control).ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			}
		}
		
		/// <summary>
		/// Hides the success message in label7, which shares label6's position, and writes the four
		/// hint lines in regular weight and shows them. Each label is updated inline on the UI
		/// thread or queued with BeginInvoke from the timer thread.
		/// </summary>
		private void DisplayInstruction() 
		{
			try 
			{
				if(label7.InvokeRequired)
					label7.BeginInvoke(new EventHandler(disableLabel));
				else
					label7.Visible = false;


				Font fnt = label3.Font;
				FontStyle fntstyle = FontStyle.Bold;
				fntstyle = FontStyle.Regular;

				
			
				if(label3.InvokeRequired) 
				{
					label3.BeginInvoke(new EventHandler(setLabelText));
				}
				else 
				{
					label3.Font = new Font(fnt.FontFamily, fnt.Size, fntstyle);
					label3.Text = "    Your voice cannot be detected by the microphone: ";
				}

				if(label4.InvokeRequired) 
				{
					label4.BeginInvoke(new EventHandler(setLabelText));
				}
				else 
				{
					label4.Font = new Font(fnt.FontFamily, fnt.Size, fntstyle);
					label4.Text = "    -Is your microphone plugged into your computer correctly?";
				}

				if(label5.InvokeRequired) 
				{
					label5.BeginInvoke(new EventHandler(setLabelText));
				}
				else 
				{				
					label5.Font = new Font(fnt.FontFamily, fnt.Size, fntstyle);
					label5.Text = "    -Is your microphone positioned close to your mouth?";
				}

				if(label6.InvokeRequired) 
				{
					label6.BeginInvoke(new EventHandler(setLabelText));
				}
				else 
				{
					label6.Font = new Font(fnt.FontFamily, fnt.Size, fntstyle);
					label6.Text = "    -Is your microphone not muted?";
				}

			
			
				if(label3.InvokeRequired)
					label3.BeginInvoke(new EventHandler(enableLabel));
				else
					label3.Visible = true;
				
				if(label4.InvokeRequired)
					label4.BeginInvoke(new EventHandler(enableLabel));
				else
					label4.Visible = true;
				
				if(label5.InvokeRequired)
					label5.BeginInvoke(new EventHandler(enableLabel));
				else
					label5.Visible = true;
					
				if(label6.InvokeRequired)
					label6.BeginInvoke(new EventHandler(enableLabel));
				else
					label6.Visible = true;
					
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::DisplayInstructions(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}

		/// <summary>
		/// Removes labels 3–5 from the page and blanks label6, because label7 sits in the same
		/// spot. Then it sets bMicConfig so the hints stop and shows the success text and image in
		/// label7.
		/// </summary>
		private void DisplayCompleteMsg()
		{	
			try 
			{
				// Once removed, these labels stay off the page even if DisplayInstruction later
				// makes them visible.
				if(this.InvokeRequired) 
				{
					this.BeginInvoke(new EventHandler(removeLabel), label3, EventArgs.Empty);
					this.BeginInvoke(new EventHandler(removeLabel), label4, EventArgs.Empty);
					this.BeginInvoke(new EventHandler(removeLabel), label5, EventArgs.Empty);
				}
				else 
				{
					this.Controls.Remove(label3);
					this.Controls.Remove(label4);
					this.Controls.Remove(label5);			
				}
			
				if(label6.InvokeRequired) 
				{
					// Queued calls run in order on the UI thread, so the text is cleared before
					// the label is shown.
					label6.BeginInvoke(new EventHandler(setEmptyText));
					label6.BeginInvoke(new EventHandler(enableLabel));
				}
				else 
				{
					label6.Text = "";
					label6.Visible = true;
				}
			
				bMicConfig = true;
			
				
				Font fnt = label7.Font;
				FontStyle fntstyle = FontStyle.Bold;
				fntstyle = FontStyle.Regular;

				if(label7.InvokeRequired) 
				{				
					label7.BeginInvoke(new EventHandler(setLabelText));
					label7.BeginInvoke(new EventHandler(enableLabel));
				}
				else 
				{
					label7.Font = new Font(fnt.FontFamily, fnt.Size, fntstyle);
					label7.Text = "You've successfully configured your microphone. Click 'Next' to continue.";
					label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
					label7.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
					label7.Visible = true;
				}
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::DisplayCompleteMsg(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}		

		/// <summary>
		/// Writes the box state to the device: checked mutes with 1 and cleared unmutes with 0,
		/// using the per-device call on Vista. It also runs when SetMicMuteChkbox changes Checked.
		/// </summary>
		private void micMuteChkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try 
			{
				if(micMuteChkBox.Checked) 
				{
					if(appPref != null && appPref.getVistaOS()) 
					{
						SelAudioDeviceInfo.Instance().SetMicMuteVista(appPref.audioInSelID, 1);
					}
					else 
					{
						SelAudioDeviceInfo.Instance().setMicMute(1);
					}
				} 
				else if(micMuteChkBox.Checked == false) 
				{
					if(appPref != null && appPref.getVistaOS()) 
					{
						SelAudioDeviceInfo.Instance().SetMicMuteVista(appPref.audioInSelID, 0);
					}
					else 
					{
						SelAudioDeviceInfo.Instance().setMicMute(0);
					}
				}
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::micMuteChkBox_CheckedChanged(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}	
		}

		/// <summary>
		/// Opens the help topic whose number is the control's help keyword; for example, keyword
		/// "1405" on Record opens topic 1405. A missing, empty or non-numeric keyword, or a failing
		/// call, opens nothing. Handled is set in every case, so default help does not also run.
		/// </summary>
		private void control_HelpRequested( object sender, HelpEventArgs hlpevent ) {
			try 
			{
				Control control = (Control)sender;

				string helpTopic = helpProvider.GetHelpKeyword( control );
	            
				if ( helpTopic != null && helpTopic != string.Empty ) {					
					try {
						uint topic = UInt32.Parse( helpTopic );
						CallaTor.Win32.HH1Interop.HtmlHelp_HelpContext( 0, helpProvider.HelpNamespace, topic );
					} catch( System.Exception ) {
					}
				}

				hlpevent.Handled = true;
			}
			catch(Exception ex) 
			{
				string errMsg = string.Format("MicrophoneSetupPage()::control_HelpRequested(): Exception: {0}", 
					ex.Message);
				LogMsg(LogErrEnum.ErrorLogType.ERR, errMsg);
			}
		}
	}
}
