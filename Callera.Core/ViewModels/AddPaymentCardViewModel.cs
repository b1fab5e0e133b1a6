/*
 * Collects a card number, expiry month and year and CVV, checks them, and sends the card to the
 * account service. The constructor builds the month and year lists, each with a "-" placeholder at
 * index 0, and selects both placeholders. It then starts an account check that closes the screen
 * if loading fails or the address still holds its prompt text. Submit shows the first input error
 * it finds; otherwise it posts the card, reports the result, publishes the returned card list and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Callera.Core.Helpers;
using Callera.Core.Model;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Resources;

namespace Callera.Core.ViewModels
{
    public class AddPaymentCardViewModel : ViewModelBase
    {
        private string _cvv;
        private string _pan;
        private readonly List<string> _months;
        private string _expiryYear;
        private readonly List<string> _years;
        private string _expiryMonth;

        public AddPaymentCardViewModel() {
            _months = new List<string> { "-", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12" };
            _years = new List<string>() { "-" };

            var now = DateTime.UtcNow;

            int year = now.Year;

            // The list starts at the current UTC year and holds ten years, so index 1 is always
            // this year. Submit's expiry check depends on that.
            _years.AddRange(Enumerable.Range(year, 10).Select(a => a.ToString("00")));

            _expiryMonth = _months[0];
            _expiryYear = _years[0];

            Initialise();
        }

        /// <summary>
        /// Runs as async void from the constructor, so the constructor returns before the account
        /// check finishes. LoadFailed is set only when the account data cannot be loaded.
        /// </summary>
        private async void Initialise()
        {
            LoadFailed = false;
            var accountInfo = await MagentoHelper.GetAccountInformation();
            var errorMessage = Strings.DataEntryErrorMessage;
            // The second argument also treats a missing Data payload as an error. That makes the
            // short-circuit in the next condition read Data only when it is non-null.
            var displayMessageIfHttpResponseError = await accountInfo.DisplayMessageIfError(errorMessage, accountInfo.Data == null);
            if (displayMessageIfHttpResponseError || await accountInfo.Data.DisplayMessageIfError(errorMessage))
            {
                LoadFailed = true;
                Close(this);
            }
            else if (accountInfo.Data.Account.CustomerAddressLine1 == "Enter First Line of Address" || accountInfo.Data.Account.CustomerAddressLine3 == "Enter Your Postcode")
            {
                await ShowMessage("Choose 'My Account' from the main menu and complete your address information.", "Error: Address Required", Strings.Ok);
                Close(this);
            }

        }
        /// <summary>
        /// The checks run in a fixed order, and only the first failing one is shown.
        /// </summary>
        public async void Submit() {
            string error = null;

            var monthIndex = Months.IndexOf(ExpiryMonth);
            var yearIndex = Years.IndexOf(ExpiryYear);

            if (String.IsNullOrEmpty(PAN)){
                error = Strings.CardNumberNotSet;
            }
            else if (PAN.Length < 16) {
                error = Strings.CardNumberTooShort;
            }
            else if (monthIndex == 0) {
                error = Strings.ExpiryMonthNotSet;
            }
            else if (yearIndex == 0) {
                error = Strings.ExpiryYearNotSet;
            }
            else if(String.IsNullOrEmpty(CVV)) {
                error = Strings.CVVNotSet;
            }
            else if (CVV.Length < 3) {
                error = Strings.CVVTooShort;
            }
            else if (yearIndex == 1 && monthIndex < DateTime.UtcNow.Month) {
                error = Strings.CardExpired;
            }

            if (error != null)
            {
                await ShowMessage(Strings.DataEntryErrorMessage, error, Strings.Ok);
            }
            else
            {
                ShowProgressDialog(Strings.LoadingAddingCard);

                // Uses the raw backing fields, which are already known to be non-empty at this
                // point.
                var card = new MagentoPaymentCard(PAN, new PaymentCardDate(_expiryMonth, _expiryYear), _cvv);

                var httpResponse = await App.MagentoHelper.AddPaymentCard(card);

                await Task.Delay(1000); //make it seem like its doing something

                HideProgressDialog();

                var displayMessageIfHttpResponseError = await httpResponse.DisplayMessageIfError(Strings.AddCardError, httpResponse.Data == null);
                // On any failure the screen closes without the success message or the card-list
                // publish.
                if (displayMessageIfHttpResponseError || await httpResponse.Data.DisplayMessageIfError(Strings.AddCardError))
                {
                    Close(this);
                    return;
                }

                // PAN has at least 16 characters here, so taking its last four is always in range.
                await ShowMessage($"{Strings.AddCardSuccessMessage}:\n\r{"Card ending in "} {PAN.Substring(PAN.Length - 4, 4)}", Strings.AddCardSuccessTitle, Strings.Ok);

                // Passes the card list returned by the service to any subscriber of
                // NewCardAddedMessage.
                App.Messenger.Publish(new NewCardAddedMessage(this, httpResponse.Data.Cards));

                Close(this);
            }
        }

        /// <summary>
        /// Both CVV and PAN return an empty string instead of null, so Submit's length checks never
        /// see null.
        /// </summary>
        public string CVV {
            get { return _cvv ?? String.Empty; }
            set {
                _cvv = value;
                RaisePropertyChanged(() => CVV);
            }
        }

        public string PAN {
            get { return _pan ?? String.Empty; }
            set {
                _pan = value;
                RaisePropertyChanged(() => PAN);
            }
        }
     
        public List<string> Months {
            get { return _months; }

        }
        
        public string ExpiryYear {
            get { return _expiryYear; }
            set {
                _expiryYear = value;
                RaisePropertyChanged(() => ExpiryYear);
            }
        }

        public List<string> Years {
            get { return _years; }
        }

        public string ExpiryMonth {
            get { return _expiryMonth; }
            set {
                _expiryMonth = value;
                RaisePropertyChanged(() => ExpiryMonth);
            }
        }
    }
}
