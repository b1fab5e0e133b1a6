/*
 * Shows a receipt web page in a WebView set up for zooming and fit-to-width display. The address
 * comes from DisplayReceiptViewModel.ReceiptUrl. The refresh menu item loads the same address
 * again, and back is handed to the view model.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

using Callera.Core;
using Callera.Core.ViewModels;
using Android.Webkit;

namespace Callera.Droid.Views
{
    [Activity(Label = "Receipt")]
    public class DisplayReceiptView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        
            SetContentView(Resource.Layout.View_DisplayReceipt);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);

            var wv = this.FindViewById<WebView>(Resource.Id.webView1);
            // A WebViewClient keeps links the page follows inside this WebView instead of handing
            // them to a browser.
            wv.SetWebViewClient(new WebViewClient());

            wv.Settings.JavaScriptEnabled = true;
            wv.Settings.BuiltInZoomControls = true;
            wv.Settings.SetSupportZoom(true);
            wv.Settings.LoadWithOverviewMode = true;
            // Wide viewport together with overview mode opens the page zoomed out to the screen
            // width.
            wv.Settings.UseWideViewPort = true;
            wv.ScrollBarStyle = ScrollbarStyles.OutsideOverlay;
            wv.ScrollbarFadingEnabled = false;

            var vm = (DisplayReceiptViewModel)this.ViewModel;
            wv.LoadUrl(vm.ReceiptUrl);
            // Zooms in one step from that fitted view as soon as the load has been started.
            wv.ZoomIn();
        }

        //Create the menu in the tool bar
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.menu_DisplayReceiptView, menu);
            return true;
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            var vm = (DisplayReceiptViewModel)this.ViewModel;

            switch (item.ItemId)
            {
                case Resource.Id.menu_item_refresh_www:
                    // The WebView is not kept in a field, so it is looked up again. The same load
                    // and zoom as OnCreate then run.
                    var wv = this.FindViewById<WebView>(Resource.Id.webView1);
                    wv.LoadUrl(vm.ReceiptUrl);
                    wv.ZoomIn();
                    return true;                                                        
                default:
                    // Any other item returns false and is left to default handling.
                    return false;                                                        
            }
        }

        public override void OnBackPressed()
        {
            var vm = (DisplayReceiptViewModel)this.ViewModel;
            // Back does not call base; the view model's GoBack decides the navigation.
            vm.GoBack();
        }
    }
}
