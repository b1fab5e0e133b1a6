/*
 * Runs the account screen. On start it fetches the account details and exposes them through
 * Account, closing the screen if the fetch fails. Save sends the current Account back, reports the
 * result and, on success, removes the protected "status" entry. The other commands open the
 * transaction history or sign out. Each service call sits between ShowProgressDialog and
 * HideProgressDialog.
 */
using Beezy.MvvmCross.Plugins.SecureStorage;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Helpers;
using Callera.Core.Model;
using Callera.Core.Resources;

namespace Callera.Core.ViewModels
{
	public class MyAccountViewModel : ViewModelBase
	{
		private MagentoCustomerAccountInfo _account;

		protected override void InitFromBundle (IMvxBundle parameters)
		{
			base.InitFromBundle (parameters);
			Initialise ();
		}

		private async void Initialise ()
		{
			ShowProgressDialog (Strings.LoadingProcessing);
			LoadFailed = false;
			var response = await MagentoHelper.GetAccountInformation ();
			HideProgressDialog ();

			// Because of ||, the Data check runs only when the response check returns false.
			// Either failure sets LoadFailed and closes the screen, leaving Account unset.
			if (await response.DisplayMessageIfError (Strings.DataEntryErrorMessage, response.Data == null) || await response.Data.DisplayMessageIfError (Strings.DataEntryErrorMessage))
			{
				LoadFailed = true;
				Close (this);
				return;
			}

			Account = response.Data.Account;
		}

		public string Email
		{
			// Read from protected storage under the "email" key on every get; this property never
			// raises a change event.
			get { return Mvx.Resolve<IMvxProtectedData> ().Unprotect ("email"); }
		}

		public MagentoCustomerAccountInfo Account
		{
			get
			{
				return _account;
			}
			set
			{
				_account = value;
				RaisePropertyChanged (() => Account);
			}
		}

		private async void Save ()
		{
			ShowProgressDialog (Strings.LoadingProcessing);
			var response = await MagentoHelper.UpdateAccount (_account);
			HideProgressDialog ();

			// A non-OK HTTP status, a missing body or a service status other than Ok each count as
			// failure, and then the "status" entry is kept.
			if (response.StatusCode != System.Net.HttpStatusCode.OK || response.Data == null || response.Data.Status != ResponseStatus.Ok)
			{
				await ShowMessage (Strings.PleaseTryAgainLater, "Account Update failure", Strings.Ok, null);
				return;
			}

			// The account's details are now the person's own, so it no longer counts as autoregistered.
			Mvx.Resolve<IMvxProtectedData> ().Remove ("status");
			await ShowMessage ("Your details have been saved.", "My Account", Strings.Ok, null);
		}

		private void ShowTransactions ()
		{
			ShowViewModel<MyTransactionsViewModel> ();
		}

		private void Logout ()
		{
			App.Logout ();
			App.HttpHelper.Logout ();
			Close (this);
		}

		private MvxCommand _saveCommand;
		public MvxCommand SaveCommand
		{
			get
			{
				_saveCommand = _saveCommand ?? new MvxCommand (Save);
				return _saveCommand;
			}
		}

		private MvxCommand _showTransactionsCommand;
		public MvxCommand ShowTransactionsCommand
		{
			get
			{
				_showTransactionsCommand = _showTransactionsCommand ?? new MvxCommand (ShowTransactions);
				return _showTransactionsCommand;
			}
		}

		private MvxCommand _logoutCommand;
		public MvxCommand LogoutCommand
		{
			get
			{
				_logoutCommand = _logoutCommand ?? new MvxCommand (Logout);
				return _logoutCommand;
			}
		}
	}
}
