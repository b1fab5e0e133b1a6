/*
 * Runs a five-digit passcode keypad that, depending on the mode passed in its bundle, verifies an
 * existing passcode, changes it, or creates a new one against the server through
 * App.MagentoHelper. InitFromBundle reads the mode and store, then CheckMode asks the server
 * whether a passcode exists and switches to Create if none does. Keypad and backspace commands
 * feed UpdatePasscode, which builds Digits and acts once five are entered. A successful check or
 * creation moves on to the account page or to payment-card selection, carrying the passcode and
 * store, or simply closes after a change.
 */
using System;
using System.Collections.Generic;

using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Model;
using Callera.Core.Resources;
using Callera.Core.Model.Enums;

namespace Callera.Core.ViewModels
{
	public class PasscodeEntryViewModel : ViewModelBase
	{
        #region Private Variables 

        /// <summary>
        /// Raw typed digits; null until the first keypress, which UpdatePasscode turns into an
        /// empty string before appending.
        /// </summary>
        private string _digits;
        private string _detailMessage;
        private PasscodeEntryType _entryType;
        /// <summary>
        /// Read from the bundle and only serialised again to hand on to the payment-card screen.
        /// </summary>
        private MagentoStore _store;

        /// <summary>
        /// The first entry and its confirmation in Create mode; an empty first entry means the
        /// keypad is waiting for the first passcode, which PageTitle also reads.
        /// </summary>
        private string _createFirstSetOfDigits, _createSecondSetOfDigits;
        /// <summary>
        /// Set only after a Change verification succeeds; being non-null later tells a completed
        /// change apart from a fresh creation.
        /// </summary>
        private string _currentPasscode;

        private MvxCommand<string> _keypadButtonCommand;
        private MvxCommand _backspaceCommand;
        #endregion

        #region Lifecycle
        /// <summary>
        /// Missing "mode" or "store" keys leave the enum default and a null store in place.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            string passcodeEntryType, store;
            if (parameters.Data.TryGetValue("mode", out passcodeEntryType))
                _entryType = App.Serialisation.Deserialise<PasscodeEntryType>(passcodeEntryType);

            if (parameters.Data.TryGetValue("store", out store))
                _store = App.Serialisation.Deserialise<MagentoStore>(store);
            

            // CheckMode is async void, so this method returns before the server answers and
            // keypresses can arrive in the requested mode meanwhile.
            CheckMode();
        }

        private async void CheckMode()
        {
            this.ShowProgressDialog("checking account");

            var passcodeExistsResponse = await App.MagentoHelper.PasscodeExists();

            this.HideProgressDialog();

            // A non-200 reply, a missing body or any status other than Ok all count as failure and
            // close the screen after the message.
            if (passcodeExistsResponse.StatusCode != System.Net.HttpStatusCode.OK || passcodeExistsResponse.Data == null
                || passcodeExistsResponse.Data.Status != ResponseStatus.Ok)
            {
                await ShowMessage(Strings.PleaseTryAgainLater, "Account verification failed", Strings.Ok, null);
                this.Close(this);
                return;
            }

            // With no passcode on the account, any requested mode becomes Create; both titles are
            // bound, so they are refreshed here.
            if (!passcodeExistsResponse.Data.ResponseValue)
            {
                _entryType = PasscodeEntryType.Create;
                this.RaisePropertyChanged(() => MenuTitle);
                this.RaisePropertyChanged(() => PageTitle);
            }
        }

