/*
 * The banner at the top of a wizard page or audio dialog: a bold title and a subtitle under it on
 * the window colour, with an etched line along its bottom edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
	public class WizardBanner : UserControl
	{
		private string title = "";
		private string subtitle = "";

		public WizardBanner()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
		}

		public string Title
		{
			get { return title; }
			set { title = value; Invalidate(); }
		}

		public string Subtitle
		{
			get { return subtitle; }
			set { subtitle = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Font bold = new Font(Font, FontStyle.Bold))
			{
				e.Graphics.DrawString(title, bold, SystemBrushes.WindowText, 16, 12);
				RectangleF sub = new RectangleF(32, 16 + bold.Height, Width - 48, Height - 20 - bold.Height);
				e.Graphics.DrawString(subtitle, Font, SystemBrushes.WindowText, sub);
			}
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Etched, Border3DSide.Bottom);
		}
	}
}
