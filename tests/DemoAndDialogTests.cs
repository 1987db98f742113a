/*
 * Demo mode: the GUIonly form's boxes drive the phone face without an engine. The don't-show-again
 * dialog: a checked box is remembered in the preferences and suppresses the next showing.
 */
using System.Linq;
using System.Windows.Forms;
using CallaTor.SoftPhone;
using CallaTor.SoftPhone.GUI;
using CydeLia;
using Xunit;

namespace Tests
{
	public class DemoAndDialogTests
	{
		[Fact]
		public void DemoBoxesDriveTheDisplayAndTheLamps()
		{
			MainForm form = new MainForm();
			form.StartDemo();
			form.Show();
			GUIonly demo = TestEnv.Field<GUIonly>(form, "demo");
			Assert.True(TestEnv.PumpUntil(() => demo.Visible));
			Assert.Equal(ConnectionState.connected, form.Status);

			demo.Line1.Text = "Demo call";
			demo.Choice2.Text = "XFER";
			demo.Call1OnHold.Checked = true;
			demo.CallRinging.Checked = true;
			demo.DND.Checked = true;
			SixLineDisplay display = form.Controls.OfType<SixLineDisplay>().First();
			Assert.Equal("Demo call", display.Line1);
			Assert.Equal("XFER", display.RHSChoice1);
			// Call 1 holds a call, so the outside call rings on Call 2.
			Assert.Equal(CallKeyFlags.call2, form.RingingCalls);
			Assert.Equal("N", form.Controls.OfType<Key>().First(k => k.Name == KeyMap.CALL1).LampCadence);
			Assert.True(form.InDNDMode);
			form.Close();
		}

		[Fact]
		public void ACheckedBoxSuppressesTheNextShowing()
		{
			AppPref pref = new AppPref();
			pref.openPreferences();
			MessageBoxCheck box = new MessageBoxCheck(pref, "TestMessage");
			box.CurrentButtonStyle = MessageBoxCheck.ButtonStyle.YES_NO;
			TestEnv.WhenShown<MessageBoxCheck>(f => {
				TestEnv.Find<CheckBox>(f, "checkBox1").Checked = true;
				TestEnv.Find<Button>(f, "Button1").PerformClick();
				return true;
			});
			Assert.Equal(DialogResult.No, box.ShowDialog(null));
			pref.savePreferences();

			AppPref reread = new AppPref();
			reread.openPreferences();
			MessageBoxCheck again = new MessageBoxCheck(reread, "TestMessage");
			again.CurrentButtonStyle = MessageBoxCheck.ButtonStyle.YES_NO;
			bool shown = false;
			again.Shown += delegate { shown = true; again.Close(); };
			Assert.Equal(DialogResult.Yes, again.ShowDialog(null));
			Assert.False(shown);
		}
	}
}
