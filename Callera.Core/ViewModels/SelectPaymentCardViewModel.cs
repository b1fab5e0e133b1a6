/*
 * Lets the user pick, add or remove a stored payment card for one store, then passes the chosen
 * card on. Navigation hands in a passcode and a serialised store, and the passcode is used to
 * fetch the card list from the remote service. Each card array from loading, adding or removing
 * goes through UpdateCardList, which rebuilds one observable list and keeps the array in _cards.
 * Changing any item's Selected value rebuilds that list from _cards. Adding a card works by a
 * messenger subscription that stays open until the add screen reports back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;

using Callera.Core.Model;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Extensions;

using Callera.Core.Resources;

namespace Callera.Core.ViewModels
{
	public class SelectPaymentCardViewModel : ViewModelBase
	{
		#region Private Fields

		private MagentoStore _store;
		/// <summary>
		/// The card array shown last, kept so a change of selection can rebuild the list from the
		/// same data.
		/// </summary>
		private MagentoPaymentCardMask[] _cards;
		private ObservableCollection<PaymentCardItem> _paymentCardItems;
		/// <summary>
		/// Set only while the add-card screen may reply; cleared when its message arrives or on
		/// Confirm.
		/// </summary>
		private MvxSubscriptionToken _addCardToken;
		private string _passcode;

		#endregion

		#region Overriden Methods

		/// <summary>
		/// Initialise is async void and is not awaited, so this returns before the cards have
		/// loaded.
		/// </summary>
		protected override void InitFromBundle(IMvxBundle parameters)
		{
			base.InitFromBundle(parameters);

			parameters.Data.TryGetValue("passcode", out _passcode);
			string serialisedStore;
			if (parameters.Data.TryGetValue("store", out serialisedStore))
			{
				_store = App.Serialisation.Deserialise<MagentoStore>(serialisedStore);
			}

			Initialise();
		}

		private async void Initialise()
		{
			// Without a passcode the cards can't be requested, so the screen reports an error and
			// closes.
			if (string.IsNullOrEmpty(_passcode))
			{
				await ShowMessage(Strings.TryAgainLater, Strings.CardRetrievalError);
				Close(this);
				return;
			}

			LoadFailed = false;

			//Load cards
			ShowProgressDialog("Retrieving Payment Cards");
			var response = await App.MagentoHelper.GetPaymentCards(_passcode);
			HideProgressDialog();

			// The first check covers the call itself, and a missing Data counts as an error; the
			// second covers an error carried inside the reply.
			if (await ServiceExtensions.DisplayMessageIfError(response, Strings.CardRetrievalError, response.Data == null))
			{
				LoadFailed = true;
				return;
			}

			if (await response.Data.DisplayMessageIfError(Strings.CardRetrievalError))
			{
				LoadFailed = true;
				return;
			}

			UpdateCardList(response.Data.Cards, 0);
			HideProgressDialog();
		}

		#endregion

		#region Public Properties

		public string StoreName
		{
			// Needs the bundle to have carried a store, since _store stays null otherwise.
			get { return _store.Name; }
		}

		public ObservableCollection<PaymentCardItem> PaymentCardItems
		{
			get { return _paymentCardItems; }
		}

		#endregion

		#region Private Methods

		private void UpdateCardList(MagentoPaymentCardMask[] cards, int cardIdToSelect)
		{
			// The list is created and hooked once, so every later Add attaches its item handler;
			// later calls empty and refill it.
			if (_paymentCardItems == null)
			{
				_paymentCardItems = new ObservableCollection<PaymentCardItem>();
				_paymentCardItems.CollectionChanged += CollectionChanged;
			}
			else
			{
				_paymentCardItems.Clear();
			}

			var cardViewModels = cards.GetItems();
			foreach (var cardViewModel in cardViewModels)
			{
				// Selected is set before Add, before the handler is attached, so marking the card
				// starts no further rebuild. A value of 42 marks the item with Id 42; 0 marks
				// none.
				if (cardIdToSelect != 0 && cardViewModel.Id == cardIdToSelect)
				{
					cardViewModel.Selected = true;
				}

				_paymentCardItems.Add(cardViewModel);
			}

			_cards = cards;

			RaisePropertyChanged(() => PaymentCardItems);
		}

		private void NewCardAdded(NewCardAddedMessage message)
		{
			// Unsubscribing first means one add round gives one update.
			if (_addCardToken != null)
			{
				App.Messenger.Unsubscribe<NewCardAddedMessage>(_addCardToken);
				_addCardToken = null;
			}

			UpdateCardList(message.Cards, 0);
		}

		private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (PaymentCardItem newItem in e.NewItems)
				{
					newItem.PropertyChanged += PaymentCardItem_PropertyChanged;
				}
			}

			if (e.OldItems != null)
			{
				foreach (PaymentCardItem oldItem in e.OldItems)
				{
					oldItem.PropertyChanged -= PaymentCardItem_PropertyChanged;
				}
			}
		}

		private void PaymentCardItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var paymentCardItem = (PaymentCardItem)sender;

			// Any change to Selected rebuilds the whole list from _cards, and this item's Id
			// becomes the one that is marked.
			if (e.PropertyName == "Selected")
			{
				UpdateCardList(_cards, paymentCardItem.Id);
			}
		}

		#endregion

		#region Public Methods

		public async void RemovePaymentCard()
		{
			// When the cards failed to load there is no list, and nothing counts as selected.
			var selectedCard = PaymentCardItems == null ? null : PaymentCardItems.FirstOrDefault(a => a.Selected);
			if (selectedCard == null)
			{
				await ShowMessage(Strings.NoCardSelectedMessage, Strings.NoCardSelectedTitle);
				return;
			}

			ShowProgressDialog(Strings.Remove);

			// The reply carries the remaining cards, and they replace the list.
			var response = await App.MagentoHelper.RemovePaymentCard(selectedCard.Id);

			HideProgressDialog();

			if (await ServiceExtensions.DisplayMessageIfError(response, Strings.AddCardError, response.Data == null))
			{
				return;
			}

			if (await response.Data.DisplayMessageIfError(Strings.AddCardError))
			{
				return;
			}

			UpdateCardList(response.Data.Cards, 0);
		}

		public async void AddNewPaymentCard()
		{
			//Show confirmation
			await ShowMessage("For your security your card details are not stored on your device, but stored with our PCI approved payment service provider. More information at www.callera.co.uk", "Secure Payments", "OK");

			// The subscription starts only after the notice is dismissed.
			_addCardToken = App.Messenger.Subscribe<NewCardAddedMessage>(NewCardAdded);
			ShowViewModel<AddPaymentCardViewModel>();
		}

		public async void Confirm()
		{
			var selectedCard = _paymentCardItems == null ? null : _paymentCardItems.FirstOrDefault(a => a.Selected);
			if (selectedCard == null)
			{
				await ShowMessage(Strings.NoCardSelectedMessage, Strings.NoCardSelectedTitle);
				return;
			}

			// Drops any pending add-card subscription, so no message reaches this screen after it
			// closes.
			if (_addCardToken != null)
			{
				Mvx.Resolve<IMvxMessenger>()
					.Unsubscribe<NewCardAddedMessage>(_addCardToken);
				_addCardToken = null;
			}

			var storeParameters = new Dictionary<string, string>();
			storeParameters.Add("card", App.Serialisation.Serialise(selectedCard));
			storeParameters.Add("store", App.Serialisation.Serialise(_store));

			ShowViewModel<SettingsViewModel>(storeParameters);
			Close(this);
		}

		#endregion
	}
}
