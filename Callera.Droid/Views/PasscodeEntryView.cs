/*
 * Shows the passcode-entry layout under a white action bar, with the title taken from the view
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


namespace Callera.Droid.Views
{
    [Activity(Label = "")]
    public class PasscodeEntryView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_PasscodeEntry);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);            
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title is set while the options menu is created rather than in OnCreate. No items
            // are inflated, so the bar shows only the view model's MenuTitle.
            ActionBar.Title = ((PasscodeEntryViewModel)ViewModel).MenuTitle;
            return true;
        }
	}
}
