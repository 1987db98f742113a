/*
 * The support e-mail: from the tray while connected it asks the engine for its debug info and
 * sends the configuration and this machine's adapters (without the zip, whose licence is refused);
 * from Options with no address the mail system refuses it; the freeze folder gets the logs and
 * settings. Sent messages are read from the mail-system stand-in's folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using CallaTor.SoftPhone.Communication;
using CallaTor.SoftPhone.GUI;
using CydeLia;
using Xunit;

namespace Tests
{
	public class EMailTests
	{
		/// <summary>
		/// Folder the sent messages are read from; each file in it is one message.
		/// </summary>
		private static readonly string Outbox = Path.Combine(TestEnv.ConfigHome, "CallaTor Sent Mail");

		/// <summary>
		/// xUnit builds a new instance for each test, so this runs before each one: XDG_DATA_HOME
		/// is pointed at the test configuration home and earlier messages are deleted, which is
		/// what lets the checks below count files and expect exactly one.
		/// </summary>
		public EMailTests()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", TestEnv.ConfigHome);
			if (Directory.Exists(Outbox)) Directory.Delete(Outbox, true);
		}

		[Fact]
		public void TheTrayEmailSendsTheEnginesDebugInfoAndTheAdapters()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				face.Form.appPref.techSupportEmail = "support@example.com";
				// The tray's handler is called directly, with no sender and empty arguments.
				face.Tray.Email(null, EventArgs.Empty);
				// The mail is not written until the engine answers this request, hence the wait
				// after the reply below.
				Assert.Equal("<get_debug_info/>", face.Engine.Receive());
				// One configuration section and one status section; the end of the body shows each
				// parameter as name, colon, two spaces and value, with a blank line between the
				// two sections.
				face.Engine.Send("<get_debug_info><config_info><section section_name=\"Call Server\"><parameter parm_id=\"A\" parm_name=\"Primary Call Server\" value=\"10.0.0.5\" type=\"IP_ADDR\"/></section></config_info>" +
					"<status_info><section section_name=\"Lines\"><parameter parm_id=\"B\" parm_name=\"Line 1\" value=\"Idle\" type=\"TEXT\"/></section></status_info></get_debug_info>");
				// Waits for exactly one file, so a second send would also fail here.
				Assert.True(TestEnv.PumpUntil(() => Directory.Exists(Outbox) && Directory.GetFiles(Outbox).Length == 1));
				string mail = File.ReadAllText(Directory.GetFiles(Outbox)[0]);
				// The header gives the recipient as display name and bracketed address, then the
				// subject, then a blank line before the body.
				Assert.StartsWith("To: support@example.com <support@example.com>\nSubject: CallaTor 8602 Automatic Diagnostics E-mail\n\n", mail);
				Assert.EndsWith("Primary Call Server:  10.0.0.5\n\nLine 1:  Idle\n", mail);
				// Every IPv4 unicast address on every adapter of this machine must appear on its
				// own tab-separated line; other address families are not checked.
				foreach (UnicastIPAddressInformation address in NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses))
				{
					if (address.Address.AddressFamily == AddressFamily.InterNetwork)
						Assert.Contains("IP Address:\t" + address.Address + "\n", mail);
				}
			}
		}

		[Fact]
		public void WithNoAddressOptionsShowsTheMailSystemsRefusal()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				// The dialog is opened from a disconnected form.
				face.Form.Disconnect();
				string shown = null;
				TestEnv.WhenShown<Options>(o => {
					TestEnv.Find<TabControl>(o, "tabControl").SelectedTab = TestEnv.Find<TabPage>(o, "other_tab");
					// An empty box leaves the message with no recipient at all.
					TestEnv.Find<TextBox>(o, "techSupportEmail_tbx").Text = "";
					// Registered before the click so the refusal's text is captured when its box
					// appears.
					TestEnv.AnswerMessageBox(text => shown = text);
					TestEnv.Find<Button>(o, "techSupport_btn").PerformClick();
					o.Close();
					return true;
				});
				face.Tray.Configure(null, EventArgs.Empty);
				Assert.Equal("Automatic Diagnostics E-mail failed: Invalid recipients", shown);
				// Neither a missing folder nor an empty one counts as a sent message.
				Assert.False(Directory.Exists(Outbox) && Directory.GetFiles(Outbox).Any());
			}
		}

		[Fact]
		public void TheFreezeFolderHoldsTheLogsAndSettings()
		{
			// This test builds its own preferences rather than using a form's, so the address must
			// be saved to disk before the e-mail is made.
			AppPref appPref = new AppPref();
			appPref.openPreferences();
			appPref.techSupportEmail = "support@example.com";
			appPref.savePreferences();
			string logs = Path.Combine(TestEnv.PrefDir, "Logs");
			Directory.CreateDirectory(logs);
			// Both a text log and a recording are expected in the freeze folder, so files are not
			// filtered by extension.
			File.WriteAllText(Path.Combine(logs, "log.1"), "a log");
			File.WriteAllText(Path.Combine(logs, "call.pcm"), "a recording");

			// The link is built but never connected; only the files copied into the freeze folder
			// are checked.
			new EMail(new SocketECPComm(System.Configuration.ConfigurationManager.AppSettings["EngineAddress"], UdpPeer.ConfiguredPort, new SyncInvoke()), appPref).GenerateEmail();

			string freeze = Path.Combine(TestEnv.PrefDir, "Current Freeze");
			Assert.Equal("a log", File.ReadAllText(Path.Combine(freeze, "log.1")));
			Assert.Equal("a recording", File.ReadAllText(Path.Combine(freeze, "call.pcm")));
			// Each settings file directly in the preference folder must have a copy with the same
			// name and the same text.
			foreach (string settings in Directory.GetFiles(TestEnv.PrefDir, "*.xml"))
				Assert.Equal(File.ReadAllText(settings), File.ReadAllText(Path.Combine(freeze, Path.GetFileName(settings))));
		}
	}
}
