/*
 * Shows the transactions layout, bound to its view model, under a white action bar. It adds no
 * menu, back or result handling of its own.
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
    /// <summary>
    /// The empty Label leaves the activity title blank.
    /// </summary>
    [Activity(Label = "")]
    public class MyTransactionsView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_MyTransactions);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);            
        }
	}
}
