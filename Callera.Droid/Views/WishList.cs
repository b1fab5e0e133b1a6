/*
 * Wish list activity that builds its action-bar menu from the wishlist resource, hides sign-in
 * while a user is logged in, and forwards each menu choice and the back key to its view model. The
 * menu reference saved at creation lets OnResume rebuild the menu, so the sign-in entry tracks
 * login state after returning from other screens.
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

namespace Callera.Droid.Views
{
    [Activity(Label = "")]
    public class WishList : MvxActivity
    {
        /// <summary>
        /// This is cast once in OnCreate, and the menu and back handlers rely on it having been set
        /// there.
        /// </summary>
        private WishListViewModel _vm;
        private IMenu _menu = null;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.WishList);
            ColorDrawable colorDrawable = new ColorDrawable(Color.White);
            this.ActionBar.SetBackgroundDrawable(colorDrawable);
            _vm = (WishListViewModel)ViewModel;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Kept so UpdateMenu, which inflates it, can change the menu again on resume.
            _menu = menu;
            UpdateMenu();          
            return true;
        }

        private void UpdateMenu()
        {
            // The menu is null until the options menu is first created, so a resume before that
            // skips the rebuild.
            if (_menu == null)
                return;
            // The menu is inflated afresh, so the sign-in entry comes back after logout; it is
            // removed while a user is logged in.
            _menu.Clear();
            this.MenuInflater.Inflate(Resource.Menu.wishlist, _menu);
            if (Core.App.MagentoHelper.IsUserLoggedIn)
            {
                _menu.RemoveItem(Resource.Id.miUserSignin);
            }
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            // Each known item calls its view model action and reports the selection handled. Any
            // other id returns false.
            switch (item.ItemId)
            {
                case Resource.Id.miAddProduct:
                    _vm.ShowAddProduct();
                    return true;
                case Resource.Id.miAddFriend:
                    _vm.ShowAddFriend();
                    return true;
                case Resource.Id.miUserSignin:
                    _vm.UserSignin();
                    return true;
                case Resource.Id.miMyAccount:
                    _vm.ShowMyAccount();
                    return true;
                case Resource.Id.miBasket:
                    _vm.ShowBasket();
                    return true;
            }
            return false;
        }

        protected override void OnResume()
        {
            base.OnResume();
            UpdateMenu();
        }

        public override void OnBackPressed()
        {
            // The base method is not called, so the activity does not finish itself, and the view
            // model's GoBack decides the navigation.
            _vm.GoBack();
        }
    }
}
