/*
 * Shows the add-payment-card layout under a white action bar. Its one handled menu item, submit,
 * calls AddPaymentCardViewModel.Submit.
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

using Android.Webkit;
using Callera.Core;

namespace Callera.Droid.Views
{
    [Activity(Label = "")]
    public class AddPaymentCardView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_AddPaymentCard);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, global::Android.Content.Intent data)
        {
            // Results are only passed to the base class; this screen does nothing further with
            // them.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The submit item id matched below comes from this menu resource.
            this.MenuInflater.Inflate(Resource.Menu.menu_AddPaymentCardView, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_item_submit_www:
                    ((AddPaymentCardViewModel)this.ViewModel).Submit();
                    return true;
            }

            // Any item other than submit returns false and is left to default handling.
            return false;
        }
	}
}
