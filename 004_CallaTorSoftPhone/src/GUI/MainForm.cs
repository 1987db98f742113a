/*
 * The program's main window: the phone face. It opens the application preferences before anything
 * reads them, shows the six-line display with its soft keys, the call keys and the feature keys,
 * and places itself where it was last closed. It is the phone's connection to the engine
 * (MainForm.Connection.cs) and the phone status that the lamps drive (MainForm.PhoneStatus.cs).
 * Its tray icon opens the Status, Server Connection, Options and About dialogs and the help;
 * minimizing goes to the tray, and a new ringing call brings the window back. An engine that is
 * not configured opens Options on its Advanced tab. The programmable keys PROG1-5 carry labels
 * from the preferences. A locked session disconnects until it is unlocked. Closing it saves the
 * preferences with its location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CallaTor.IT8602.EAL;
using CallaTor.SoftPhone.GUI.ConfigurationWizard;
using CallaTor.Win32;
using CydeLia;

namespace CallaTor.SoftPhone.GUI
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Opened in the constructor, so every reader finds the stored values.
		/// </summary>
		public AppPref appPref;

		private SixLineDisplay display;
		private ToolTip tip;
		/// <summary>The keys of this window by their key id, for the lamps.</summary>
		private Dictionary<string, Key> keys = new Dictionary<string, Key>();
		private Key[] callKeys;
		private ProgKey[] progKeys;
		private TrayPresence tray;
		/// <summary>The core's audio diagnostics switch (001_EAL).</summary>
		private EndpointControl endpoint;
		private ConnectionForm connectionForm;
		private WindowsSessionNotifier sessionNotifier;
		/// <summary>The support e-mail; made with the first link and handed each new one.</summary>
		private EMail email;
		/// <summary>Chooses the sound devices over each new engine link.</summary>
		private AudioDeviceManager audioDevices;
		/// <summary>The lines that rang at the last change, to tell a new ringing call.</summary>
		private CallKeyFlags lastRingingCalls;

		private static readonly Rectangle displayArea = new Rectangle(150, 74, 356, 132);

		public MainForm()
		{
			appPref = new AppPref();
			appPref.openPreferences();

			this.Text = "CallaTor 8602";
			this.Icon = new Icon(typeof(MainForm), "Icons.App.ico");
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.BackColor = Color.FromArgb(48, 52, 58);
			this.ClientSize = new Size(640, 380);
			this.StartPosition = FormStartPosition.Manual;
			this.Location = new Point(appPref.lastLocationXpos, appPref.lastLocationYpos);

			tip = new ToolTip();
			display = new SixLineDisplay();
			Controls.Add(display);
			// The right-justified choices reach to x 463, past the left edge of the right soft keys.
			// Mono draws every control as a full rectangle, whatever its Region, so the right keys
			// are moved clear of the choices.
			foreach (string right in new string[] { "S2", "S4", "S6", "S8" })
				Controls[right].Left += 12;

			Image[] images = LoadKeyImages();
			callKeys = new Key[] {
				AddKey(KeyMap.CALL1, "CALL 1", 40, 250, images),
				AddKey(KeyMap.CALL2, "CALL 2", 150, 250, images),
				AddKey(KeyMap.CALL3, "CALL 3", 260, 250, images),
				AddKey(KeyMap.CALL4, "CALL 4", 370, 250, images),
				AddKey(KeyMap.IC, "IC", 480, 250, images),
			};
			AddKey(KeyMap.MUTE, "MUTE", 20, 320, images);
			AddKey(KeyMap.DND, "DND", 120, 320, images);
			AddKey(KeyMap.REDIAL, "REDIAL", 220, 320, images);
			AddKey(KeyMap.MSG, "MSG", 320, 320, images);
			AddKey(KeyMap.FWD, "FWD", 420, 320, images);
			AddKey(KeyMap.ANSWER, "ANSWER", 520, 320, images);

			string[] progIds = { KeyMap.PROG1, KeyMap.PROG2, KeyMap.PROG3, KeyMap.PROG4, KeyMap.PROG5 };
			progKeys = new ProgKey[progIds.Length];
			for (int i = 0; i < progIds.Length; i++)
			{
				progKeys[i] = new ProgKey(progIds[i], this, appPref, "programmableKeys" + (i + 1));
				progKeys[i].SetImages(images[0], images[1], images[2], images[3]);
				progKeys[i].Location = new Point(560, 30 + i * 40);
				progKeys[i].Visible = appPref.programmableKeysShow;
				Controls.Add(progKeys[i]);
				keys[progIds[i]] = progKeys[i];
			}

			MakeSureFormIsOnScreen();
			ShowConnectionState();

			tray = new TrayPresence(this, this, display, this);
			tray.Status = new EventHandler(tray_Status);
			tray.Connection = new EventHandler(tray_Connection);
			tray.About = new EventHandler(tray_About);
			tray.Help = new EventHandler(tray_Help);
			tray.Configure = new EventHandler(tray_Configure);
			tray.Email = new EventHandler(tray_Email);
			tray.Show();
			tray.dxEnable = delegate { appPref.diagnosticRecording = true; ApplyAudioDx(); };
			tray.dxDisable = delegate { appPref.diagnosticRecording = false; ApplyAudioDx(); };
			endpoint = new EndpointControl();
			ApplyAudioDx();
			connectionForm = new ConnectionForm(this);
			// The form hides itself with Close() once connected; a form without a window would be
			// disposed by Close() instead, so its window is made now.
			IntPtr connectionWindow = connectionForm.Handle;
			RingingCallsChanged += new EventHandler(MainForm_RingingCallsChanged);
			audioDevices = new AudioDeviceManager(appPref, this);

			sessionNotifier = new WindowsSessionNotifier();
			sessionNotifier.SessionChange += new WindowsSessionEventHandler(sessionNotifier_SessionChange);
			ApplyPreferences();
		}

		private void tray_Configure(object sender, EventArgs e)
		{
			ShowOptions(false);
		}

		/// <summary>
		/// Shows Options over the engine link, on its Advanced tab for the engine's configuration,
		/// and applies what it saved. Its E-mail Tech Support button runs the support e-mail.
		/// Options shows the headset as the device manager sees it, and a changed headset choice
		/// goes back to the manager.
		/// </summary>
		private bool ShowOptions(bool coreConfig)
		{
			bool audioDx = appPref.diagnosticRecording;
			AudioDeviceSnapshot snapshot = new AudioDeviceSnapshot();
			snapshot.PlantronicsCS50USBConnected = audioDevices.IsHeadsetAttached;
			snapshot.PlantronicsCS50USBActive = audioDevices.HeadsetActive;
			using (Options options = new Options(LinkForDialog(), appPref, email, ref snapshot))
			{
				options.getConfigInfo();
				if (coreConfig) options.SelectCoreConfig();
				if (options.ShowDialog(this) != DialogResult.OK) return false;
			}
			if (snapshot.PlantronicsCS50USBActive != audioDevices.HeadsetActive)
			{
				if (snapshot.PlantronicsCS50USBActive)
					audioDevices.RequestDigitalHeadset();
				else
					audioDevices.RequestSystemDevice();
			}
			ApplyPreferences();
			if (appPref.diagnosticRecording != audioDx) ApplyAudioDx();
			return true;
		}

		/// <summary>
		/// Switches the core's audio diagnostics to the diagnosticRecording preference, and the
		/// tray's Enable/Disable pair with it.
		/// </summary>
		private void ApplyAudioDx()
		{
			if (appPref.diagnosticRecording)
				endpoint.EnableAudioDx();
			else
				endpoint.DisableAudioDx();
			tray.setAudioDxMenuItems(appPref.diagnosticRecording);
		}

		/// <summary>
		/// Applies the settings that only the main window can apply: always on top, transparency
		/// while another window is active, keeping the PC awake, and showing the programmable keys.
		/// </summary>
		private void ApplyPreferences()
		{
			TopMost = appPref.alwaysOnTop;
			if (appPref.noSleepWhenRunning)
				WindowHelper.DoNotAllowPCToHibernate();
			else
				WindowHelper.AllowPCToHibernate();
			foreach (ProgKey key in progKeys) key.Visible = appPref.programmableKeysShow;
			ApplyOpacity(ActiveForm == this);
		}

		/// <summary>Opaque while active; otherwise as transparent as the preferences say.</summary>
		private void ApplyOpacity(bool active)
		{
			Opacity = !active && appPref.transparencyWhenNotSelected ? 1.0 - appPref.transparencyPercentage / 100.0 : 1.0;
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			ApplyOpacity(true);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			ApplyOpacity(false);
		}

		/// <summary>Runs the action once, after the given time, from the window's message loop.</summary>
		private static void Later(int milliseconds, MethodInvoker action)
		{
			Timer timer = new Timer();
			timer.Interval = milliseconds;
			timer.Tick += delegate { timer.Dispose(); action(); };
			timer.Start();
		}

		private void tray_Status(object sender, EventArgs e)
		{
			Status statusForm = new Status(LinkForDialog());
			statusForm.Show();
			statusForm.getStatusInfo();
		}

		private void tray_Connection(object sender, EventArgs e)
		{
			connectionForm.Show();
			connectionForm.Activate();
		}

		private void tray_About(object sender, EventArgs e)
		{
			using (About about = new About())
			{
				about.SetGUIVersion(Application.ProductVersion);
				about.SetCoreVersion(coreVersion);
				about.SetDSPVersion(dspVersion);
				about.ShowDialog(this);
			}
		}

		private void tray_Email(object sender, EventArgs e)
		{
			email.GenerateEmail();
		}

		private void tray_Help(object sender, EventArgs e)
		{
			try
			{
				HH1Interop.HtmlHelp_HelpContext(0, Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "CallaTor_Model_8602_Softphone.chm"), 0);
			}
			catch (Exception ex)
			{
				TrayPresence.LogMsg(LogErrEnum.ErrorLogType.WRN, "Help could not be shown: " + ex.Message);
			}
		}

		/// <summary>
		/// A line that starts ringing brings the window back when showAppOnRing is set, and makes
		/// it the active window when makeActive is set. The hidden DummyForm takes the focus first,
		/// which lets this window take it from there.
		/// </summary>
		private void MainForm_RingingCallsChanged(object sender, EventArgs e)
		{
			bool newRing = (ringingCalls & ~lastRingingCalls) != 0;
			lastRingingCalls = ringingCalls;
			if (!newRing || !appPref.showAppOnRing) return;
			if (tray.MinimizedToTray)
				tray.RestoreFromTray();
			else if (WindowState == FormWindowState.Minimized)
				WindowState = FormWindowState.Normal;
			if (appPref.makeActive)
			{
				new DummyForm().Show();
				Activate();
			}
		}

		private void sessionNotifier_SessionChange(object sender, WindowsSessionEventArgs e)
		{
			if (e.SessionEvent == WindowsSessionEvent.SessionLock || e.SessionEvent == WindowsSessionEvent.SessionLogoff)
				DisconnectByOS();
			else if (e.SessionEvent == WindowsSessionEvent.SessionUnlock && status == ConnectionState.waitingForOSOnly)
				Connect();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// A minimized window goes to the tray instead. It is first restored and hidden a moment
			// later: a window manager does not take a hidden window back out of its minimized
			// state.
			if (WindowState == FormWindowState.Minimized && tray != null)
			{
				WindowState = FormWindowState.Normal;
				Later(250, tray.MinimizeToTray);
			}
		}

		private static Image[] LoadKeyImages()
		{
			Image up, down, over, disabled;
			ImageLoader.LoadImage(out up, "Key Up.png");
			ImageLoader.LoadImage(out down, "Key Down.png");
			ImageLoader.LoadImage(out over, "Key Mouse Over.png");
			ImageLoader.LoadImage(out disabled, "Key Disabled.png");
			return new Image[] { up, down, over, disabled };
		}

		/// <summary>Places a key with its caption above it, and keeps it for its lamp.</summary>
		private Key AddKey(string id, string caption, int x, int y, Image[] images)
		{
			Key key = new Key(id);
			key.SetImages(images[0], images[1], images[2], images[3]);
			key.Location = new Point(x, y);
			tip.SetToolTip(key, caption);
			Label label = new Label();
			label.Text = caption;
			label.ForeColor = Color.Gainsboro;
			label.BackColor = Color.Transparent;
			label.Font = new Font("Arial", 9, FontStyle.Bold);
			label.TextAlign = ContentAlignment.BottomCenter;
			label.Bounds = new Rectangle(x - 10, y - 18, key.Width + 20, 16);
			Controls.Add(label);
			Controls.Add(key);
			keys[id] = key;
			return key;
		}

		/// <summary>The screen of the six-line display, behind its rows and soft keys.</summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			using (Brush screen = new SolidBrush(Color.FromArgb(196, 212, 176)))
				e.Graphics.FillRectangle(screen, displayArea);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (demo != null)
			{
				ShowDemo();
				return;
			}
			// With no endpoint audio interface saved yet, as on a first run, the configuration
			// wizard sets the program up before it connects.
			if (appPref.systemAudioInterface.Length == 0)
				using (WizardSheet wizard = new WizardSheet(new ApplicationSettingsPage(appPref), new SpeakerSetupPage(appPref), new MicrophoneSetupPage(appPref), new CompletePage(appPref)))
					wizard.ShowDialog();
			// The window's handle exists from here on, so the link can post its events to it.
			Connect();
		}

		/// <summary>
		/// Moves the window, where needed, so that it lies wholly inside the working area of the
		/// screen it is nearest to.
		/// </summary>
		public void MakeSureFormIsOnScreen()
		{
			Rectangle area = Screen.GetWorkingArea(this);
			this.Left = Math.Max(area.Left, Math.Min(this.Left, area.Right - this.Width));
			this.Top = Math.Max(area.Top, Math.Min(this.Top, area.Bottom - this.Height));
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (linkCheck != null) linkCheck.Dispose();
			CloseLink(null);
			audioDevices.Dispose();
			tray.Dispose();
			endpoint.Dispose();
			sessionNotifier.Dispose();
			connectionForm.Dispose();
			appPref.lastLocationXpos = this.Left;
			appPref.lastLocationYpos = this.Top;
			appPref.savePreferences();
			base.OnFormClosed(e);
		}
	}
}
