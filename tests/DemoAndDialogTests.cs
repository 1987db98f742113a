/*
 * Demo mode: the GUIonly form's boxes drive the phone face without an engine.
 */
using System.Linq;
using System.Windows.Forms;
using CallaTor.SoftPhone;
using CallaTor.SoftPhone.GUI;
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

	}
}
