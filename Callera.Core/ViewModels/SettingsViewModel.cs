/*
 * A view model for confirming a delivery address and contact number before payment. On navigation
 * it reads an optional serialised store and payment card from the bundle, then loads the
 * customer's account asynchronously to pre-fill three address lines and a phone number. If the
 * load fails it marks LoadFailed and closes itself. The confirm command checks that all four
 * fields are filled and sends them as a shipping update. On success it closes and opens
 * ProcessPaymentViewModel, passing the store and card back on as serialised arguments.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Model;
using Callera.Core.Helpers;

using Callera.Core.Resources;
using System.Collections.Generic;

namespace Callera.Core.ViewModels
{
	public class SettingsViewModel : ViewModelBase
	{
		private string _DelAddr1;
		private string _DelAddr2;
		private string _DelAddr3;
		private string _phone;
		private string _addressErrorMessage;
		private string _phoneErrorMessage;
		private MagentoStore _store;
		private PaymentCardItem _card;
		/// <summary>
		/// Either key may be missing from the bundle, in which case its field stays null and is
		/// handed to Serialise as null when confirming.
		/// </summary>
		protected override void InitFromBundle (IMvxBundle parameters)
		{
			base.InitFromBundle (parameters);
			string store;
			if (parameters.Data.TryGetValue ("store", out store))
			{
				_store = App.Serialisation.Deserialise<MagentoStore> (store);
			}
			string card;
			if (parameters.Data.TryGetValue ("card", out card))
			{
				_card = App.Serialisation.Deserialise<PaymentCardItem> (card);
			}

			Initialise ();
		}

		/// <summary>
		/// Because this is async void, InitFromBundle returns before the account arrives; the
		/// fields fill in later through the property setters, which raise change notifications.
		/// </summary>
		private async void Initialise ()
		{

			ShowProgressDialog (Strings.LoadingProcessing);
			LoadFailed = false;
			var response = await MagentoHelper.GetAccountInformation ();

			HideProgressDialog ();

			// The null check on Data is evaluated as an argument to the first call, and the ||
			// means the second call, which dereferences Data, runs only when the first reports no
			// error.
			if (await response.DisplayMessageIfError (Strings.DataEntryErrorMessage, response.Data == null) || await response.Data.DisplayMessageIfError (Strings.DataEntryErrorMessage))
			{
				LoadFailed = true;
				Close (this);
				return;
			}

			DelAddr1 = response.Data.Account.CustomerAddressLine1;
			DelAddr2 = response.Data.Account.CustomerAddressLine2;
			DelAddr3 = response.Data.Account.CustomerAddressLine3;


			Phone = response.Data.Account.CustomerPhone;

		}
		public string AddressErrorMessage
		{
			get 
			{
				return _addressErrorMessage;
			}
			set
			{
				_addressErrorMessage = value;
				RaisePropertyChanged (() => AddressErrorMessage);
			}
		}
		public string PhoneErrorMessage
		{
			get 
			{
				return _phoneErrorMessage;
			}
			set
			{
				_phoneErrorMessage = value;
				RaisePropertyChanged (() => PhoneErrorMessage);
			}
		}
		public string DelAddr1
		{
			get
			{
				return _DelAddr1;
			}
			set
			{
				_DelAddr1 = value;
				RaisePropertyChanged (() => DelAddr1);
			}
		}
		public string DelAddr2
		{
			get
			{
				return _DelAddr2;
			}
			set
			{
				_DelAddr2 = value;
				RaisePropertyChanged (() => DelAddr2);
			}
		}
		public string DelAddr3
		{
			get
			{
				return _DelAddr3;
			}
			set
			{
				_DelAddr3 = value;
				RaisePropertyChanged (() => DelAddr3);
			}
		}
		public string Phone
		{
			get
			{
				return _phone;
			}
			set
			{
				_phone = value;
				RaisePropertyChanged (() => Phone);
			}
		}

		async void ConfirmAddress ()
		{
			// True when at least one field is empty, and the method returns before anything is
			// saved.
			bool invalid = false;
			if (string.IsNullOrEmpty(_DelAddr1))
			{
				AddressErrorMessage="Please complete your delivery address";
				invalid=true;
			}
			else
			{
				AddressErrorMessage=null;
			}
			if (string.IsNullOrEmpty(_DelAddr2))
			{
				AddressErrorMessage="Please complete your delivery address";
				invalid=true;

			}
			else if (!invalid)
			{
				AddressErrorMessage=null;
			}
			if (string.IsNullOrEmpty(_DelAddr3))
			{
				AddressErrorMessage="Please complete your delivery address";
				invalid=true;

			}
			else if (!invalid)
			{
				AddressErrorMessage=null;
			}
			// The phone check is independent of the address checks, so both messages can show at
			// once.
			if (string.IsNullOrEmpty(_phone))
			{
			
				PhoneErrorMessage="Please enter your contact number";
				invalid=true;
			}
			else
			{
				PhoneErrorMessage=null;
			}
			if (invalid)
			{
				return;
			}

			ShowProgressDialog (Strings.LoadingProcessing);

			MagentoShippingAccountInfo info = new MagentoShippingAccountInfo();
			info.CustomerShippingAddressLine1 = _DelAddr1;
			info.CustomerShippingAddressLine2 = _DelAddr2;
			info.CustomerShippingAddressLine3 = _DelAddr3;
			info.CustomerPhone                = _phone;

			var response = await MagentoHelper.UpdateShippingAccount(info);

			HideProgressDialog ();
			// Only a non-OK status, missing data or UnknownError is treated as failure; any other
			// response status carries on to payment.
			if (response.StatusCode != System.Net.HttpStatusCode.OK || response.Data == null || response.Data.Status == ResponseStatus.UnknownError)
			{
				await ShowMessage (Strings.PleaseTryAgainLater, "Account Update failure", Strings.Ok, null);
				Close (this);
				return;
			}


			// The card and store received at navigation are passed through unchanged; this view
			// model is closed before the payment one is shown.
			Dictionary<string,string> args=new Dictionary<string, string> ();
			args.Add ("card", App.Serialisation.Serialise (_card));
			args.Add ("store",App.Serialisation.Serialise (_store));
			Close (this);
			ShowViewModel <ProcessPaymentViewModel>(args);
		}

		private MvxCommand _confirmaddressCommand;

		public MvxCommand ConfirmAddressCommand
		{
			get
			{
				// The command is created on first access and the same instance is returned
				// afterwards.
				_confirmaddressCommand = _confirmaddressCommand ?? new MvxCommand (ConfirmAddress);
				return _confirmaddressCommand;
			}
		}
	}
}
