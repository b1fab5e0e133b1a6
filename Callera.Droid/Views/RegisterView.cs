/*
 * Shows the registration layout under a white action bar, with the soft keyboard hidden when the
 * screen opens.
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
    public class RegisterView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_Register);      

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);


            var vm = (RegisterViewModel)this.ViewModel;
            // The handler subscribed here is empty, so property changes cause no work in this
            // activity.
            vm.PropertyChanged += vm_PropertyChanged;

            Window.SetSoftInputMode(SoftInput.StateHidden);
        }

        void vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
	}
}
