/*
 * Carries a receipt URL handed over through navigation so a view can bind to it, and closes itself
 * when asked to go back.
 */
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Model;
using Callera.Core.Service;
using Callera.Core.Helpers;
using Cirrious.CrossCore;
using Callera.Core.Resources;

namespace Callera.Core.ViewModels
{
    public class DisplayReceiptViewModel : ViewModelBase
    {
        string _receiptUrl;

        protected override void InitFromBundle (IMvxBundle parameters)
        {
            base.InitFromBundle (parameters);

            // The bundle must hold a "receiptUrl" entry, because a missing key makes the
            // dictionary indexer throw.
            _receiptUrl = parameters.Data ["receiptUrl"];
        }

        public string ReceiptUrl {
            get {
                return _receiptUrl;
            }
            set {
                _receiptUrl = value;
            }
        }

        public void GoBack() {
            Close (this);
        }
    }
}
