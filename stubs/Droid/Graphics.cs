// Stands in for Android.Graphics and Android.Graphics.Drawables: a Bitmap keeps the image file's bytes,
// its size read from the PNG or JPEG header; Compress writes those bytes.
using System;
using System.IO;

namespace Android.Graphics
{
    public struct Color
    {
        internal int Argb;
        public static Color Transparent => new Color();
        public static Color White => new Color { Argb = -1 };
    }

    public class Bitmap : IDisposable
    {
        internal byte[] Bytes;
        internal string Name;
        public int Width { get; internal set; }
        public int Height { get; internal set; }

        public enum CompressFormat { Jpeg, Png }

        /// <summary>
        /// Format and quality are ignored here, and the original file's bytes are written
        /// unchanged, whereas Android re-encodes the pixels in the given format at the given
        /// quality.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(Bytes, 0, Bytes.Length);
            return true;
        }

        public void Dispose() { }
    }

    public static class BitmapFactory
    {
        public class Options
        {
            public bool InJustDecodeBounds;
            public int InSampleSize, OutWidth, OutHeight;
        }

        public static Bitmap DecodeFile(string pathName, Options opts = null)
            => Decode(File.Exists(pathName) ? File.ReadAllBytes(pathName) : null, opts, Path.GetFileName(pathName));

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts = null)
            => Decode(data.AsSpan(offset, length).ToArray(), opts, null);

        // Not an image (no PNG or JPEG size found): null, as on Android.
        static Bitmap Decode(byte[] b, Options o, string name)
        {
            int w = 0, h = 0;
            if (b?.Length > 24 && b[0] == 0x89 && b[1] == 'P')
            {
                w = Int(b, 16, 4);
                h = Int(b, 20, 4);
            }
            else if (b?.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
                for (var i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + Int(b, i + 2, 2))
                    if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xCF && b[i + 1] != 0xC4 && b[i + 1] != 0xC8 && b[i + 1] != 0xCC)
                    {
                        h = Int(b, i + 5, 2);
                        w = Int(b, i + 7, 2);
                        break;
                    }
            if (w == 0 || h == 0) return null;
            // Any sample size divides the sides as given: 3 turns 300 pixels wide into 100.
            // Android rounds it down to a power of two, so it would use 2 and give 150.
            var s = Math.Max(1, o?.InSampleSize ?? 1);
            if (o != null)
            {
                o.OutWidth = w / s;
                o.OutHeight = h / s;
                if (o.InJustDecodeBounds) return null;
            }
            return new Bitmap { Bytes = b, Name = name, Width = w / s, Height = h / s };
        }

        static int Int(byte[] b, int at, int count)
        {
            var v = 0;
            for (var i = 0; i < count; i++) v = v << 8 | b[at + i];
            return v;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        internal string Name;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Name = bitmap?.Name;
        }
    }
}
