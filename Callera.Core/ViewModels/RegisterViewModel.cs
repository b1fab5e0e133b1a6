/*
 * Collects registration details from bound properties, checks them in Register and, if they pass,
 * submits them and signs the new user in. RegisterCommand wraps Register, so the view triggers it
 * through binding. The input setters raise no change notification, but the error setters do, so
 * each message reaches the view as soon as its check sets it. When the response carries a nonzero
 * customer id, the credentials go to App.HttpHelper, App.MagentoHelper and protected storage,
 * messages are published, the wishlist is fetched and the view model closes.
 */
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Helpers;
using Callera.Core.Model;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Resources;
using Callera.Core.Utility;
using System;

namespace Callera.Core.ViewModels
{
    public class RegisterViewModel : ViewModelBase
    {
        private string _email;
        private string _password;
        private string _firstname;
        private string _lastname;
        private string _town;
        /// <summary>
        /// Only read in this class, and sent as PassCode with every registration.
        /// </summary>
        private string _passcode = "12345";

        /// <summary>
        /// Each error field holds the text shown under its input; null means that field has no
        /// message.
        /// </summary>
        private string _emailErrorMessage;
        private string _passwordErrorMessage;
        private string _firstNameErrorMessage;
        private string _townErrorMessage;

        public string EmailErrorMessage
        {
            get { return _emailErrorMessage; }
            set
            {
                _emailErrorMessage = value;
                RaisePropertyChanged(() => EmailErrorMessage);
            }
        }

        public string PasswordErrorMessage
        {
            get { return _passwordErrorMessage; }
            set
            {
                _passwordErrorMessage = value;
                RaisePropertyChanged(() => PasswordErrorMessage);
            }
        }

        public string FirstNameErrorMessage
        {
            get { return _firstNameErrorMessage; }
            set
            {
                _firstNameErrorMessage = value;
                RaisePropertyChanged(() => FirstNameErrorMessage);
            }
        }

        public string TownErrorMessage
        {
            get { return _townErrorMessage; }
            set
            {
                _townErrorMessage = value;
                RaisePropertyChanged(() => TownErrorMessage);
            }
        }


        /// <summary>
        /// These inputs raise no PropertyChanged, so they are meant to be written by the view;
        /// Register reads the backing fields directly.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; }
        }

        public string LastName
        {
            get { return _lastname; }
            set { _lastname = value; }
        }

        public string Town
        {
            get { return _town; }
            set { _town = value; }
        }

        /// <summary>
        /// Checks every field before returning, so all failing fields show their messages at once.
        /// The flag invalid is set when any check fails, and then no request is sent.
        /// </summary>
        private async void Register()
        {
            var invalid = false;

            // Emptiness is checked before format, so a blank field gets "Please enter your email"
            // and not "Your email is invalid".
            if (string.IsNullOrEmpty(_email))
            {
                EmailErrorMessage = "Please enter your email";
                invalid = true;
            }
            else if (!StringValidation.ValidateEmail(_email))
            {
                EmailErrorMessage = "Your email is invalid";
                invalid = true;
            }
            else
            {
                EmailErrorMessage = null;
            }

            // Length counts UTF-16 characters: "abcdefg" (7) fails, while "abcdefgh" (8) passes.
            if (string.IsNullOrEmpty(_password))
            {
                PasswordErrorMessage = "Please enter your password";
                invalid = true;
            }
            else if (_password.Length < 8)
            {
                PasswordErrorMessage = "Password must be at least 8 characters";
                invalid = true;
            }
            else
            {
                PasswordErrorMessage = null;
            }

            if (string.IsNullOrEmpty(_firstname))
            {
                FirstNameErrorMessage = "Please enter your name";
                invalid = true;
            }
            else
            {
                FirstNameErrorMessage = null;
            }

            // A missing last name reports through FirstNameErrorMessage with the same text; there
            // is no else branch here, so only the first-name check above clears that message.
            if (string.IsNullOrEmpty(_lastname))
            {
                FirstNameErrorMessage = "Please enter your name";
                invalid = true;
            }


            if (string.IsNullOrEmpty(_town))
            {
                TownErrorMessage = "Please enter your town";
                invalid = true;
            }
            else
            {
                TownErrorMessage = null;
            }

            if (invalid)
                return;

            // Refreshes every binding once all checks have passed and before the request starts.
            RaiseAllPropertiesChanged();

            ShowProgressDialog(Strings.Registering);
            MagentoCustomer registerCustomer = new MagentoCustomer();
            registerCustomer.Email = _email;
            registerCustomer.Password = _password;
            registerCustomer.FirstName = _firstname;
            registerCustomer.LastName = _lastname;
            registerCustomer.Town = _town;
            registerCustomer.PassCode = _passcode;
            HttpResponse<MagentoRegistrationResponse> response = await MagentoHelper.Register(registerCustomer);
            HideProgressDialog();

            // The success path needs HTTP 200, a non-null Data and a Status other than
            // UnknownError; every other outcome, such as a 500 or an empty body, shows the generic
            // "try again later" message.
            if (response.StatusCode == System.Net.HttpStatusCode.OK && response.Data != null && response.Data.Status != ResponseStatus.UnknownError)
            {
                // An existing email (TaskSpecificCode 1) is tested before the customer id, so it
                // wins even if an id is also returned.
                if (response.Data.TaskSpecificCode == (int)RegisterResponseCode.EmailAlreadyExists)
                {
                    await ShowMessage("If you've forgotten your password, please use the link on the previous page.", "You already have an account!", Strings.Ok);
                }
                else if (response.Data.CustomerId != 0)
                {

                    // Credentials and IsUserLoggedIn are set on the helpers before GetWishList is
                    // called further down.
                    App.HttpHelper.SetUserCredentials(_email, _password);
                    App.MagentoHelper.SetUserDetails(_email, _password);
                    App.MagentoHelper.IsUserLoggedIn = true;
                    var protectedData = Cirrious.CrossCore.Mvx.Resolve<Beezy.MvvmCross.Plugins.SecureStorage.IMvxProtectedData>();
                    protectedData.Protect("email", _email);
                    protectedData.Protect("password", _password);

                    await ShowMessage("", Strings.RegistrationCompleteTitle, Strings.Ok);
                    // Published only after the user dismisses the completion message, because
                    // ShowMessage is awaited.
                    App.Messenger.Publish<RegisterCompleteMessage>(new RegisterCompleteMessage(this));

                    var wishlist = await App.MagentoHelper.GetWishList();
                    // A wishlist response without data publishes nothing, and the view model still
                    // closes.
                    if (wishlist.Data != null)
                    {
                        App.Messenger.Publish<ProductToWishlistMessage>(new ProductToWishlistMessage(this, wishlist.Data));
                    }

                    Close(this);
                }
                else
                {
                    await ShowMessage(Strings.RegistrationFailedMessage, Strings.RegistrationFailedTitle, Strings.Ok);
                }
            }
            else
            {
                await ShowMessage(Strings.PleaseTryAgainLater, "Registration failure", Strings.Ok);
            }
        }

        public void GoBack()
        {
            Close(this);
        }

        private MvxCommand _registerCommand;
        public MvxCommand RegisterCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                _registerCommand = _registerCommand ?? new MvxCommand(Register);
                return _registerCommand;
            }
        }

        /// <summary>
        /// Compared with the response's TaskSpecificCode; only EmailAlreadyExists is tested.
        /// </summary>
        public enum RegisterResponseCode
        {
            None = 0,
            EmailAlreadyExists = 1,
        }

    }
}
