/*
 * The configuration controls on their own: a value row made as the Status dialog makes it.
 */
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
	}
}
