// Stands in for the Android halves of the plug-ins (Acr UserDialogs, DeviceInfo and Settings, Beezy SecureStorage,
// MvvmCross Network), the libraries' Resource classes, and ZXing's mobile scanner; storage is the device folder.
using System;
using System.Threading.Tasks;
using Acr.MvvmCross.Plugins.DeviceInfo;
using Acr.MvvmCross.Plugins.Settings;
using Acr.MvvmCross.Plugins.UserDialogs;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;
using Beezy.MvvmCross.Plugins.SecureStorage;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Plugins.Network.Reachability;

namespace Acr.MvvmCross.Plugins.UserDialogs.Droid
{
    /// <summary>
    /// Android resource ids for the library are set by the app's Resource.UpdateIdValues on the
    /// shared LibraryResource fields, so this class adds none of its own.
    /// </summary>
    public class Resource : Android.Runtime.LibraryResource { }

    // A dialog over the top activity (message, OK and Cancel buttons); back cancels. Loading is an overlay line.
    public class DroidUserDialogService : IUserDialogService
    {
        public Task<bool> ConfirmAsync(string message, string title = null, string okText = "OK", string cancelText = "Cancel")
        {
            var done = new TaskCompletionSource<bool>();
            Device.Run(() =>
            {
                var dialog = new Dialog(Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity) { Title = title };
                dialog.CancelEvent += (s, e) => done.TrySetResult(false);
                var content = new ViewGroup();
                content.Add(new TextView { Text = message }, "message");
                void Add(string text, string id, bool result) => content.Add(new Button { Text = text }, id).Click += (s, e) =>
                {
                    dialog.Dismiss();
                    done.TrySetResult(result);
                };
                Add(okText, "ok", true);
                if (cancelText != null) Add(cancelText, "cancel", false);
                dialog.Content = content;
                dialog.Show();
            });
            return done.Task;
        }

        public void ShowLoading(string title = "Loading") => Device.Run(() => Device.Current.Loading = title ?? "Loading");
        public void HideLoading() => Device.Run(() => Device.Current.Loading = null);
    }

    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IUserDialogService>(new DroidUserDialogService());
    }
}

namespace Acr.MvvmCross.Plugins.DeviceInfo.Droid
{
    public class Resource : Android.Runtime.LibraryResource { }

    public class DroidDeviceInfoService : IDeviceInfoService
    {
        // The stand-in phone's rear camera is the scanner screen.
        public bool IsRearCameraAvailable => true;
    }

    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IDeviceInfoService>(new DroidDeviceInfoService());
    }
}

namespace Acr.MvvmCross.Plugins.Settings.Droid
{
    public class Resource : Android.Runtime.LibraryResource { }

    // Settings kept in <device folder>/settings.json.
    public class DroidSettingsService : ISettingsService
    {
        public int GetInt(string key, int defaultValue = 0) => Device.Load("settings").TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
    }

    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<ISettingsService>(new DroidSettingsService());
    }
}

namespace Beezy.MvvmCross.Plugins.SecureStorage.Droid
{
    public class Resource : Android.Runtime.LibraryResource { }

    // Kept in <device folder>/protected.json, between runs.
    public class MvxAndroidProtectedData : IMvxProtectedData
    {
        /// <summary>
        /// Values are written unencrypted into the device folder's protected.json here, where the
        /// library's Android store keeps them encrypted.
        /// </summary>
        public void Protect(string key, string value) => Device.Edit("protected", d => d[key] = value);
        public string Unprotect(string key) => Device.Load("protected").TryGetValue(key, out var v) ? v : null;
        public void Remove(string key) => Device.Edit("protected", d => d.Remove(key));
    }
}

namespace Cirrious.MvvmCross.Plugins.Network.Droid
{
    public class Resource : Android.Runtime.LibraryResource { }

    public class MvxReachability : IMvxReachability { }

    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IMvxReachability>(new MvxReachability());
    }
}

namespace AndroidHUD
{
    public class Resource : Android.Runtime.LibraryResource { }
}

namespace Android.Runtime
{
    // The resource ids that the app's Resource.UpdateIdValues hands to each library's Resource class.
    public class LibraryResource
    {
        public class Attribute
        {
            public static int ahBarColor, ahBarLength, ahBarWidth, ahCircleColor, ahDelayMillis, ahRadius, ahRimColor, ahRimWidth, ahSpinSpeed, ahText, ahTextColor, ahTextSize;
        }

        public class Drawable
        {
            public static int ic_errorstatus, ic_successstatus, roundedbg, roundedbgdark;
        }

        public class Id
        {
            public static int contentFrame, loadingImage, loadingProgressBar, loadingProgressWheel, textViewStatus;
        }

        public class Layout
        {
            public static int loading, loadingimage, loadingprogress, zxingscanneractivitylayout, zxingscannerfragmentlayout;
        }

        public class String
        {
            public static int ApplicationName, Hello, library_name;
        }

        public class Styleable
        {
            public static int[] ProgressWheel;
            public static int ProgressWheel_ahBarColor, ProgressWheel_ahBarLength, ProgressWheel_ahBarWidth, ProgressWheel_ahCircleColor, ProgressWheel_ahDelayMillis,
                ProgressWheel_ahRadius, ProgressWheel_ahRimColor, ProgressWheel_ahRimWidth, ProgressWheel_ahSpinSpeed, ProgressWheel_ahText, ProgressWheel_ahTextColor, ProgressWheel_ahTextSize;
        }
    }
}

namespace ZXing.Mobile
{
    public class Resource : Android.Runtime.LibraryResource { }

    // Scans on a screen that shows the top and bottom text with a field for what the camera sees; back cancels (null).
    public class MobileBarcodeScanner
    {
        readonly Context _context;

        public MobileBarcodeScanner(Context context)
        {
            _context = context;
        }

        public string TopText { get; set; }
        public string BottomText { get; set; }

        public Task<Result> Scan()
        {
            var done = new TaskCompletionSource<Result>();
            var intent = new Intent(_context, typeof(ScannerActivity));
            intent.PutExtra("scan", (TopText, BottomText, done));
            _context.StartActivity(intent);
            return done.Task;
        }
    }

    class ScannerActivity : Activity
    {
        TaskCompletionSource<Result> _done;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            var (top, bottom, done) = ((string, string, TaskCompletionSource<Result>))Intent.Extras["scan"];
            _done = done;
            ActionBar.Title = "Scanner";
            var g = new ViewGroup();
            g.Add(new TextView { Text = top }, "top");
            var seen = g.Add(new EditText { Hint = "what the camera sees" }, "seen");
            g.Add(new TextView { Text = bottom }, "bottom");
            g.Add(new Button { Text = "Scan" }, "scan").Click += (s, e) =>
            {
                // An empty field is ignored and the screen stays open until text is entered or
                // back is pressed.
                if (seen.Text == "") return;
                // The result always reports UPC_A and carries no raw bytes or result points,
                // whatever is typed, unlike the real scanner, which reports the format and data it
                // decoded from the camera.
                done.TrySetResult(new Result(seen.Text, null, null, BarcodeFormat.UPC_A));
                Finish();
            };
            Content = g;
        }

        public override void OnBackPressed()
        {
            _done.TrySetResult(null);
            Finish();
        }
    }
}
