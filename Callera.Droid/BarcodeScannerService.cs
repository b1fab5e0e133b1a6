/*
 * Scans a barcode with the ZXing mobile scanner on whichever activity is on top when Scan is
 * called, shows the configured top and bottom text, and returns the decoded text.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Graphics;
using Android.Runtime;
using Cirrious.MvvmCross.Plugins.File;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.MvvmCross.Plugins.DownloadCache;
using Callera.Core.Service;
using Callera.Core.Model;
using Callera.Core.ViewModels;
using ZXing.Mobile;
using ZXing;

namespace Callera.Droid
{
    public class BarcodeScannerService : IBarcodeScannerService
    {
        public async Task<string> Scan(BarcodeScannerConfiguration config)
        {
            var activity = Mvx.Resolve <IMvxAndroidCurrentTopActivity>().Activity;

            MobileBarcodeScanner scanner = new MobileBarcodeScanner(activity);
            scanner.BottomText = config.BottomText;
            scanner.TopText = config.TopText;
            ZXing.Result result = await scanner.Scan();

            // A null result, when the scan ends without a barcode, becomes a null string for the
            // caller.
            return (result == null ? null : result.Text);
        }
    }
}
