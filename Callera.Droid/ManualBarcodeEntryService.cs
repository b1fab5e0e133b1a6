using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Android.Graphics.Drawables;
using Android.Graphics;
using Callera.Core.Service;
using Callera.Droid.Views;
using System.Threading.Tasks;
using System;

namespace Callera.Droid
{
    /// <summary>
    /// Shows a borderless dialog over the current top activity and completes with the typed
    /// barcode, or null when cancelled.
    /// </summary>
    public class ManualBarcodeEntryService : IManualBarcodeEntryService
    {
        public async Task<string> RequestBarcode()
        {
            var tcs = new TaskCompletionSource<string>();
            var activity = Mvx.Resolve <IMvxAndroidCurrentTopActivity>().Activity;
            var dialog = new Dialog(activity);
            // The title feature must be requested before SetContentView, or Android throws.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.Window.SetFlags(WindowManagerFlags.LayoutNoLimits, WindowManagerFlags.LayoutNoLimits);
            dialog.SetContentView(Resource.Layout.ManualBarcodeEntryScreen);

            var barcodeEditText = dialog.FindViewById<EditText>(Resource.Id.txtBarcode);

            var textViewSubmit = dialog.FindViewById<TextView>(Resource.Id.btnSubmit);
            // The result is set on the first tap only; a second tap before the dialog closes would
            // make SetResult throw.
            textViewSubmit.Click += (s, e) => { tcs.SetResult(barcodeEditText.Text); dialog.Dismiss(); };

            var textViewCancel = dialog.FindViewById<TextView>(Resource.Id.btnCancel);
            // Cancel, like back, completes with null so callers can tell it apart from an empty entry.
            textViewCancel.Click += (s, e) => { tcs.SetResult(null); dialog.Dismiss(); };
            dialog.CancelEvent += (s, e) => tcs.SetResult(null);

            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            dialog.Show();

            return await tcs.Task;
        }
    }
}
