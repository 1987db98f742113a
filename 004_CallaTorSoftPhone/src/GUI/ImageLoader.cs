/*
 * Loads bitmaps embedded in this assembly under a fixed resource prefix, and defines simple pairs
 * that tie an object key to an image file name or a screen location.
 */
using System.Drawing;
using System.Reflection;
using System.IO;

namespace CallaTor.SoftPhone.GUI
{
	public sealed class ImageLoader
    {
		private const string pre = "CallaTor.SoftPhone.GUI.Images.";
		private static Assembly thisExe;

		private ImageLoader() 
		{
		}

		public static void LoadImage(out  Image i, string name) 
		{
			// The assembly is looked up once and cached; name is appended to the prefix, so
			// "a.png" reads "CallaTor.SoftPhone.GUI.Images.a.png".
			if (null == thisExe)
				thisExe = System.Reflection.Assembly.GetExecutingAssembly();

			Stream str = thisExe.GetManifestResourceStream(pre + name);
			i = new Bitmap(str);
		}
	}

	public class ImageLabel
	{
		public object id;
		public string fn;
		public ImageLabel(object id, string fn)
		{
			this.id = id;
			this.fn = fn;
		}
	}

	public class LocationLabel
	{
		public object id;
		public Point location;
		public LocationLabel(object id, Point loc)
		{
			this.id = id;
			this.location = loc;
		}
	}
}
