/*
 * Settings activity that shows its layout under a white action bar and takes no part in menu
 * handling.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Callera.Droid.Views
{
    [Activity(Label = "")]
	public class SettingsView : MvxActivity
	{
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SettingsView);

            ColorDrawable colorDrawable = new ColorDrawable(Color.White);
            this.ActionBar.SetBackgroundDrawable(colorDrawable);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // This returns true without inflating items, so the menu stays empty.
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returning false leaves any selection unhandled.
            return false;
        }
    }
}
