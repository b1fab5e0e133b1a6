/*
 * Bootstraps the Android side of the MvvmCross app. The constructor marks the shared core app as
 * running on Android, InitializeLastChance registers platform implementations of the core's
 * service interfaces as singletons before calling the base, and CreateApp hands MvvmCross the core
 * app object.
 */
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Droid.Platform;
using Android.Content;
using Cirrious.CrossCore;
using Acr.MvvmCross.Plugins.UserDialogs;
using Acr.MvvmCross.Plugins.UserDialogs.Droid;
using Acr.MvvmCross.Plugins.DeviceInfo.Droid;
using Acr.MvvmCross.Plugins.DeviceInfo;
using Cirrious.MvvmCross.Plugins.Network.Droid;
using Cirrious.MvvmCross.Plugins.Network.Reachability;
using Beezy.MvvmCross.Plugins.SecureStorage;
using Beezy.MvvmCross.Plugins.SecureStorage.Droid;
using Callera.Droid.Views;
using Callera.Core.Model.Enums;
using Callera.Core.Service;
using Android.Views;
using Android.OS;
using Android.Graphics;
using ZXing.Mobile;
using Android.Graphics.Drawables;
using Android.Widget;
using Callera.Core.Model;
using Acr.MvvmCross.Plugins.Settings.Droid;
using Acr.MvvmCross.Plugins.Settings;

namespace Callera.Droid
{
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext)
            : base(applicationContext)
        {
            // This is set in the constructor so the platform value is in place before the app
            // object is created or any service runs.
            Core.App.Platform = Core.Model.Enums.Platform.ANDROID;
        }

        protected override void InitializeLastChance()
        {
            Mvx.RegisterSingleton<IUserDialogService>(new DroidUserDialogService());
            Mvx.RegisterSingleton<IMvxReachability>(new MvxReachability());
            Mvx.RegisterSingleton<IDeviceInfoService>(new DroidDeviceInfoService());
            Mvx.RegisterSingleton<IMvxProtectedData>(new MvxAndroidProtectedData());

            // These services keep no fields and resolve the top activity on each call, so one
            // shared instance serves every activity.
            Mvx.RegisterSingleton<IBarcodeScannerService>(new BarcodeScannerService());
            Mvx.RegisterSingleton<IManualBarcodeEntryService>(new ManualBarcodeEntryService());
            Mvx.RegisterSingleton<IManualStorenameEntryService>(new ManualStorenameEntryService());
            Mvx.RegisterSingleton<IInstructionSplashService>(new InstructionSplashService());
            Mvx.RegisterSingleton<IGettingStartedService>(new GettingStartedService());

            Mvx.RegisterSingleton<ISettingsService>(new DroidSettingsService());

            base.InitializeLastChance();
        }

        protected override IMvxApplication CreateApp()
        {
            return new Core.App();
        }

    }
}
