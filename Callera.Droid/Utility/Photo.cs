using Android.Graphics;

using File = Java.IO.File;

namespace Callera.Droid
{
	/// <summary>
	/// Picture state the add-product screen keeps between starting the camera or gallery and
	/// handling its result.
	/// </summary>
	public static class Photo
	{
		public static File _dir;
		public static File _originalphoto;
		public static Bitmap bitmap;
		public static System.IO.FileStream _compressedbitmap;
	}
}
