/*
 * Hosts the basket screen under a white action bar. The view model is refreshed on every resume,
 * and each of five menu items calls one BasketViewModel action. Back is also handed to the view
 * model.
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


using Callera.Core.ViewModels;
using Callera.Core;

namespace Callera.Droid.Views
{
    [Activity(Label = "Basket")]
    public class BasketView : MvxActivity
    {
        BasketViewModel _vm;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_Basket);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);
                                 
            // Cached once so OnResume, back and the menu handler need no cast.
            _vm = (BasketViewModel)this.ViewModel;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // This runs on the first show right after OnCreate as well as on every return to this
            // screen, so Resume sees each visit.
            _vm.Resume();
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so the view model decides how the screen is left.
            _vm.GoBack();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.menu_BasketView, menu);
            return true;
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_item_clearbasket_www:
                    _vm.ClearBasket();
                    return true;
                case Resource.Id.menu_item_refresh_www:
                    _vm.Refresh();
                    return true;
                case Resource.Id.menu_item_newproduct_www:
                    _vm.ShowAddProduct();
                    return true;
                case Resource.Id.menu_item_wishlist_www:
                    _vm.ShowWishList();
                    return true;
                case Resource.Id.miScan:
                    _vm.ScanBarcode();
                    return true;
                default:
                    // Unknown items return false so the framework can still handle them.
                    return false;
            }

        }
    }    
}