        /// <summary>
        /// The string "b" is the backspace token; any other string is appended as-is, so the
        /// five-digit check counts characters, not keypresses.
        /// </summary>
        public async void UpdatePasscode(string digit)
        {
            // Cleared before the Digits setter raises DetailMessage's change notification, so the
            // bound message shows empty.
            _detailMessage = string.Empty;

            switch (digit)
            {
                case "b":
                    // For example "123" becomes "12"; backspace on an empty or null entry leaves
                    // an empty string.
                    Digits = !string.IsNullOrEmpty(Digits) ? Digits.Substring(0, Digits.Length - 1) : string.Empty;
                    break;
                default:
                    Digits = Digits ?? string.Empty;
                    Digits += digit;
                    break;
            }

            // Five digits completes an entry; every branch below clears Digits or leaves this
            // screen.
            if (Digits.Length == 5)
            {
                switch (_entryType)
                {
                    case PasscodeEntryType.Verification:
                    case PasscodeEntryType.Validate:
                    case PasscodeEntryType.Change:

                        this.ShowProgressDialog("verifying");

                        var verifyPasscodeResponse = await App.MagentoHelper.VerifyPasscode(_digits);

                        this.HideProgressDialog();

                        // Unlike CheckMode, only an UnknownError status is treated as a call
                        // failure here; a wrong passcode is reported through ResponseValue being
                        // false.
                        if (verifyPasscodeResponse.StatusCode != System.Net.HttpStatusCode.OK || verifyPasscodeResponse.Data == null
                            || verifyPasscodeResponse.Data.Status == ResponseStatus.UnknownError)
                        {
                            await ShowMessage(Strings.PleaseTryAgainLater, "Verification failed", Strings.Ok, null);
                            Digits = string.Empty;
                        }
                        else if (!verifyPasscodeResponse.Data.ResponseValue)
                        {
                            await ShowMessage(Strings.PasscodeIncorrectMessage, Strings.PasscodeIncorrectTitle, Strings.Ok, null);
                            Digits = string.Empty;
                        }
                        else
                        {
                            // Validate leads to the account page; Change keeps the verified
                            // passcode and goes on to enter and confirm the new one as in Create;
                            // Verification leads to checkout with the verified passcode.
                            if (_entryType == PasscodeEntryType.Validate)
                            {
                                this.ShowViewModel<MyAccountViewModel>();
                                this.Close(this);
                            }
                            else if (_entryType == PasscodeEntryType.Change)
                            {
                                // The verified old passcode is needed later, because
                                // ChangePasscode takes the current passcode alongside the new one.
                                _currentPasscode = _digits;
                                _entryType = PasscodeEntryType.Create;
                                Digits = string.Empty;
                                this.RaisePropertyChanged(() => PageTitle);
                            }
                            else
                                ContinueToCheckout(_digits);
                        }
                        break;
                    case PasscodeEntryType.Create:
                        // The first five digits are stored and the keypad cleared; the next five
                        // fill the confirmation slot.
                        if (string.IsNullOrEmpty(_createFirstSetOfDigits))
                        {
                            _createFirstSetOfDigits = this.Digits;
                            this.Digits = string.Empty;

                            this.RaisePropertyChanged(() => PageTitle);
                        }
                        else if (string.IsNullOrEmpty(_createSecondSetOfDigits))
                        {
                            _createSecondSetOfDigits = this.Digits;
                            this.Digits = string.Empty;

                            // On a mismatch both entries are reset, so PageTitle goes back to
                            // asking for a first passcode.
                            if (_createFirstSetOfDigits != _createSecondSetOfDigits)
                            {
                                _createFirstSetOfDigits = null;
                                _createSecondSetOfDigits = null;
                                this.RaisePropertyChanged(() => PageTitle);
                                await ShowMessage("Please enter your new passcode again.", "Passcodes don't match", "Ok", null);
                            }
                            else
                            {
                                this.ShowProgressDialog("confirming");

                                // An empty current passcode is passed because none exists yet when
                                // creating one; a change passes the one verified first.
                                var createPasscodeResponse = await App.MagentoHelper.ChangePasscode(_currentPasscode ?? string.Empty, _createSecondSetOfDigits);

                                this.HideProgressDialog();

                                // Failure also covers a server reply whose ResponseValue is false;
                                // both entries are reset, but _currentPasscode is kept, so a
                                // retried change still sends the verified old passcode.
                                if (createPasscodeResponse.StatusCode != System.Net.HttpStatusCode.OK || createPasscodeResponse.Data == null
                                    || createPasscodeResponse.Data.Status == ResponseStatus.UnknownError || !createPasscodeResponse.Data.ResponseValue)
                                {
                                    await ShowMessage(Strings.PleaseTryAgainLater, "Could not create passcode", Strings.Ok, null);
                                    _createFirstSetOfDigits = null;
                                    _createSecondSetOfDigits = null;
                                    this.RaisePropertyChanged(() => PageTitle);
                                }
                                else if (_currentPasscode != null)
                                    this.Close(this);
                                else
                                    ContinueToCheckout(_createSecondSetOfDigits);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Passes the passcode in plain form and the store re-serialised as navigation parameters,
        /// then closes this screen so back navigation skips the keypad.
        /// </summary>
        private void ContinueToCheckout(string passcode)
        {
            ShowViewModel<SelectPaymentCardViewModel>(new Dictionary<string, string> { { "passcode", passcode}, {"store", App.Serialisation.Serialise(_store) } });
            this.Close(this);
        }

        public void RemoveLastDigit()
        {
            UpdatePasscode("b");
        }
        #endregion

        #region Properties

        public string MenuTitle
        {
            get
            {
                // Validate has no case of its own and falls to the default title.
                switch (_entryType)
                {
                    case PasscodeEntryType.Verification:
                        return "Verification";
                    case PasscodeEntryType.Change:
                        return "Change Passcode";
                    case PasscodeEntryType.Create:
                        return "Create Passcode";
                    default:
                        return "Passcode Entry";
                }
            }
        }

        public string PageTitle
        {
            get
            {
                switch (_entryType)
                {
                    case PasscodeEntryType.Verification:
                        return "To confirm your identity, please enter your passcode";
                    case PasscodeEntryType.Change:
                        return "Please enter your current passcode";
                    case PasscodeEntryType.Create:
                        // Switches between the first-entry prompt and the confirmation prompt
                        // according to whether a first set has been stored.
                        return string.IsNullOrEmpty(_createFirstSetOfDigits) ? "Please enter a 5 digit passcode. This code will be used to secure transactions in the future" : "Please confirm the passcode";
                    default:
                        return "Please enter your passcode";
                }
            }            
        }

        public string DetailMessage
        {
            get
            {
                return _detailMessage;
            }
        }

        /// <summary>
        /// Each typed character becomes " * ", so three digits "***" display as " *  *  * ".
        /// </summary>
        public string DisplayDigits
        {
            get
            {
                return new string('*', _digits.Length).Replace("*", " * ");
            }
        }

        /// <summary>
        /// Notifies DetailMessage and DisplayDigits too, since both are read from state that
        /// changes with each keypress.
        /// </summary>
        public string Digits
        {
            get { return _digits; }
            set
            {
                _digits = value;
                this.RaisePropertyChanged(() => Digits);
                this.RaisePropertyChanged(() => DetailMessage);
                this.RaisePropertyChanged(() => DisplayDigits);
            }
        }

        #endregion

        #region Events

        public MvxCommand<string> KeypadButtonCommand
        {
            get
            {
                // Built once on first access; later reads return the same command instance.
                _keypadButtonCommand = _keypadButtonCommand ?? new MvxCommand<string>(UpdatePasscode);
                return _keypadButtonCommand;
            }
        }

        public MvxCommand BackspaceCommand
        {
            get
            {
                // Routes to RemoveLastDigit, which sends the "b" token through UpdatePasscode.
                _backspaceCommand = _backspaceCommand ?? new MvxCommand(RemoveLastDigit);
                return _backspaceCommand;
            }
        }
        #endregion

        public enum PasscodeResponseCode
        {
            None,
            PasscodeDoesNotExist
        }
    }
}
