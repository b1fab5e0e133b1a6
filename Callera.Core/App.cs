/*
 * Sets up the app's shared static state at startup. Initialize registers every creatable type
 * whose name ends in Service as a lazy singleton against its interfaces. It then creates the
 * messenger hub, the JSON serialisation helper and the Magento helper, and makes WishListViewModel
 * the first screen. The HTTP helper is built later, once protected storage is registered, from the
 * stored email and password. Logout clears the Magento session and removes those two stored
 * values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using Callera.Core.Helpers;
using Callera.Core.Model;
using Callera.Core.Model.Enums;
using Callera.Core.ViewModels;
using Beezy.MvvmCross.Plugins.SecureStorage;
using Cirrious.CrossCore;
using Acr.MvvmCross.Plugins.UserDialogs;

namespace Callera.Core
{
    public class App : MvxApplication
    {
        /// <summary>
        /// Static and mutable, so a change here affects every later reader; the two texts frame the
        /// camera view while scanning.
        /// </summary>
        public static BarcodeScannerConfiguration BarcodeScannerOptions = new BarcodeScannerConfiguration
        {
            TopText = "Center the barcode",
            BottomText = "The barcode will be scanned automatically",
        };

        #region Public Fields

        private static MvxMessengerHub _messenger;

        public static MvxMessengerHub Messenger
        {
            get { return _messenger; }
            set { _messenger = value; }
        } 

        #endregion

        #region Properties

        public static HttpHelper HttpHelper { get; set; }

        public static SerialisationHelper Serialisation { get; set; }
        public static MagentoHelper MagentoHelper { get; set; }

        #endregion

        #region Initialise

        public override void Initialize()
        {
            // register services as lazy singletons here
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            // HttpHelper stays unset until IMvxProtectedData is registered and this callback has
            // run.
            Cirrious.CrossCore.Mvx.CallbackWhenRegistered<IMvxProtectedData>(ProtectedDataAvailable);
            
            Messenger = new MvxMessengerHub();

            // Dates are written and read in the Microsoft \/Date(...)\/ JSON form.
            Serialisation = new SerialisationHelper(new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.MicrosoftDateFormat
            });

            MagentoHelper = new MagentoHelper();
   

            RegisterAppStart<WishListViewModel>();
        }

        private void ProtectedDataAvailable()
        {
            var protectedData = Cirrious.CrossCore.Mvx.Resolve<IMvxProtectedData>();

            var email = protectedData.Unprotect("email");
            var password = protectedData.Unprotect("password");
            // The credentials are read under the keys email and password, the same keys Logout
            // removes.
            HttpHelper = new HttpHelper(Constants.ServiceUrl, "", email, password);

        }

        internal static async Task GetLocation()
        {
            await Task.Yield();
        }

        public static Platform Platform { get; set; }

        #endregion
        public static void Logout()
        {
            MagentoHelper.Logout();

            var protectedData = Cirrious.CrossCore.Mvx.Resolve<IMvxProtectedData>();

            // Without these removals, the next ProtectedDataAvailable would rebuild HttpHelper
            // with the old credentials.
            protectedData.Remove("email");
            protectedData.Remove("password");
        }
    }
}
