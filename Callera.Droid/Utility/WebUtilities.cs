/*
 * Fetches an image URL synchronously and decodes the bytes into a bitmap. Any download or decode
 * exception is swallowed and yields null, so callers get a null bitmap on failure.
 */
using System.Net;
using Android.Graphics;

namespace Callera.Droid.Utility
{
	public class WebUtilities
	{
		public static Bitmap DownloadImage(string url)
		{
			using WebClient webClient = new WebClient();
			try
			{
				var bytes = webClient.DownloadData(url);
				return CreateImageFromBytes(bytes);
			}
			catch
			{

			}

			return null;
		}

		public static Bitmap CreateImageFromBytes(byte[] bytes)
		{
			try
			{
				return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
			}
			catch
			{
				
			}

			return null;
		}
	}
}
