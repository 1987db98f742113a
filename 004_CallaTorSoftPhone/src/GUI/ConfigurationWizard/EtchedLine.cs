/*
 * A thin control that draws an etched line along its top or bottom edge, to set a part of a dialog
 * off from the rest.
 */
using System.Windows.Forms;

namespace Wizard.Controls
{
	public enum EtchEdge
	{
		Top,
		Bottom
	}

	public class EtchedLine : Control
	{
		private EtchEdge edge = EtchEdge.Top;

		public EtchedLine()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public EtchEdge Edge
		{
			get { return edge; }
			set { edge = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Etched,
				edge == EtchEdge.Top ? Border3DSide.Top : Border3DSide.Bottom);
		}
	}
}
