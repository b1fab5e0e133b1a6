/*
 * Shows the store-choice home layout under a white action bar. Its menu has one handled item,
 * which asks HomeScreenViewModel to choose a store.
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

namespace Callera.Droid.Views
{
    [Activity(Label = "Choose Store")]
    public class HomeScreen : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        
            SetContentView(Resource.Layout.View_HomeScreen);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);
        }

        //Create the menu in the tool bar
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The change-store item id matched below comes from this menu resource.
            this.MenuInflater.Inflate(Resource.Menu.menu_HomeScreen, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_item_changestore_www:
                    ((HomeScreenViewModel)this.ViewModel).ChooseStore();
                    return true;
            }

            // Only the change-store item is handled; any other item returns false.
            return false;
        }
	}    
}
