/*
 * Audio devices: connecting asks the engine for the saved interface and its reply confirms it, a
 * reply naming other devices is retried up to the limit, the Advanced audio dialog stores the three
 * devices, and Options' OK with Custom sends the custom command. Finding a card by its name leaves no
 * other card's mixer open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CallaTor.SoftPhone.GUI;
using CallaTor.Win32;
using CydeLia;
using Xunit;

namespace Tests
{
	public class AudioDeviceTests
	{
		private const string Card = "Stand-in Sound Card", SecondCard = "Stand-in USB Audio";

		/// <summary>Saves the card as the interface again, which an earlier test may have changed.</summary>
		private static void SaveInterface()
		{
			AppPref pref = new AppPref();
			pref.openPreferences();
			TestEnv.SaveAudioInterface(pref);
		}

		/// <summary>Runs the action on an event of the main window's device manager.</summary>
		private static void On(MainForm form, string name, Action action)
		{
			object manager = TestEnv.Field<object>(form, "audioDevices");
			manager.GetType().GetEvent(name).AddEventHandler(manager, (EventHandler)delegate { action(); });
		}

		/// <summary>The next command, while the window handles the engine's replies.</summary>
		private static string Next(UdpPeer engine)
		{
			Assert.True(TestEnv.PumpUntil(() => engine.Client.Available > 0));
			return engine.Receive();
		}

		private static string Reply(string device)
		{
			return "<audio_device_evt primary_device=\"" + device + "\" headset_device=\"\" active_device=\"primary_device\"/>";
		}

		/// <summary>
		/// How many mixer handles are held open, plus a constant: the stand-in hands out the lowest
		/// free handle, so the last of a row of fresh handles lies one higher for each one held.
		/// </summary>
		private static int OpenMixers()
		{
			int[] row = new int[16];
			for (int i = 0; i < row.Length; i++) AudioMixerHelper.MixerOpen(out row[i], 0, IntPtr.Zero);
			foreach (int handle in row) AudioMixerHelper.MixerClose(handle);
			return row.Max() - row.Length;
		}

		/// <summary>Calls a static method of the device manager.</summary>
		private static object CallManager(string method, params object[] args)
		{
			return typeof(MainForm).Assembly.GetType("CallaTor.SoftPhone.AudioDeviceManager").GetMethod(method).Invoke(null, args);
		}

		[Fact]
		public void ConnectingAsksForTheSavedInterfaceAndTheReplyConfirmsIt()
		{
			// The second card, so that a device found by the wrong index or name would show.
			AppPref pref = new AppPref();
			pref.openPreferences();
			pref.systemAudioInterface = SecondCard;
			pref.savePreferences();
			using (FaceOnPeer face = new FaceOnPeer())
			{
				Assert.StartsWith("<audio_device_cmd pri_device_id=\"" + SecondCard + "\"", face.DeviceCommand);
				Assert.Contains("active_device=\"primary_device\"", face.DeviceCommand);
				bool confirmed = false;
				On(face.Form, "DeviceAcquisitionSucceeded", () => confirmed = true);
				face.Engine.Send(Reply(SecondCard));
				Assert.True(TestEnv.PumpUntil(() => confirmed));
			}
		}

		[Fact]
		public void AReplyNamingAnotherDeviceIsRetriedUpToTheLimit()
		{
			SaveInterface();
			using (FaceOnPeer face = new FaceOnPeer())
			{
				int failed = 0;
				On(face.Form, "DeviceAcquisitionFailed", () => failed++);
				for (int retry = 0; retry < 3; retry++)
				{
					face.Engine.Send(Reply("Other Card"));
					Assert.Equal(face.DeviceCommand, Next(face.Engine));
				}
				face.Engine.Send(Reply("Other Card"));
				Assert.True(TestEnv.PumpUntil(() => failed == 1));
				Assert.Equal(0, face.Engine.Client.Available);
			}
		}

		[Fact]
		public void FindingACardByNameLeavesNoMixerOpen()
		{
			int open = OpenMixers();
			Assert.Equal(1, CallManager("FindMixerIdByName", SecondCard));
			Assert.Equal(-1, CallManager("FindMixerIdByName", "Other Card"));
			Assert.Equal(open, OpenMixers());
		}

		[Fact]
		public void TheAdvancedAudioDialogStoresTheThreeDevices()
		{
			AppPref pref = new AppPref();
			pref.openPreferences();
			pref.audioInInterface = pref.audioOutInterface = pref.ringOutInterface = "";
			using (OptionsAdvancedAudioInterface dialog = new OptionsAdvancedAudioInterface(pref, null))
			{
				Assert.Equal(0, dialog.LoadAudioDevices());
				dialog.Show();
				TestEnv.Find<Button>(dialog, "save_btn").PerformClick();
			}
			Assert.Equal(new[] { Card, Card, Card }, new[] { pref.audioInInterface, pref.audioOutInterface, pref.ringOutInterface });
		}

		[Fact]
		public void OptionsOkWithCustomSendsTheCustomCommand()
		{
			using (FaceOnPeer face = new FaceOnPeer())
			{
				AppPref pref = face.Form.appPref;
				pref.audioInInterface = pref.audioOutInterface = pref.ringOutInterface = "";
				bool stored = false;
				TestEnv.WhenShown<Options>(o => {
					TestEnv.Find<TabControl>(o, "tabControl").SelectedTab = TestEnv.Find<TabPage>(o, "other_tab");
					TestEnv.Find<ComboBox>(o, "audioInterface_ddb").SelectedItem = "Custom";
					TestEnv.WhenShown<OptionsAdvancedAudioInterface>(d => {
						TestEnv.Find<Button>(d, "save_btn").PerformClick();
						return true;
					});
					TestEnv.Find<Button>(o, "customedBtn").PerformClick();
					// Without the three devices OK would refuse Custom with a message.
					stored = pref.ringOutInterface == Card;
					if (stored) TestEnv.Find<Button>(o, "okay_btn").PerformClick(); else o.Close();
					return true;
				});
				face.Tray.Configure(null, EventArgs.Empty);
				Assert.True(stored);
				Assert.Equal("<get_cfg_info/>", face.Engine.Receive());
				Assert.StartsWith("<audio_device_cmd win_device_id=\"" + Card + "\" waveout_device_id=\"" + Card + "\" ringot_device=\"" + Card +
					"\" active_device=\"primary_device\"", face.Engine.Receive());
			}
		}
	}
}
