/*
 * The configuration wizard: the sheet walks its four pages with Next and Back and disposes them
 * when it closes, a bad e-mail keeps Next disabled, and the speaker and microphone pages follow the
 * devices' volume and mute and the microphone's Record, Stop and Play on the window thread.
 */
using System.Linq;
using System.Windows.Forms;
using CallaTor.SoftPhone.GUI;
using CallaTor.SoftPhone.GUI.ConfigurationWizard;
using CydeLia;
using Xunit;

namespace Tests
{
	public class WizardTests
	{
		/// <summary>The wizard the main window runs on a first run, shown.</summary>
		private static WizardSheet ShowWizard()
		{
			AppPref pref = new AppPref();
			pref.openPreferences();
			// A sound card, not Custom, which an earlier test may have saved and which loads no mixer.
			TestEnv.SaveAudioInterface(pref);
			WizardSheet wizard = new WizardSheet(new ApplicationSettingsPage(pref), new SpeakerSetupPage(pref), new MicrophoneSetupPage(pref), new CompletePage(pref));
			wizard.Show();
			return wizard;
		}

		private static Button Button(WizardSheet wizard, string name)
		{
			return TestEnv.Field<Button>(wizard, name);
		}

		[Fact]
		public void TheSheetWalksTheFourPagesWithNextAndBackAndDisposesThemOnClose()
		{
			WizardSheet wizard = ShowWizard();
			WizardBasePage[] pages = TestEnv.Field<WizardBasePage[]>(wizard, "pages");
			System.Type[] order = { typeof(ApplicationSettingsPage), typeof(SpeakerSetupPage), typeof(MicrophoneSetupPage), typeof(CompletePage) };
			Assert.IsType(order[0], pages.Single(p => p.Visible));
			Assert.False(Button(wizard, "backButton").Enabled);
			for (int i = 1; i < 4; i++)
			{
				Button(wizard, "nextButton").PerformClick();
				Assert.IsType(order[i], pages.Single(p => p.Visible));
			}
			Assert.False(Button(wizard, "nextButton").Enabled);
			Assert.True(Button(wizard, "finishButton").Enabled);
			for (int i = 2; i >= 0; i--)
			{
				Button(wizard, "backButton").PerformClick();
				Assert.IsType(order[i], pages.Single(p => p.Visible));
			}
			wizard.Close();
			Assert.True(pages.All(p => p.IsDisposed));
			Assert.Null(TestEnv.Field<System.Threading.Thread>(pages[1], "spkThread"));
		}

		[Fact]
		public void ABadEmailKeepsNextDisabled()
		{
			using (WizardSheet wizard = ShowWizard())
			{
				TextBox email = TestEnv.Find<TextBox>(wizard, "email_tbx");
				email.Text = "help@example";
				wizard.ValidateChildren();
				Assert.False(Button(wizard, "nextButton").Enabled);
				email.Text = "help@example.com";
				wizard.ValidateChildren();
				Assert.True(Button(wizard, "nextButton").Enabled);
				wizard.Close();
			}
		}

		[Fact]
		public void TheSetupPagesFollowTheDevicesAndThePlaybackOnTheWindowThread()
		{
			// The check that Windows makes under a debugger: a control touched from another thread throws.
			Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				using (WizardSheet wizard = ShowWizard())
				{
					Button(wizard, "nextButton").PerformClick();
					SpeakerSetupPage.SetSpeakerVolume(200);
					SelAudioDeviceInfo.Instance().setSpkMute(1);
					Assert.True(TestEnv.PumpUntil(() => TestEnv.Find<TrackBar>(wizard, "spkVolAdjustBar").Value == 200 && TestEnv.Find<CheckBox>(wizard, "muteChkBox").Checked));
					Button(wizard, "nextButton").PerformClick();
					SelAudioDeviceInfo.Instance().setMicMute(1);
					CheckBox mute = TestEnv.Find<CheckBox>(wizard, "micMuteChkBox");
					Assert.True(TestEnv.PumpUntil(() => mute.Checked && mute.Enabled));
					SelAudioDeviceInfo.Instance().setSpkMute(0);
					SelAudioDeviceInfo.Instance().setMicMute(0);
					Button record = TestEnv.Find<Button>(wizard, "recordBtn"), stop = TestEnv.Find<Button>(wizard, "stopBtn"), play = TestEnv.Find<Button>(wizard, "playBtn");
					record.PerformClick();
					System.Threading.Thread.Sleep(300);
					stop.PerformClick();
					Assert.True(record.Enabled && play.Enabled && !stop.Enabled);
					play.PerformClick();
					Assert.True(stop.Enabled && !play.Enabled);
					Assert.True(TestEnv.PumpUntil(() => record.Enabled && play.Enabled && !stop.Enabled));
					wizard.Close();
				}
			}
			finally
			{
				Control.CheckForIllegalCrossThreadCalls = false;
				SpeakerSetupPage.SetSpeakerVolume(127);
			}
		}
	}
}
