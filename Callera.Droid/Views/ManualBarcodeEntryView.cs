/*
 * Dialog fragment that inflates the manual barcode entry layout without a title bar. It attaches
 * no handlers, so its buttons do nothing here.
 */
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Callera.Core.ViewModels;
using Android.Support.V4.App;

namespace Callera.Droid.Views
{
    public class ManualBarcodeEntryView : DialogFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            var view = inflater.Inflate(Resource.Layout.ManualBarcodeEntryScreen, container, false);

            return view;
        }
    }
}
