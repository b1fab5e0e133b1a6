using Android.Graphics;

namespace Callera.Droid
{
	public static class BitmapHelpers
	{
		/// <summary>
		/// Decodes the image file at a power-of-two sample size that fits it within width by height.
		/// </summary>
		public static Bitmap LoadAndResizeBitmap(this string fileName, int width, int height)
		{
			// First pass reads only the image's size.
			BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };
			BitmapFactory.DecodeFile(fileName, options);

			int outHeight = options.OutHeight;
			int outWidth = options.OutWidth;
			int inSampleSize = 1;

			while (outHeight / inSampleSize > height || outWidth / inSampleSize > width)
			{
				inSampleSize *= 2;
			}

			options.InSampleSize = inSampleSize;
			options.InJustDecodeBounds = false;
			return BitmapFactory.DecodeFile(fileName, options);
		}
	}
}
