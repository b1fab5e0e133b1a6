/*
 * Opens the view model's ProductURL in a WebView set up for JavaScript, zoom and fit-to-width
 * display, under a white action bar. Back is handed to WebFrameViewModel.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;

using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

using Callera.Core.ViewModels;
using Callera.Core;

namespace Callera.Droid.Views
{
    [Activity(Label = "Buy Direct")]
    public class WebFrameView : MvxActivity
    {
        WebFrameViewModel _vm;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_WebFrame);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);

            var wv = this.FindViewById<WebView>(Resource.Id.webView1);
            // Setting a WebViewClient keeps links the page follows inside this view instead of a
            // browser.
            wv.SetWebViewClient(new WebViewClient());

            wv.Settings.JavaScriptEnabled = true;
            wv.Settings.BuiltInZoomControls = true;
            wv.Settings.SetSupportZoom(true);
            wv.Settings.LoadWithOverviewMode = true;
            // Overview mode with a wide viewport opens the page zoomed out to the screen width.
            wv.Settings.UseWideViewPort = true;
            wv.ScrollBarStyle = ScrollbarStyles.OutsideOverlay;
            wv.ScrollbarFadingEnabled = false;

            // Kept in a field so OnBackPressed can reach it.
            _vm = (WebFrameViewModel)this.ViewModel;
            wv.LoadUrl(_vm.ProductURL);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning true with nothing inflated gives an empty menu.
            return true;
        }

        public override void OnBackPressed()
        {
            // There is no base call, so GoBack decides how the screen is left.
            _vm.GoBack();
        }
    }
}
