/*
 * Asks for a store name in a full-screen, untitled, transparent dialog over the top activity, and
 * returns a task for the caller to await. The task yields the typed text on submit and null on
 * cancel or back.
 */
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
    public class ManualStorenameEntryService : IManualStorenameEntryService
    {
        public async Task<string> RequestStorename()
        {
            var tcs = new TaskCompletionSource<string>();
            var activity = Mvx.Resolve <IMvxAndroidCurrentTopActivity>().Activity;
            var dialog = new Dialog(activity);
            // Window features must be requested before SetContentView sets the layout.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.Window.SetFlags(WindowManagerFlags.LayoutNoLimits, WindowManagerFlags.LayoutNoLimits);
            dialog.SetContentView(Resource.Layout.ManualStorenameEntryScreen);

            // Its text is read when submit is tapped, not here, so the result is whatever the
            // field holds at that moment.
            var storenameEditText = dialog.FindViewById<EditText>(Resource.Id.txtStorename);

            var textViewSubmit = dialog.FindViewById<TextView>(Resource.Id.btnSubmit);
            // Completing the task twice throws, so each button completes it once and then closes
            // the dialog.
            textViewSubmit.Click += (s, e) => { tcs.SetResult(storenameEditText.Text); dialog.Dismiss(); };

            var textViewCancel = dialog.FindViewById<TextView>(Resource.Id.btnCancel);
            // Null means cancelled, by the button or by back; an empty field still yields the empty text.
            textViewCancel.Click += (s, e) => { tcs.SetResult(null); dialog.Dismiss(); };
            dialog.CancelEvent += (s, e) => tcs.SetResult(null);

            // Clearing the window background leaves only the layout's own drawing visible.
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            dialog.Show();

            return await tcs.Task;
        }
    }
}
