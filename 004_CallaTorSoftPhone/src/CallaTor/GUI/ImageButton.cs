/*
 * A button drawn from four images: up, down (pressed), mouse over and disabled. The shown image
 * follows the mouse and the enabled state, and the control's Region is cut from the up image's
 * opaque pixels, so only the drawn part of the button takes clicks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CallaTor.GUI
{
	public class ImageButton : Control
	{
		[DllImport("infologwrapper.dll")]
		public static extern void LogMsg(LogErrEnum.ErrorLogType level, string msg);

		private Image upImage;
		private Image downImage;
		private Image mouseOverImage;
		private Image disabledImage;
		private bool mouseOver;

		public ImageButton()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
			BackgroundImageLayout = ImageLayout.None;
		}

		/// <summary>
		/// The Region is set before the size, so a subclass that reads Region in OnSizeChanged
		/// already finds it.
		/// </summary>
		public void SetImages(Image up, Image down, Image mouseOverImg, Image disabled)
		{
			upImage = up;
			downImage = down;
			mouseOverImage = mouseOverImg;
			disabledImage = disabled;
			Region = RegionFromImage(up);
			Size = up.Size;
			ShowImage(CurrentImage());
		}

		/// <summary>The image shown while the button is held down.</summary>
		public Image PressedImage
		{
			get { return downImage; }
		}

		private Image CurrentImage()
		{
			if (!Enabled) return disabledImage;
			return mouseOver ? mouseOverImage : upImage;
		}

		private void ShowImage(Image image)
		{
			if (BackgroundImage != image)
			{
				BackgroundImage = image;
				Invalidate();
			}
		}

		private static Region RegionFromImage(Image image)
		{
			Bitmap bitmap = new Bitmap(image);
			GraphicsPath path = new GraphicsPath();
			for (int y = 0; y < bitmap.Height; y++)
			{
				int start = -1;
				for (int x = 0; x <= bitmap.Width; x++)
				{
					bool opaque = x < bitmap.Width && bitmap.GetPixel(x, y).A > 0;
					if (opaque && start < 0) start = x;
					if (!opaque && start >= 0)
					{
						path.AddRectangle(new Rectangle(start, y, x - start, 1));
						start = -1;
					}
				}
			}
			bitmap.Dispose();
			return new Region(path);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			ShowImage(CurrentImage());
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			mouseOver = true;
			ShowImage(CurrentImage());
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			mouseOver = false;
			ShowImage(CurrentImage());
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left) ShowImage(downImage);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			ShowImage(CurrentImage());
		}
	}
}
