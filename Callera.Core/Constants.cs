/*
 * Holds fixed configuration read across the core. It covers the service address, which an
 * environment variable can override, the logging resource path, credential values for card
 * scanning and Magento, setting names and a list of test barcodes.
 */
using System.Collections.Generic;
using Callera.Core.Helpers;

namespace Callera.Core
{
    public static class Constants
    {
        /// <summary>
        /// Uses CALLERA_SERVICE_URL when that environment variable is set, otherwise the built-in
        /// staging address.
        /// </summary>
        public static readonly string ServiceUrl = System.Environment.GetEnvironmentVariable("CALLERA_SERVICE_URL") ?? "http://203.0.113.10/~callera/staging/restservice.php";

        public static readonly string BaseServiceUrl = "http://203.0.113.10";

        public static readonly string LoggingResource = "logging/error";

        public static readonly string CardIOToken = "YOUR_CARDIO_TOKEN";

        public static readonly string MagentoConsumerKey = "YOUR_MAGENTO_CONSUMER_KEY";
        public static readonly string MagentoConsumerSecret = "YOUR_MAGENTO_CONSUMER_SECRET";

        public static readonly SettingsList Settings = new SettingsList();
        /// <summary>
        /// Setting key names, read through the shared Settings instance.
        /// </summary>
        public class SettingsList
        {
            public string FakeBarcodeScanning = "fakebarcodescanning";
            public string PrepopulateSignInDetails = "setdefaultsignindetails";

        }

        public static readonly List<string> TestBarcodes = new List<string> { "003112488407", "003111896050", "003041895406", "003200711929", "003254319188", "002999116441", "003181136407", "003040354768", "003162597494", "003131895415" };
    }
}
