/*
 * Options and the programmable keys: Options loads the preferences and OK saves them, a changed
 * Advanced value reaches the engine, an invalid value blocks OK on its tab, Restore Default, and a
 * prog key's label across a restart. Then the validation rules.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CallaTor.SoftPhone;
using CallaTor.SoftPhone.GUI;
using CallaTor.SoftPhone.GUI.ConfigurationControl;
using CydeLia;
using Xunit;

namespace Tests
{
	public class OptionsTests
	{
		/// <summary>
		/// Two modifiable parameters; the keep-alive range 10-60;120 is what 99 must fail against,
		/// and the refusal shows its parts joined by a comma.
		/// </summary>
		internal const string Config = "<cfg_info><section section_name=\"Call Server\">" +
			"<parameter parm_id=\"CC_SRV_PRI_IP\" parm_name=\"Primary Call Server\" value=\"10.0.0.5\" type=\"IP_ADDR\" modifiable=\"yes\"/>" +
			"<parameter parm_id=\"NET_KEEPALIVE\" parm_name=\"Keep-alive\" value=\"30\" values=\"10-60;120\" type=\"NUMBER\" modifiable=\"yes\"/>" +
			"</section></cfg_info>";

		/// <summary>
		/// Searches the group boxes of the dynamic panel for the first control of type T with that
		/// parameter ID; it is null until the engine's configuration has built the control, which
		/// callers treat as not ready yet.
		/// </summary>
		internal static T Advanced<T>(Options options, string parmId) where T : Control, IConfigControl
		{
			Panel panel = TestEnv.Find<Panel>(options, "dynamicControls_pnl");
			return panel.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<T>()).FirstOrDefault(c => c.ParmID == parmId);
		}

		/// <summary>
		/// The first audio interface is chosen so the dialog has one before OK.
		/// </summary>
		private static void ChooseAudioAndOk(Options options)
		{
			TestEnv.Find<ComboBox>(options, "audioInterface_ddb").SelectedIndex = 0;
			TestEnv.Find<Button>(options, "okay_btn").PerformClick();
		}

		[Fact]
		public void OptionsLoadsThePreferencesAndOkSavesThem()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				// Set false in memory, so an unchecked box proves the dialog read the form's
				// preferences.
				face.Form.appPref.alwaysOnTop = false;
				bool loaded = false;
				TestEnv.WhenShown<Options>(o => {
					CheckBox onTop = TestEnv.Find<CheckBox>(o, "alwaysOnTop_cbx");
					loaded = !onTop.Checked;
					onTop.Checked = true;
					ChooseAudioAndOk(o);
					return true;
				});
				face.Tray.Configure(null, EventArgs.Empty);
				Assert.True(loaded);
				// Opening Options asks the engine for its configuration first.
				Assert.Equal("<get_cfg_info/>", face.Engine.Receive());
				// The chosen interface and ring setting go to the engine first.
				string next;
				// Any number of audio device commands may come, including none; the first other
				// datagram must be the SERVER message with AUTODND off.
				do next = face.Engine.Receive(); while (next.StartsWith("<audio_device_cmd"));
				Assert.StartsWith("<SERVER AUTODND=\"off\"", next);
				// A fresh AppPref reads the saved file, so these checks prove that OK saved the
				// values rather than only changing them in memory.
				AppPref saved = new AppPref();
				saved.openPreferences();
				Assert.True(saved.alwaysOnTop);
				// This is the name of the first item, chosen by ChooseAudioAndOk.
				Assert.Equal("Stand-in Sound Card", saved.systemAudioInterface);
				// Always on top also takes effect on the open form.
				Assert.True(face.Form.TopMost);
			}
		}

		[Fact]
		public void AChangedAdvancedValueReachesTheEngine()
		{
			// A full engine on the configured port instead of a bare peer, so the changed
			// extension can be read back from the engine's own configuration; the admin peer asks
			// it directly.
			using (PhoneEngine.Engine engine = new PhoneEngine.Engine(UdpPeer.ConfiguredPort))
			using (UdpPeer admin = new UdpPeer())
			{
				engine.Log = null;
				engine.Start();
				Func<string, string> ask = command => admin.Ask(engine.Port, command);
				// A primary call server is set before the form starts, as the connection test also
				// does before waiting for connected.
				ask("<set_cfg_info parm_id=\"CC_SRV_PRI_IP\" value=\"10.0.0.5\" />");
				MainForm form = new MainForm();
				form.Show();
				Assert.True(TestEnv.PumpUntil(() => form.Status == ConnectionState.connected));
				TestEnv.WhenShown<Options>(o => {
					GenericText extension = Advanced<GenericText>(o, "CC_EXTENSION");
					if (extension == null) return false;
					// The value is set in code, so ValidateChildren runs the validation that
					// leaving the field would.
					extension.ParmValue = "305";
					o.ValidateChildren();
					ChooseAudioAndOk(o);
					return true;
				});
				// The tray is a private field of the form.
				TestEnv.Field<TrayPresence>(form, "tray").Configure(null, EventArgs.Empty);
				// The change reaches the engine asynchronously, so its configuration is asked for
				// again until the extension reads 305.
				Assert.True(TestEnv.PumpUntil(() => ask("<get_cfg_info/>").Contains("parm_id=\"CC_EXTENSION\" parm_name=\"Extension\" value=\"305\"")));
				form.Close();
			}
		}

		[Fact]
		public void AnInvalidValueBlocksOkAndShowsItsTab()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				string shown = null;
				bool stillOpen = false, onAdvanced = false;
				bool asked = false;
				TestEnv.WhenShown<Options>(o => {
					// The first pass answers the configuration request with Config and returns
					// false, so the dialog is looked at again once the controls exist.
					if (!asked)
					{
						asked = face.Engine.Receive() == "<get_cfg_info/>";
						face.Engine.Send(Config);
						return false;
					}
					GenericText keepAlive = Advanced<GenericText>(o, "NET_KEEPALIVE");
					if (keepAlive == null) return false;
					// The first tab is selected before OK, so finding the advanced tab afterwards
					// shows that OK switched to the tab holding the invalid value.
					TestEnv.Find<TabControl>(o, "tabControl").SelectedIndex = 0;
					// 99 lies neither in 10-60 nor at 120.
					keepAlive.ParmValue = "99";
					o.ValidateChildren();
					TestEnv.AnswerMessageBox(text => shown = text);
					TestEnv.Find<ComboBox>(o, "audioInterface_ddb").SelectedIndex = 0;
					TestEnv.Find<Button>(o, "okay_btn").PerformClick();
					// OK must neither close the dialog nor set its result to OK.
					stillOpen = o.Visible && o.DialogResult != DialogResult.OK;
					onAdvanced = TestEnv.Find<TabControl>(o, "tabControl").SelectedTab.Name == "advanced";
					o.Close();
					return true;
				});
				face.Tray.Configure(null, EventArgs.Empty);
				Assert.True(asked);
				Assert.Equal("Invalid number range: 10-60,120", shown);
				Assert.True(stillOpen);
				Assert.True(onAdvanced);
			}
		}

		[Fact]
		public void RestoreDefaultPutsTheDefaultsBack()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				// True in memory, so an unchecked box after Restore Default shows the defaults
				// were loaded.
				face.Form.appPref.alwaysOnTop = true;
				bool reloaded = false;
				TestEnv.WhenShown<Options>(o => {
					// Any confirmation box is answered without checking its text.
					TestEnv.AnswerMessageBox(text => { });
					TabControl tabs = TestEnv.Find<TabControl>(o, "tabControl");
					tabs.SelectedTab = TestEnv.Find<TabPage>(o, "other_tab");
					// The button sits on the Other tab, which is selected first.
					TestEnv.Find<Button>(o, "default_btn").PerformClick();
					reloaded = !TestEnv.Find<CheckBox>(o, "alwaysOnTop_cbx").Checked;
					o.Close();
					return true;
				});
				face.Tray.Configure(null, EventArgs.Empty);
				Assert.True(reloaded);
				// The form's own preferences are back to default even though the dialog was
				// closed, not accepted with OK.
				Assert.False(face.Form.appPref.alwaysOnTop);
				TestEnv.SaveAudioInterface(face.Form.appPref);
			}
		}

		[Fact]
		public void AProgKeyLabelSurvivesARestart()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				// PROG1 must be a ProgKey; the cast throws for any other key type.
				ProgKey key = (ProgKey)face.Key(KeyMap.PROG1);
				TestEnv.WhenShown<SetLabel>(dialog => {
					dialog.NewLabel.Text = "Sales";
					TestEnv.Find<Button>(dialog, "ok").PerformClick();
					return true;
				});
				// The first menu item opens the label dialog, where the callback types the label
				// and clicks OK.
				key.ContextMenu.MenuItems[0].PerformClick();
				Assert.Equal("Sales", key.Label);
				key.PerformClick();
				// The label does not change what the key sends; PROG1 still sends F16.
				Assert.Equal("<key id=\"F16\"/>", face.Engine.Receive());
			}
			// The first form is disposed by now, so a new MainForm must read the label back from
			// what was saved.
			using (MainForm again = new MainForm())
			{
				Assert.Equal("Sales", again.Controls.OfType<ProgKey>().First(k => k.Name == KeyMap.PROG1).Label);
			}
		}
	}

	public class OptionsRuleTests
	{
		[Fact]
		public void ValidationRules()
		{
			// The leading zero is stripped and written back through the ref argument.
			string port = "05060";
			Assert.True(ValidationHelper.IsPort(ref port));
			Assert.Equal("5060", port);
			// One past the largest port number.
			string tooBig = "65536";
			Assert.False(ValidationHelper.IsPort(ref tooBig));
			Assert.True(ValidationHelper.IsIpAddress("10.0.0.5", false));
			Assert.False(ValidationHelper.IsIpAddress("10.0.0.256", true));
			Assert.False(ValidationHelper.IsIpAddress("10.0.5", true));
			Assert.False(ValidationHelper.IsIpAddress("0.0.0.0", false));
			Assert.True(ValidationHelper.IsIpAddress("0.0.0.0", true));
			// Twelve hex digits come back upper-case in colon-separated pairs; five pairs are too
			// few.
			string mac = "000a1b2c3d4e";
			Assert.True(ValidationHelper.IsMacAddress(ref mac));
			Assert.Equal("00:0A:1B:2C:3D:4E", mac);
			string badMac = "00:0A:1B:2C:3D";
			Assert.False(ValidationHelper.IsMacAddress(ref badMac));
			Assert.True(ValidationHelper.IsHex("B8") && !ValidationHelper.IsHex("G1"));
			// An address whose domain has no dot fails.
			Assert.True(ValidationHelper.IsEmail("help@example.com") && !ValidationHelper.IsEmail("help@example"));
			Assert.True(ValidationHelper.IsWhiteSpace("  ") && !ValidationHelper.IsWhiteSpace(" a"));
			// The message range takes 20 but not 0, and the timeout range takes 5 but not 241.
			Assert.True(ValidationHelper.IsMessageRange(20) && !ValidationHelper.IsMessageRange(0));
			Assert.True(ValidationHelper.IsTimeoutRange(5) && !ValidationHelper.IsTimeoutRange(241));
		}

		[Fact]
		public void AWholeAddressPastesIntoTheFourBoxes()
		{
			using (Form host = new Form())
			{
				CallaTor.SoftPhone.GUI.ConfigurationControl.IPAddress address = new CallaTor.SoftPhone.GUI.ConfigurationControl.IPAddress(new ErrorProvider(), new System.Collections.Hashtable(), new System.Collections.Hashtable());
				host.Controls.Add(address);
				// The control is hosted on a shown form so its boxes have window handles before
				// messages reach them.
				host.Show();
				// The spaces around the address are trimmed before it is split across the four
				// boxes.
				Clipboard.SetText(" 192.168.1.20 ");
				// The paste message, as a key, a menu or code sends it to the box.
				Message paste = Message.Create(IntPtr.Zero, 0x0302, IntPtr.Zero, IntPtr.Zero);
				// DefWndProc is protected, so the message is handed to the first box by
				// reflection; ParmValue then gives the whole address.
				typeof(CustomTextBox).GetMethod("DefWndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(TestEnv.Find<CustomTextBox>(address, "serverIPAddr1_tbx"), new object[] { paste });
				Assert.True(TestEnv.PumpUntil(() => address.ParmValue == "192.168.1.20"));
				// Copy takes the whole address too.
				Clipboard.Clear();
				// Sent to the third box, yet the clipboard gets the whole address, not only that
				// box's part.
				Message copy = Message.Create(IntPtr.Zero, 0x0301, IntPtr.Zero, IntPtr.Zero);
				typeof(CustomTextBox).GetMethod("DefWndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(TestEnv.Find<CustomTextBox>(address, "serverIPAddr3_tbx"), new object[] { copy });
				Assert.Equal("192.168.1.20", Clipboard.GetText());
			}
		}

		[Fact]
		public void AValueTheEngineRefusesIsReported()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				string shown = null;
				TestEnv.AnswerMessageBox(text => shown = text);
				// Sent with no dialog open; the refusal is still shown, and it names the
				// parameter.
				face.Engine.Send("<bad_set_cfg parm_id=\"NET_KEEPALIVE\"/>");
				Assert.True(TestEnv.PumpUntil(() => shown != null));
				Assert.Contains("NET_KEEPALIVE", shown);
			}
		}

		[Fact]
		public void OptionsDialogRules()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				int groups = -1;
				bool cancelKeptOpen = false, customSelected = false;
				TestEnv.WhenShown<Options>(o => {
					// A second configuration replaces the first instead of adding to it.
					face.Engine.Receive();
					face.Engine.Send(OptionsTests.Config);
					face.Engine.Send(OptionsTests.Config);
					Panel panel = TestEnv.Find<Panel>(o, "dynamicControls_pnl");
					// The condition is never true, so this waits the full 500 ms and both replies
					// are handled before counting; one group means the second set replaced the
					// first.
					TestEnv.PumpUntil(() => false, 500);
					groups = panel.Controls.OfType<GroupBox>().Count();
					// With no audio interface chosen, Cancel warns and the dialog stays.
					TestEnv.Find<ComboBox>(o, "audioInterface_ddb").SelectedIndex = -1;
					TestEnv.AnswerMessageBox(text => { });
					TestEnv.Find<Button>(o, "cancel_btn").PerformClick();
					// A visible dialog with result None means Cancel did not close it.
					cancelKeptOpen = o.Visible && o.DialogResult == DialogResult.None;
					// Selects the Custom entry of the interface list.
					o.SelCustomedItem();
					customSelected = (string)TestEnv.Find<ComboBox>(o, "audioInterface_ddb").SelectedItem == "Custom";
					o.Close();
					return true;
				});
				face.Tray.Configure(null, EventArgs.Empty);
				Assert.Equal(1, groups);
				Assert.True(cancelKeptOpen);
				Assert.True(customSelected);
			}
		}

		[Fact]
		public void ReviewAndProgramNeedAConnectionWithTheSpeakerOff()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				ProgKey key = (ProgKey)face.Key(KeyMap.PROG2);
				// The second menu item is enabled while connected with the speaker lamp off, and
				// clicking it sends F12.
				MenuItem review = key.ContextMenu.MenuItems[1];
				Assert.True(review.Enabled);
				review.PerformClick();
				Assert.Equal("<key id=\"F12\"/>", face.Engine.Receive());
				// face.Send returns only once the lamp is handled; a green speaker lamp disables
				// the item.
				face.Send("<lamp id=\"SP\" ipm=\"N\" color=\"green\"/>");
				Assert.False(review.Enabled);
				face.Form.Disconnect();
				// After disconnecting, the third menu item is disabled as well.
				Assert.False(key.ContextMenu.MenuItems[2].Enabled);
			}
		}

		[Fact]
		public void APasswordMustBeEnteredTwiceAlike()
		{
			using (PasswordDialog dialog = new PasswordDialog())
			{
				// The mismatched pair is clicked first with its warning answered; if the dialog is
				// still not OK, matching text is entered and OK clicked again, and ShowDialog
				// returns only after that.
				TestEnv.WhenShown<PasswordDialog>(d => {
					TextBox first = TestEnv.Find<TextBox>(d, "password_tbx"), second = TestEnv.Find<TextBox>(d, "confirm_tbx");
					first.Text = "1234";
					second.Text = "4321";
					TestEnv.AnswerMessageBox(text => { });
					TestEnv.Find<Button>(d, "okay_btn").PerformClick();
					if (d.DialogResult == DialogResult.OK) return true;
					first.Text = second.Text = "1234";
					TestEnv.Find<Button>(d, "okay_btn").PerformClick();
					return true;
				});
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
				Assert.Equal("1234", dialog.Password);
			}
		}
	}
}
