using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Cirrious.MvvmCross.Droid.Views;

namespace Callera.Droid.Views
{
    /// <summary>
    /// Account details screen; content comes from the layout and its bindings.
    /// </summary>
    [Activity(Label = "My Account")]
    public class MyAccountView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.MyAccountView);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);
        }
    }
}
