/*
 * Launcher activity that shows the splash layout in portrait while MvvmCross starts up. NoHistory
 * keeps it off the back stack once the first view opens.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Cirrious.MvvmCross.Droid.Views;

namespace Callera.Droid
{
    [Activity(Label = "toodle"
        , MainLauncher = true
        , Theme = "@style/Theme.Splash"
        , NoHistory = true
        , ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen() : base(Resource.Layout.SplashScreen)
        {
        }
    }
}
