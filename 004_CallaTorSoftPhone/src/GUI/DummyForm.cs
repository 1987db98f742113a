/*
 * Gives an invisible form, clipped to an empty region, that closes itself once activated.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CallaTor.SoftPhone.GUI
{
	public class DummyForm : System.Windows.Forms.Form
	{
		public DummyForm()
		{
			Region = new Region(new Rectangle(0, 0, 0, 0));
		}

		protected override void OnActivated(EventArgs e)
		{
			Close();
		}
	}
}
