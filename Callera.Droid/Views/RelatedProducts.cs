/*
 * Activity for the related products of one store. It shows its layout under a white action bar,
 * and when the options menu is built it titles the bar with the store name and starts loading the
 * store image as the bar icon.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using Callera.Core.ViewModels;
using Callera.Droid.Utility;
using System.Threading.Tasks;

namespace Callera.Droid.Views
{
    [Activity(Label = "Callera")]
	public class RelatedProducts : MvxActivity
	{
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.RelatedProducts);

            ColorDrawable colorDrawable = new ColorDrawable(Color.White);
            this.ActionBar.SetBackgroundDrawable(colorDrawable);
        }

        /// <summary>
        /// No items are inflated here. The callback only sets the title and starts the icon load,
        /// which is not awaited.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var vm = (RelatedProductsViewModel)ViewModel;
            this.ActionBar.Title = vm.StoreName;
            SetActionBarIcon();

            return true;
        }

        private async void SetActionBarIcon()
        {
            var vm = (RelatedProductsViewModel)ViewModel;
            // Downloads off the main thread and sets the icon back on it; a failed download gives
            // a null bitmap, and the icon is still set from it.
            var bitmap = await Task.Run(() => WebUtilities.DownloadImage(vm.StoreImage));
            this.ActionBar.SetIcon(new BitmapDrawable(bitmap));
        }

        /// <summary>
        /// Returning false leaves every selection unhandled here.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }
    }
}
