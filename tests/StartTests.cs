/*
 * The program's start: the main window opens with the preferences loaded, and closing it saves
 * them with the window's place.
 */
using System.IO;
using CallaTor.SoftPhone.GUI;
using CydeLia;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowOpensWithPreferencesAndSavesItsPlaceOnClose()
		{
			MainForm form = new MainForm();
			form.Show();
			Assert.True(TestEnv.PumpUntil(() => form.Visible));
			Assert.True(File.Exists(Path.Combine(TestEnv.PrefDir, "appPreferences.xml")));
			Assert.Equal(AppPref.AllowedEchoAlgorithms[1], form.appPref.echoAlgorithm);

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
