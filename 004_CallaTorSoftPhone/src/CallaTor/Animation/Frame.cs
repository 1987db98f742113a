/*
 * Pairs an animation bitmap with how long it is shown; both can be changed after construction.
 */
using System.Drawing;
namespace CallaTor.Animation
{
	public class Frame
	{
		public Frame(Bitmap image, long showTime)
		{
			this.image = image;
			time = showTime;
		}
		
		private Bitmap image = null;
		public  Bitmap	Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
			}
		}
		public long	ShowTime 
		{
			get
			{
				return time;
			}
			set
			{
				time = value;
			}
		}
		private long time;
	}

}
