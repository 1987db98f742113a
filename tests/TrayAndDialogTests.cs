/*
 * The tray and the dialogs it opens: the tray icon and tooltip follow the phone, Status lists the
 * engine's status, the Server Connection dialog follows the connection, About shows the versions.
 * Then the rules beneath: show on ring, and a locked session.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CallaTor.SoftPhone;
using CallaTor.SoftPhone.GUI;
using CallaTor.Win32;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds its own peer, so the lamps, display lines and connection state start fresh
	/// and no state carries over between tests.
	/// </summary>
	public class TrayAndDialogTests
	{
		/// <summary>
		/// These helpers read the tray's private fields by name through TestEnv.Field, so renaming
		/// "ni" or the icon fields breaks every icon test.
		/// </summary>
		private static TrayPresence Tray(FaceOnPeer face) { return face.Tray; }

		private static NotifyIcon TrayIcon(FaceOnPeer face) { return TestEnv.Field<NotifyIcon>(Tray(face), "ni"); }

		private static Icon Icon(FaceOnPeer face, string name) { return TestEnv.Field<Icon>(Tray(face), name); }

		[Fact]
		public void TheTrayIconFollowsDndMessagesAndTheConnection()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				// Assert.Same compares references, so the tray must assign one of its own stored
				// Icon objects for each state, not a new or copied icon.
				Assert.Same(Icon(face, "idle"), TrayIcon(face).Icon);
				face.Send("<lamp id=\"F7\" ipm=\"N\" color=\"red\"/>");
				Assert.Same(Icon(face, "dnd"), TrayIcon(face).Icon);
				face.Send("<lamp id=\"F14\" ipm=\"N\" color=\"red\"/>");
				// With F7 and F14 both set, the icon combines them; setting F7 to F afterwards
				// leaves only mail.
				Assert.Same(Icon(face, "mailAndDnd"), TrayIcon(face).Icon);
				face.Send("<lamp id=\"F7\" ipm=\"F\" color=\"red\"/>");
				Assert.Same(Icon(face, "mail"), TrayIcon(face).Icon);
				// Disconnecting shows the disconnected icon even though the mail lamp is still
				// set.
				face.Form.Disconnect();
				Assert.Same(Icon(face, "disconnected"), TrayIcon(face).Icon);
			}
		}

		[Fact]
		public void TheTooltipIsDisplayLinesOneAndTwo()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				// The tooltip joins row 1 and row 2 with a newline, giving "Call 1
				// Ringing\n555-0101".
				face.Send("<display row=\"1\" col=\"0\">Call 1 Ringing</display>", "<display row=\"2\" col=\"0\">555-0101</display>");
				Assert.Equal("Call 1 Ringing\n555-0101", TrayIcon(face).Text);
				// Clearing row 2 to a blank leaves the tooltip with row 1 alone, and no trailing
				// newline.
				face.Send("<display row=\"2\" col=\"0\" clr_scr=\"yes\"> </display>", "<display row=\"1\" col=\"0\">Idle</display>");
				Assert.Equal("Idle", TrayIcon(face).Text);
			}
		}

		[Fact]
		public void StatusListsTheEnginesSectionsAndSaysWhenThereIsNone()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				Tray(face).Status(null, EventArgs.Empty);
				// Receive must come before the reply, because Engine.Send answers the last sender
				// and only Receive records that address.
				Assert.Equal("<get_status_info/>", face.Engine.Receive());
				Status status = Application.OpenForms.OfType<Status>().Single();
				face.Engine.Send("<status_info><section section_name=\"Connection\"><parameter parm_id=\"A\" parm_name=\"Connected\" value=\"yes\"/>" +
					"<parameter parm_id=\"B\" parm_name=\"Server\" value=\"10.0.0.5\"/></section><section section_name=\"Lines\">" +
					"<parameter parm_id=\"C\" parm_name=\"Line 1\" value=\"Idle\"/></section></status_info>");
				Panel panel = (Panel)status.Controls["dynamicControls_pnl"];
				// The panel fills in on the window thread, so the message loop is pumped until
				// both sections appear, for up to 3000 ms.
				Assert.True(TestEnv.PumpUntil(() => panel.Controls.OfType<GroupBox>().Count() == 2));
				GroupBox[] boxes = panel.Controls.OfType<GroupBox>().ToArray();
				Assert.Equal(new[] { "Connection", "Lines" }, boxes.Select(b => b.Text).ToArray());
				// The Connection section holds two parameters, so its box holds two controls.
				Assert.Equal(2, boxes[0].Controls.Count);

				// The bad_get_status reply makes the dialog show bad_status_lbl instead of
				// sections.
				face.Engine.Send("<bad_get_status/>");
				Assert.True(TestEnv.PumpUntil(() => panel.Controls["bad_status_lbl"].Visible));
				status.Close();
			}
		}

		[Fact]
		public void TheConnectionDialogFollowsTheStates()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			using (ConnectionForm dialog = new ConnectionForm(face.Form))
			{
				// The dialog takes the current state when it is built: connected gives "Connected"
				// and a Disconnect button.
				Assert.Equal("Connected", dialog.Controls["status"].Text);
				Assert.Equal("&Disconnect", dialog.Controls["changeStatus"].Text);
				face.Form.Disconnect();
				Assert.Equal("Not Connected", dialog.Controls["status"].Text);
				Assert.Equal("&Connect", dialog.Controls["changeStatus"].Text);
				face.Form.Connect();
				Assert.Equal("Validating Configuration", dialog.Controls["status"].Text);
				// While the configuration is being validated, the button is disabled.
				Assert.False(dialog.Controls["changeStatus"].Enabled);
			}
		}

		[Fact]
		public void TheDialogsAnimationGoesOnWhenAskedForASequenceItLacks()
		{
			CallaTor.Animation.Animator animation = new CallaTor.Animation.Animator(new PictureBox());
			// A sequence that has not been defined cannot be played, so playSequence gives false.
			Assert.False(animation.playSequence("InProgress"));
			animation.startNewSequence("InProgress");
			animation.addFrame(new Bitmap(1, 1), 250);
			animation.endNewSequence();
			Assert.True(animation.playSequence("InProgress"));
			Assert.False(animation.playSequence("Connecting"));
			// stopPlaying gives true, which shows InProgress kept playing after the request for
			// Connecting failed.
			Assert.True(animation.stopPlaying());
		}

		[Fact]
		public void AboutShowsTheVersions()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				// This message supplies the firmware and DSP versions that About shows.
				face.Send("<endpoint type=\"IT8602\" mode=\"attached\" fw_ver=\"8.2(1.0.0)\" dsp_ver=\"DSP-1.(9.0.0)\"/>");
				string core = null, dsp = null, gui = null;
				// The timer must start before Tray.About, since the asserts after that call need
				// the labels already read, and the timer also closes the dialog.
				Timer look = new Timer();
				look.Interval = 100;
				look.Tick += delegate {
					About about = Application.OpenForms.OfType<About>().FirstOrDefault();
					if (about == null || !about.Visible) return;
					// Stopping first keeps a later tick from reading a dialog that is being
					// closed.
					look.Stop();
					core = about.Controls["labelVersionCore"].Text;
					dsp = about.Controls["labelVersionDSP"].Text;
					gui = about.Controls["labelVersionGUI"].Text;
					about.Close();
				};
				look.Start();
				Tray(face).About(null, EventArgs.Empty);
				Assert.Equal("8.2(1.0.0)", core);
				Assert.Equal("DSP-1.(9.0.0)", dsp);
				// The GUI version is the main program assembly's informational version.
				Assert.Equal(((System.Reflection.AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(typeof(MainForm).Assembly,
					typeof(System.Reflection.AssemblyInformationalVersionAttribute))).InformationalVersion, gui);
			}
		}
	}

	public class TrayRuleTests
	{
		[Fact]
		public void ARingingLineBringsTheWindowBackFromTheTray()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				// What minimizing the window does (a window manager is needed to minimize for real).
				face.Tray.MinimizeToTray();
				Assert.False(face.Form.Visible);
				// A green lamp on F2 with ipm B restores a window hidden in the tray, so the loop
				// is pumped until it shows.
				face.Engine.Send("<lamp id=\"F2\" ipm=\"B\" color=\"green\"/>");
				Assert.True(TestEnv.PumpUntil(() => face.Form.Visible));
				Assert.Equal(FormWindowState.Normal, face.Form.WindowState);
			}
		}

		[Fact]
		public void ALockedSessionDisconnectsUntilUnlocked()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				WindowsSessionNotifier notifier = TestEnv.Field<WindowsSessionNotifier>(face.Form, "sessionNotifier");
				// The private OnSessionChange is invoked by reflection to imitate the system's
				// lock and unlock notices.
				System.Reflection.MethodInfo raise = typeof(WindowsSessionNotifier).GetMethod("OnSessionChange", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				raise.Invoke(notifier, new object[] { WindowsSessionEvent.SessionLock });
				// Locking sends a disconnect and waits for the system; unlocking asks for the
				// configuration again.
				Assert.Equal("<disconnect/>", face.Engine.Receive());
				Assert.Equal(ConnectionState.waitingForOSOnly, face.Form.Status);
				raise.Invoke(notifier, new object[] { WindowsSessionEvent.SessionUnlock });
				Assert.Equal("<get_is_configured/>", face.Engine.Receive());
				Assert.Equal(ConnectionState.waitingForConfigOK, face.Form.Status);
				// A notice that comes before anyone listens is dropped.
				using (WindowsSessionNotifier early = new WindowsSessionNotifier())
					raise.Invoke(early, new object[] { WindowsSessionEvent.SessionLock });
			}
		}
	}
}
