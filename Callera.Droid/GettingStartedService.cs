/*
 * Shows one numbered page of a getting-started walkthrough as a full-screen, untitled, transparent
 * dialog over the top activity, and lets the caller await its closing. The call resolves the
 * activity, builds the dialog, picks the page image, hooks the close handlers and only then shows
 * the dialog. The returned task finishes when the button is tapped or the dialog is cancelled.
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
    public class GettingStartedService : IGettingStartedService
    {
        public async Task<bool> DisplayGettingStartedScreen(int screenNumber)
        {
            var tcs = new TaskCompletionSource<bool>();
            var activity = Mvx.Resolve <IMvxAndroidCurrentTopActivity>().Activity;
            var dialog = new Dialog(activity);
            // Window features must be requested before SetContentView, so this order has to stay.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.Window.SetFlags(WindowManagerFlags.LayoutNoLimits, WindowManagerFlags.LayoutNoLimits);
            dialog.SetContentView(Resource.Layout.GettingStartedScreen);


            Drawable image = null;
            var imageView = dialog.FindViewById<ImageView>(Resource.Id.imgGettingStarted);
            var buttonText = dialog.FindViewById<TextView>(Resource.Id.btnGetStarted);
            // Pages 1 to 4 each pick an image, and page 4 also relabels the button FINISH. Any
            // other number leaves image null, so the page shows no picture.
            switch (screenNumber)
            {
                case 1:
                    image = activity.Resources.GetDrawable(Resource.Drawable.Instruct1);
                    break;
                case 2:
                    image = activity.Resources.GetDrawable(Resource.Drawable.AddProduct1);
                    break;
                case 3:
                    image = activity.Resources.GetDrawable(Resource.Drawable.ChangeOrder1);
                    break;
                case 4:
                    image = activity.Resources.GetDrawable(Resource.Drawable.Instruct5);
                    buttonText.Text = "FINISH";
                    break;
            }

            imageView.SetImageDrawable(image);


            // Always completes with true, by the button or by back; the caller decides whether
            // another page follows.
            buttonText.Click += (s, e) => { tcs.SetResult(true); dialog.Dismiss(); };
            dialog.CancelEvent += (s, e) => tcs.SetResult(true);

            // A transparent window background lets the layout alone draw the visible frame.
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            dialog.Show();

            return await tcs.Task;
        }
    }
}
