/*
 * Shows the payment-processing layout under a white action bar, with an empty options menu.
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


namespace Callera.Droid.Views
{
    [Activity(Label = "Process Payment")]
    public class ProcessPaymentView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_ProcessPayment);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);            
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning true with nothing inflated gives an empty menu.
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every item is left unhandled by returning false.
            return false;
        }
	}
}
