/*
 * Shows the add-friend layout under a white action bar. It routes the submit menu item and the
 * back key to AddFriendsViewModel, and passes activity results straight to the base class.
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
    public class AddFriendsView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_AddFriend);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, global::Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Inflates the same menu resource as the payment-card screen; only its submit item is
            // acted on below.
            this.MenuInflater.Inflate(Resource.Menu.menu_AddPaymentCardView, menu);
            return true;
        }

        /// <summary>
        /// Any item other than submit returns false and is left to default handling.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_item_submit_www:
                    ((AddFriendsViewModel)this.ViewModel).Confirm();
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Back calls the view model's GoBack instead of base.OnBackPressed, so this override does
        /// not finish the activity itself.
        /// </summary>
        public override void OnBackPressed()
        {
            ((AddFriendsViewModel)this.ViewModel).GoBack();
        }
	}
}
