/*
 * Stand-in for the ColorProgressBar control, a third-party progress bar in the colours the caller
 * chooses, with only the members the wizard's level meters use: a bar filled in BarColor from the
 * left, as far as Value lies between Minimum and Maximum, inside a one-pixel BorderColor frame on
 * the control's BackColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorProgressBar
{
	public class ColorProgressBar : Control
	{
		public enum FillStyles { Solid }

		private Color barColor = Color.Blue;
		private Color borderColor = Color.Black;
		private int minimum = 0, maximum = 100, value = 0;

		public ColorProgressBar()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		public Color BarColor { get { return barColor; } set { barColor = value; Invalidate(); } }
		public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }
		public FillStyles FillStyle { get; set; }
		public int Minimum { get { return minimum; } set { minimum = value; Invalidate(); } }
		public int Maximum { get { return maximum; } set { maximum = value; Invalidate(); } }
		public int Step { get; set; }

		public int Value
		{
			get { return value; }
			set { this.value = value; Invalidate(); }
		}

		/// <summary>Empties the bar.</summary>
		public void Clear()
		{
			Value = minimum;
		}

		/// <summary>Moves the bar to the position, no further than Maximum.</summary>
		public void SetPos(int pos)
		{
			Value = Math.Min(pos, maximum);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int range = maximum - minimum;
			int filled = range <= 0 ? 0 : (Width - 2) * Math.Max(0, Math.Min(value - minimum, range)) / range;
			using (Brush bar = new SolidBrush(barColor))
				e.Graphics.FillRectangle(bar, 1, 1, filled, Height - 2);
			using (Pen border = new Pen(borderColor))
				e.Graphics.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
		}
	}
}
