/*
 * Drives a sign-in screen. It checks the entered email and password and shows any field errors
 * through bindable properties, then signs in through MagentoHelper. On success it stores the
 * credentials in the HTTP and Magento helpers and in protected storage, fetches the wishlist,
 * publishes it and closes. A second command requests a password reset for the email after the same
 * email checks, and a third opens registration.
 */
using System;
using Callera.Core.Model;
using Callera.Core.Utility;
using Beezy.MvvmCross.Plugins.SecureStorage;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using Callera.Core.Resources;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Helpers;


namespace Callera.Core.ViewModels {
    public class LoginViewModel : ViewModelBase {

        private string _emailErrorMessage;
        private string _passwordErrorMessage;
        private string _email;
        private string _password;


        public LoginViewModel() {
        }

        private void RegistrationComplete(RegisterCompleteMessage message)
        {
            Close(this);
        }
        /// <summary>
        /// Compared with TaskSpecificCode on the login response; Login checks only InvalidDetails
        /// (1).
        /// </summary>
        private enum LoginResponseCode
        {
            None = 0,
            InvalidDetails = 1
        }

        #region Public Properties

        /// <summary>
        /// Email and Password raise no change notification, so the commands read whatever the view
        /// last wrote into the backing fields.
        /// </summary>
        public string Email {
            get {
                return _email;
            }
            set {
                _email = value;
            }
        }

        public string Password {
            get {
                return _password;
            }
            set {
                _password = value;
            }
        }

        /// <summary>
        /// Raising PropertyChanged lets the view show or clear the message; assigning null clears
        /// it.
        /// </summary>
        public string EmailErrorMessage {
            get {
                return _emailErrorMessage;
            }
            set {
                _emailErrorMessage = value;
                RaisePropertyChanged(() => EmailErrorMessage);
            }
        }

        public string PasswordErrorMessage {
            get {
                return _passwordErrorMessage;
            }
            set {
                _passwordErrorMessage = value;
                RaisePropertyChanged(() => PasswordErrorMessage);
            }
        }
        #endregion

        /// <summary>
        /// Checks only the email and ignores the password. An empty email sets "Please enter your
        /// email" and returns before any network call.
        /// </summary>
        async private void SendPasswordReset()
        {
            var invalid = false;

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
            if (invalid)
                return;


            ShowProgressDialog (Strings.SigningIn);
            var response = await MagentoHelper.ResetPassword(_email);
            HideProgressDialog();

            // A non-OK status, a missing body or an UnknownError status all show the same retry
            // message and keep the screen open.
            if (response.StatusCode != System.Net.HttpStatusCode.OK || response.Data == null || response.Data.Status == ResponseStatus.UnknownError)
            {
                await ShowMessage (Strings.PleaseTryAgainLater, Strings.LoginErrorTitle, Strings.Ok);
                return;
            }

            // The view model closes only after the user dismisses this awaited message.
            await ShowMessage ("Please check your email inbox", "New password sent", Strings.Ok);

            Close(this);
        }

        #region Commands

        public void Close()
		{
            Close(this);
        }

        private MvxCommand _loginCommand;

		private MvxCommand _registerCommand;

        private void Register()
        {
            ShowViewModel<RegisterViewModel>();
        }

        public MvxCommand LoginCommand
		{
			get
			{
				// Created once and cached, so every binding gets the same command instance.
				_loginCommand = _loginCommand ?? new MvxCommand(Login);
				return _loginCommand;
			}
		}

        public MvxCommand RegisterCommand
        {
            get
            {
                _registerCommand = _registerCommand ?? new MvxCommand(Register);
                return _registerCommand;
            }
        }

        private MvxCommand _sendPasswordResetCommand;
        public MvxCommand SendPasswordResetCommand
        {
            get
            {
                _sendPasswordResetCommand = _sendPasswordResetCommand ?? new MvxCommand(SendPasswordReset);
                return _sendPasswordResetCommand;
            }
        }

        async private void Login()
        {
            MagentoWishList wishlist = null;

            // Returns at once while Loading is true, so a repeated tap does not start a second
            // sign-in.
            if (Loading) {
                return;
            }

			// All fields are checked first so every error message shows at once.
			var invalid = false;

			if (string.IsNullOrEmpty(_email)) {
				EmailErrorMessage = "Please enter your email";
				invalid = true;
			} else if (!StringValidation.ValidateEmail(_email)) {
				EmailErrorMessage = "Your email is invalid";
				invalid = true;
			} else {
				EmailErrorMessage = null;
			}

			// The password only has to be non-empty; it has no format rule.
			if (string.IsNullOrEmpty(_password)) {
				PasswordErrorMessage = "Please enter your password";
				invalid = true;
			} else {
				PasswordErrorMessage = null;
			}

            if (invalid)
                return;

            // Refreshes every binding before the request starts.
            RaiseAllPropertiesChanged();

			ShowProgressDialog (Strings.SigningIn);
			var response = await MagentoHelper.Login (_email, _password);
			HideProgressDialog();


			// Covers transport and server failures; wrong credentials arrive as a successful
			// response and are handled next.
			if (response.StatusCode != System.Net.HttpStatusCode.OK || response.Data == null || response.Data.Status == ResponseStatus.UnknownError) {
				await ShowMessage (Strings.PleaseTryAgainLater, Strings.LoginErrorTitle, Strings.Ok);
				return;
			}

            // Any TaskSpecificCode other than 1 counts as a successful sign-in.
            if (response.Data.TaskSpecificCode == (int)LoginResponseCode.InvalidDetails)
            {
                await ShowMessage("Please correct your details and try again.", "Email or password incorrect", Strings.Ok);
                return;
            }

            // Both helpers get the credentials and the logged-in flag before GetWishList is
            // awaited below.
            App.HttpHelper.SetUserCredentials(_email, _password);
			App.MagentoHelper.SetUserDetails(_email, _password);
			App.MagentoHelper.IsUserLoggedIn = true;

            // Saves the email and password under the keys "email" and "password".
            var protectedData = Mvx.Resolve<IMvxProtectedData>();
            protectedData.Protect("email", _email);
            protectedData.Protect("password", _password);

            var wishlistResponse = await App.MagentoHelper.GetWishList();

            wishlist = wishlistResponse.Data;

            // The wishlist is published only when the response carries one, but the screen closes
            // either way.
            if (wishlist != null) {
                App.Messenger.Publish (new ProductToWishlistMessage (this, wishlist));
            }

            Close(this);
        }

        #endregion
    }
}
