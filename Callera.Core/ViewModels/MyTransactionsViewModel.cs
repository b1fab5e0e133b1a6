/*
 * Loads the transaction history once, when the screen is initialised, behind a progress dialog. On
 * an error it sets LoadFailed and closes the screen. Otherwise it sets Transactions, which
 * notifies bound views. Because of ||, response.Data is checked only after the response check
 * passes.
 */
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Model;
using Callera.Core.Resources;

namespace Callera.Core.ViewModels
{
	public class MyTransactionsViewModel : ViewModelBase
	{
		private MagentoTransaction[] _transactions;

		protected override void InitFromBundle (IMvxBundle parameters)
		{
			base.InitFromBundle (parameters);
			Initialise ();
		}

		private async void Initialise ()
		{
			ShowProgressDialog (Strings.LoadingProcessing);
			LoadFailed = false;
			var response = await App.MagentoHelper.GetTransactionHistory ();
			HideProgressDialog ();

			if (await response.DisplayMessageIfError (Strings.DataEntryErrorMessage, response.Data == null) || await response.Data.DisplayMessageIfError (Strings.DataEntryErrorMessage))
			{
				LoadFailed = true;
				Close (this);
				return;
			}

			Transactions = response.Data.Transactions;
		}

		public MagentoTransaction[] Transactions
		{
			get
			{
				return _transactions;
			}
			set
			{
				_transactions = value;
				RaisePropertyChanged (() => Transactions);
			}
		}
	}
}
