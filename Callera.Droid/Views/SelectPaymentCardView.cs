/*
 * Lets the user pick a payment card under a white action bar. The delete, add and checkout menu
 * items map to RemovePaymentCard, AddNewPaymentCard and Confirm on SelectPaymentCardViewModel.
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
    public class SelectPaymentCardView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_SelectPaymentCard);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);            
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // SelectFriendsView inflates this same menu resource, so the two screens share these
            // item ids.
            this.MenuInflater.Inflate(Resource.Menu.menu_SelectPaymentCardView, menu);
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_item_delete_www:
                    ((SelectPaymentCardViewModel)this.ViewModel).RemovePaymentCard();
                    return true;
                case Resource.Id.menu_item_add_www:
                    ((SelectPaymentCardViewModel)this.ViewModel).AddNewPaymentCard();
                    return true;
                case Resource.Id.menu_item_checkout_www:
                    ((SelectPaymentCardViewModel)this.ViewModel).Confirm();
                    return true;
            }

            // Any other item returns false. Back is not overridden, so the default back behaviour
            // applies.
            return false;
        }
	}
}
