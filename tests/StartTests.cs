/*
 * The program's start: on a first run the configuration wizard sets the audio up, the main window
 * opens with the preferences loaded and connects, and closing it saves them with the window's place.
 */
using System.IO;
using System.Windows.Forms;
using CallaTor.SoftPhone;
using CallaTor.SoftPhone.GUI;
using CallaTor.SoftPhone.GUI.ConfigurationWizard;
using CydeLia;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowOpensWithPreferencesAndSavesItsPlaceOnClose()
		{
			// A first run: the wizard comes first, and its Finish saves the interface chosen.
			File.Delete(Path.Combine(TestEnv.PrefDir, "appPreferences.xml"));
			MainForm form = new MainForm();
			TestEnv.WhenShown<WizardSheet>(wizard => {
				foreach (string button in new[] { "nextButton", "nextButton", "nextButton", "finishButton" })
					TestEnv.Field<Button>(wizard, button).PerformClick();
				return true;
			});
			bool connecting = false;
			form.StatusChanged += delegate { connecting |= form.Status == ConnectionState.waitingForConfigOK; };
			form.Show();
			Assert.True(TestEnv.PumpUntil(() => form.Visible));
			Assert.True(File.Exists(Path.Combine(TestEnv.PrefDir, "appPreferences.xml")));
			Assert.Equal(AppPref.AllowedEchoAlgorithms[1], form.appPref.echoAlgorithm);
			AppPref saved = new AppPref();
			saved.openPreferences();
			Assert.Equal("Stand-in Sound Card", saved.systemAudioInterface);
			Assert.True(connecting);

			form.Location = new System.Drawing.Point(40, 30);
			form.Close();

			AppPref reread = new AppPref();
			reread.openPreferences();
			Assert.Equal(40, reread.lastLocationXpos);
			Assert.Equal(30, reread.lastLocationYpos);
		}

		[Fact]
		public void AWindowOffTheScreenIsBroughtBack()
		{
			MainForm form = new MainForm();
			form.Location = new System.Drawing.Point(5000, -3000);
			form.MakeSureFormIsOnScreen();
			System.Drawing.Rectangle area = System.Windows.Forms.Screen.GetWorkingArea(form);
			Assert.True(area.Contains(form.Bounds));
			form.Dispose();
		}
	}
}
