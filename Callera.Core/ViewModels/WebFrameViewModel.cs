/*
 * Shows a web page whose address arrives in the navigation bundle under productURL; InitFromBundle
 * reads it, and Initialise assigns it to ProductURL, which notifies bound views.
 */
using Cirrious.MvvmCross.ViewModels;

namespace Callera.Core.ViewModels
{
    public class WebFrameViewModel : ViewModelBase
    {
        private string _productURL;
        public string ProductURL
        {
            get
            {
                return _productURL;
            }
            set
            {
                _productURL = value;
                // Every assignment raises change notifications for all properties, and also for
                // WebViewURL by name.
                RaiseAllPropertiesChanged();
                RaisePropertyChanged("WebViewURL");
            }
        }

        private string _webViewURL;

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // TryGetValue leaves _webViewURL null when the key is absent, so ProductURL then
            // becomes null.
            parameters.Data.TryGetValue("productURL", out _webViewURL);
            Initialise();
        }

        private void Initialise()
        {                                   
            ProductURL = _webViewURL;                      
        }

        public void GoBack()
        {
            Close(this);
        }
    }
}
