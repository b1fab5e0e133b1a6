/*
 * Shows the instruction splash as a full-screen, untitled, transparent dialog over the top
 * activity. It returns a task that completes with true once the user taps next, taps skip or backs
 * out.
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
    public class InstructionSplashService : IInstructionSplashService
    {
        public async Task<bool> DisplayInstructionSplash()
        {
            var tcs = new TaskCompletionSource<bool>();
            var activity = Mvx.Resolve <IMvxAndroidCurrentTopActivity>().Activity;
            var dialog = new Dialog(activity);
            // This is requested before SetContentView, as Android requires.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.Window.SetFlags(WindowManagerFlags.LayoutNoLimits, WindowManagerFlags.LayoutNoLimits);
            dialog.SetContentView(Resource.Layout.InstructionSplashScreen);

            var textViewNext = dialog.FindViewById<TextView>(Resource.Id.btnNext);
            textViewNext.Click += (s, e) => { tcs.SetResult(true); dialog.Dismiss(); };
            // Back closes it as next does.
            dialog.CancelEvent += (s, e) => tcs.SetResult(true);

            var textViewSkip = dialog.FindViewById<TextView>(Resource.Id.btnSkip);
            // Skip differs from next only in setting the shared SkipInstructScreen flag on the
            // core app helper before completing, so other code can read that the user opted out.
            textViewSkip.Click += (s, e) => { Core.App.MagentoHelper.SkipInstructScreen = true; tcs.SetResult(true); dialog.Dismiss(); };

            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            dialog.Show();

            return await tcs.Task;
        }
    }
}
