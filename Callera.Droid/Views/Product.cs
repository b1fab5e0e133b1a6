/*
 * Shows one product under a white action bar and keeps the menu matched to the product's wishlist
 * state. OnCreate subscribes to the view model's PropertyChanged. OnCreateOptionsMenu stores the
 * menu, titles the bar with the store name, starts the store-icon download and builds the menu.
 * Later IsInWishlist changes rebuild the menu through UpdateMenu, and the chosen items call toggle
 * or edit on ProductViewModel.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Cirrious.MvvmCross.Droid.Views;
using CirriousViewModels = Cirrious.MvvmCross.ViewModels;

using Callera.Core.ViewModels;
using Callera.Core;
using Callera.Droid;
using Callera.Droid.Utility;
using System.Threading.Tasks;

namespace Callera.Droid.Views
{
    [Activity(Label = "Callera")]
    public class Product : MvxActivity
    {
        /// <summary>
        /// Null until the framework creates the options menu; UpdateMenu does nothing before then.
        /// </summary>
        private IMenu _menu = null;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Product);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);

            ((ProductViewModel)this.ViewModel).PropertyChanged += Product_PropertyChanged;
        }

        //Create the menu in the tool bar
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Inflates the menu for the product's current wishlist state; UpdateMenu sets it again
            // after each change.
            _menu = menu;

            var vm = (ProductViewModel)this.ViewModel;
            this.ActionBar.Title = vm.StoreName;

            // Downloads the store image off the main thread, so menu creation does not wait for
            // the download.
            SetActionBarIcon();

            UpdateMenu();
            return true;
        }

        public override void OnBackPressed()
        {
            var vm = (ProductViewModel)this.ViewModel;
            vm.GoBack();
        }

        private void UpdateMenu()
        {
            if (_menu == null)
                return;

            // Clearing first stops a rebuild from stacking new items on top of the previous set.
            _menu.Clear();

            var vm = (ProductViewModel)this.ViewModel;
            // There are three outcomes. In the wishlist with live product buttons gives remove
            // plus edit, in the wishlist without them gives remove only, and otherwise the menu
            // offers add-to-wishlist.
            if (vm.IsInWishlist)
            {
                if (vm.ShowLiveProductButtons)
                    MenuInflater.Inflate(Resource.Menu.menu_product_wishlist_remove_edit_www, _menu);
                else
                    MenuInflater.Inflate(Resource.Menu.menu_product_wishlist_remove_www, _menu);
            }
            else
                MenuInflater.Inflate(Resource.Menu.menu_product_addtowishlist_www, _menu);            
        }

        void Product_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only IsInWishlist rebuilds the menu; a change to ShowLiveProductButtons alone
                // does not.
                case nameof(ProductViewModel.IsInWishlist):
                    UpdateMenu();                    
                    break;
            }
        }

        private async void SetActionBarIcon()
        {
            var vm = (ProductViewModel)this.ViewModel;
            // The download runs on a pool thread. The await resumes on the calling context, and
            // only then does SetIcon use the bitmap.
            var bitmap = await Task.Run(() => WebUtilities.DownloadImage(vm.StoreImage));
            this.ActionBar.SetIcon(new BitmapDrawable(bitmap));
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var vm = (ProductViewModel)this.ViewModel;
            switch (item.ItemId)
            {
                case Resource.Id.menu_item_togglewishlist_www:
                    vm.ToggleWishListState();
                    return true;
                case Resource.Id.menu_item_edit_www:
                    vm.EditItem();
                    return true;                
                default:
                    // Any other item returns false and is left to default handling.
                    return false;
            }
        }
    }    
}
