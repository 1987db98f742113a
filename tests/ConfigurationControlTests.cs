/*
 * The configuration controls on their own: a value row made as the Status dialog makes it, and an
 * IP address that the engine marks not modifiable.
 */
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using CallaTor.SoftPhone.GUI.ConfigurationControl;
using Xunit;

namespace Tests
{
	public class ConfigurationControlTests
	{
		[Fact]
		public void AModifiableStatusRowShowsItsError()
		{
			using (Form host = new Form())
			{
				GenericText row = new GenericText();
				TextBox other = new TextBox();
				host.Controls.Add(row);
				host.Controls.Add(other);
				row.ParmID = "EXTENSION";
				row.ParmValue = "201";
				row.ParmModifiable = true;
				host.Show();
				TextBox value = TestEnv.Find<TextBox>(row, "parmValue");
				value.Focus();
				value.Text = " ";
				other.Focus();
				Assert.True(TestEnv.PumpUntil(() => other.Focused));
				Assert.Equal("This field cannot be empty!", TestEnv.Field<ErrorProvider>(row, "errorProvider").GetError(value));
			}
		}

		[Fact]
		public void CtrlVLeavesAReadOnlyAddressAlone()
		{
			using (Form host = new Form())
			{
				IPAddress address = new IPAddress(new ErrorProvider(), new Hashtable(), new Hashtable());
				host.Controls.Add(address);
				address.ParmID = "CC_SRV_SEC_IP";
				address.ParmValue = "0.0.0.0";
				address.ParmModifiable = false;
				host.Show();
				Clipboard.SetText("10.0.0.9");
				// Ctrl+V, as the box's key press.
				typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(TestEnv.Find<CustomTextBox>(address, "serverIPAddr1_tbx"), new object[] { new KeyPressEventArgs((char)22) });
				Application.DoEvents();
				Assert.Equal("0.0.0.0", address.ParmValue);
			}
		}
	}
}
