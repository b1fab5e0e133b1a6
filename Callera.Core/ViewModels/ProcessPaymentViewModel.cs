/*
 * Runs a card payment as soon as the view model is initialised from navigation parameters, then
 * shows the outcome. InitFromBundle deserialises the card and store, then either fails at once or
 * starts ProcessPayment. ProcessPayment fetches the cart, submits the payment for the card's Id
 * and, on success, stores the auth code and receipt URL. Every failure path ends in
 * HandleFailedPayment, which shows a dialog and closes the view model. After success, the home and
 * receipt commands let the user leave or open the receipt, which uses the URL saved by
 * ProcessPayment.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Model;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Resources;
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Callera.Core.ViewModels
{
    public class ProcessPaymentViewModel : ViewModelBase
    {
        private MagentoStore _store;
        private MagentoQuote _basket;
        private PaymentCardItem _card;
        private string _message;
        private bool _displayResult;
        private string _authCode;

        private MvxCommand _viewReceiptCommand;
        private bool _success;
        private string _receiptUrl;
        private MvxCommand _homeCommand;

        /// <summary>
        /// Has no change notification of its own; it is refreshed by the RaiseAllPropertiesChanged
        /// call made after _success is set.
        /// </summary>
        public bool ShowReceiptButtonVisibility
        {
            get { return _success; }
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            String card;
            if (parameters.Data.TryGetValue("card", out card))
                _card = App.Serialisation.Deserialise<PaymentCardItem>(card);
            
            String store;
            if (parameters.Data.TryGetValue("store", out store))
                _store = App.Serialisation.Deserialise<MagentoStore>(store);

            // A missing card cannot be charged, so it goes straight to the failure path; a missing
            // store does not stop the payment.
            if (_card == null)
                HandleFailedPayment(new MessageDialog(Strings.TryAgainLater, Strings.TransactionFailed, Strings.Ok, null));
            else
                ProcessPayment();
        }

        internal async void ProcessPayment()
        {
            ShowProgressDialog(Strings.LoadingPreparing);
            var basketResponse = await App.MagentoHelper.GetCart();
            // The progress dialog is still open here; HandleFailedPayment hides it after the
            // message has been awaited.
            if (basketResponse == null)
            {
                HandleFailedPayment(new MessageDialog(Strings.TryAgainLater, Strings.TransactionFailed, Strings.Ok, null));
                return;
            }

            HideProgressDialog();
            ShowProgressDialog(Strings.LoadingProcessing);
            var processResponse = await App.MagentoHelper.SubmitPayment(_card.Id);
            var failed = await processResponse.DisplayMessageIfError(Strings.SubmitPaymentError, processResponse.Data == null);
            // When the first check has failed, the second is skipped, so Data, which may be null
            // then, is only read once the response has passed that check.
            var declined = failed ? failed : await processResponse.Data.DisplayMessageIfError(Strings.PaymentNotCompleted);
            if (failed || declined)
            {
                HandleFailedPayment(new MessageDialog(Strings.TryAgainLater, Strings.TransactionFailed, Strings.Ok, null));
                return;
            }

            AuthCode = processResponse.Data.Id;
            _receiptUrl = processResponse.Data.ReceiptUrl;
            // Set before RaiseAllPropertiesChanged so that ShowReceiptButtonVisibility reports
            // true when bindings refresh.
            _success = true;
            RaiseAllPropertiesChanged();
            DisplayResult = true;
            App.Messenger.Publish(new CheckoutCompleteMessage(this) { CompletedOk = true });
            HideProgressDialog();
        }

        public MagentoQuote Basket
        {
            get { return _basket; }
            set { _basket = value; }
        }

        public MagentoStore Store
        {
            get { return _store; }
            set { _store = value; }
        }

        public PaymentCardItem Card
        {
            get { return _card; }
            set { _card = value; }
        }

        public bool DisplayResult
        {
            get { return _displayResult; }
            set
            {
                _displayResult = value;
                RaisePropertyChanged(() => DisplayResult);
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged(() => Message);
            }
        }

        public string AuthCode
        {
            get { return _authCode; }
            set
            {
                _authCode = value;
                RaisePropertyChanged(() => AuthCode);
            }
        }

        /// <summary>
        /// This is async void, so callers continue without waiting; the view model is marked failed
        /// and closed only after the awaited message completes.
        /// </summary>
        private async void HandleFailedPayment(MessageDialog dialogContent)
        {
            if (dialogContent != null)
                await ShowMessage(dialogContent.Message, dialogContent.Title, dialogContent.PositiveButtonContent, null);
            LoadFailed = true;
            HideProgressDialog();
            Close(this);
        }

        public MvxCommand HomeCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                _homeCommand = _homeCommand ?? new MvxCommand(GoHome);
                return _homeCommand;
            }
        }

        public MvxCommand ViewReceiptCommand
        {
            get
            {
                _viewReceiptCommand = _viewReceiptCommand ?? new MvxCommand(ViewReceipt);
                return _viewReceiptCommand;
            }
        }

        private void GoHome()
        {
            Close(this);
        }

        private void ViewReceipt()
        {
            var param = new Dictionary<string, string>();
            // _receiptUrl stays null until a payment succeeds.
            param.Add("receiptUrl", _receiptUrl);
            ShowViewModel<DisplayReceiptViewModel>(param);
        }
    }
}
