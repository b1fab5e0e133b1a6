/*
 * Lists friends to choose from. The delete, add and checkout menu items map to RemoveFriend,
 * AddNewFriend and Confirm on SelectFriendsViewModel, and back is also handed to the view model.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

using Callera.Core.ViewModels;

using Android.Graphics.Drawables;
using Android.Graphics;

namespace Callera.Droid.Views
{
    [Activity(Label = "")]
    public class SelectFriendsView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_SelectFriends);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Reuses the payment-card selection menu, so its delete, add and checkout item ids are
            // the ones matched below.
            this.MenuInflater.Inflate(Resource.Menu.menu_SelectPaymentCardView, menu);           
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_item_delete_www:
                    ((SelectFriendsViewModel)this.ViewModel).RemoveFriend();
                    return true;
                case Resource.Id.menu_item_add_www:
                    ((SelectFriendsViewModel)this.ViewModel).AddNewFriend();
                    return true;
                case Resource.Id.menu_item_checkout_www:
                    ((SelectFriendsViewModel)this.ViewModel).Confirm();
                    return true;
            }

            // Items other than those three return false.
            return false;
        }

        /// <summary>
        /// There is no base call, so leaving the screen is up to GoBack.
        /// </summary>
        public override void OnBackPressed()
        {
            ((SelectFriendsViewModel)this.ViewModel).GoBack();
        }
	}
}
