// Stands in for Android.Content (context, intents, content resolver), Android.Content.PM, Android.Content.Res,
// Android.Net.Uri, Android.OS, Android.Provider.MediaStore and Java.IO.File, over the device folder.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Provider;

namespace Android.Content
{
    public class Context
    {
        public Context ApplicationContext => Device.Current.AppContext;
        public Resources Resources { get; } = new Resources();
        public PackageManager PackageManager { get; } = new PackageManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public void StartActivity(Intent intent) => Device.Current.Launch(intent, null, -1);
        /// <summary>
        /// Ignored in this stub; Android delivers the broadcast to its registered receivers.
        /// </summary>
        public void SendBroadcast(Intent intent) { }
    }

    public class Intent
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        internal readonly Type Component;
        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
        internal string Action;

        public Intent() { }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            // Ignores packageContext and keeps only the type, whereas Android builds the component
            // from both.
            Component = type;
        }

        public Android.Net.Uri Data { get; private set; }
        public void SetAction(string action) => Action = action;
        /// <summary>
        /// The MIME type is dropped in this stub, unlike Android, which stores it on the intent.
        /// </summary>
        public void SetType(string type) { }
        public void SetData(Android.Net.Uri data) => Data = data;
        public void PutExtra(string name, object value) => Extras[name] = value;
        /// <summary>
        /// Returns the target itself, whereas Android wraps it in a new chooser intent titled with
        /// title.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;
    }

    // The media provider: a picked document Uri names "image:N", the Nth image in Pictures/ (Device.Images).
    public class ContentResolver
    {
        internal const string Documents = "content://com.android.providers.media.documents/document/image%3A";

        public Cursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var s = uri.ToString();
            if (s.StartsWith(Documents)) return new Cursor(new[] { "document_id" }, new[] { "image:" + s.Substring(Documents.Length) });
            if (s != MediaStore.Images.Media.ExternalContentUri.ToString()) return null;
            var images = Device.Images();
            return int.TryParse(selectionArgs?[0], out var id) && id > 0 && id <= images.Length
                ? new Cursor(new[] { MediaStore.Images.Media.InterfaceConsts.Id, MediaStore.Images.Media.InterfaceConsts.Data }, new[] { selectionArgs[0], images[id - 1] })
                : new Cursor(new string[0]);
        }
    }

    public class Cursor : IDisposable
    {
        readonly string[] _columns;
        readonly string[][] _rows;
        int _row = -1;

        internal Cursor(string[] columns, params string[][] rows)
        {
            _columns = columns;
            _rows = rows;
        }

        public bool MoveToFirst() => (_row = 0) < _rows.Length;
        public string GetString(int columnIndex) => _rows[_row][columnIndex];

        public int GetColumnIndexOrThrow(string columnName)
        {
            var i = Array.IndexOf(_columns, columnName);
            return i >= 0 ? i : throw new ArgumentException("No column " + columnName);
        }

        /// <summary>
        /// Releases nothing here, whereas Android's cursor close frees the query's resources.
        /// </summary>
        public void Dispose() { }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    public enum PackageInfoFlags { MatchDefaultOnly = 0x10000 }

    public class ResolveInfo { }

    public class PackageManager
    {
        /// <summary>
        /// The flags are ignored and at most one match is listed, whereas Android lists every
        /// activity that handles the intent.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
            => Device.Target(intent) == null ? new ResolveInfo[0] : new[] { new ResolveInfo() };
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Drawable GetDrawable(int id)
        {
            var name = Device.Current.Name("Drawable", id) ?? throw new ArgumentException("No drawable " + id);
            var file = Device.Current.ResFile("drawable", name);
            return new BitmapDrawable(file == null ? null : BitmapFactory.DecodeFile(file)) { Name = file == null ? name : Path.GetFileName(file) };
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string _uri;

        Uri(string uri)
        {
            _uri = uri;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.Path);
        public string Path => _uri.StartsWith("file://") ? _uri.Substring(7) : null;
        public override string ToString() => _uri;
    }
}

namespace Android.OS
{
    public class Bundle { }

    // External storage is the device folder.
    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Path.Combine(Device.Folder, type));
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");

                public static class InterfaceConsts
                {
                    public const string Id = "_id";
                    public const string Data = "_data";
                }
            }
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            Path = path;
        }

        public File(File dir, string name) : this(System.IO.Path.Combine(dir.Path, name)) { }

        public string Path { get; }
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public bool Mkdirs() => Directory.CreateDirectory(Path).Exists;
    }
}
