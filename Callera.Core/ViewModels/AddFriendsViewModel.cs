using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Extensions;
using Callera.Core.Model;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Callera.Core.ViewModels
{
	/// <summary>
	/// Add Friends View Model which is called when a user wants to search and add a friend
	/// </summary>
	public class AddFriendsViewModel : ViewModelBase
	{
		/// <summary>
		/// Search Results
		/// </summary>
		MagentoFriendsListItem[] _searches;
		/// <summary>
		/// Observable Collection hooked up to ListView
		/// </summary>
		ObservableCollection<FriendsListItem> _searchesListItems;
		/// <summary>
		/// Search name
		/// </summary>
		string _searchname;

		#region Init

		/// <summary>
		/// cycle for the initialisation step
		/// calls the initialisation functions
		/// </summary>
		/// <param name="parameters"></param>
		protected override void InitFromBundle(IMvxBundle parameters)
		{
			base.InitFromBundle(parameters);

			Initialise();
		}

		/// <summary>
		/// Initialises this instance.
		/// </summary>
		private void Initialise()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the name of the search.
		/// </summary>
		/// <value>The name of the search.</value>
		public string SearchName
		{
			get
			{
				return _searchname;
			}
			set
			{
				_searchname = value;
			}
		}

		///<summary>
		///Summary: gets the search list items that are in the observable collection
		///</summary>
		///<returns>Returns ObservableCollection`1,a list of accounts found in the searching</returns>
		public ObservableCollection<FriendsListItem> SearchListItems { get { return _searchesListItems; } }

		#endregion

		#region Search

		/// <summary>
		/// search for a friend from the API and updates the list of these items
		/// </summary>
		public async void Search()
		{
			// A null or empty name makes no call and shows no message.
			if (!string.IsNullOrEmpty(_searchname))
			{
				ShowProgressDialog("Searching...");
				// The progress dialog is shown before awaiting the call. If FindFriends throws,
				// the exception escapes this async void method and the dialog is never hidden.
				HttpResponse<MagentoFriendsList> response = await App.MagentoHelper.FindFriends(_searchname);
				HideProgressDialog();
				// A response that is OK with known status but no Friends array leaves the previous
				// results on screen.
				if (response.StatusCode != System.Net.HttpStatusCode.OK || response.Data == null || response.Data.Status == ResponseStatus.UnknownError)
				{
					await ShowMessage(Strings.PleaseTryAgainLater, "Search failure", Strings.Ok);
				}
				else
				{
					if (response.Data.Friends != null)
					{
						_searches = response.Data.Friends;
						UpdateSearchesList(_searches, null);
					}
				}
			}
		}

		/// <summary>
		/// update the list of search observable list properties
		/// </summary>
		/// <param name="searches">the search results</param>
		/// <param name="NameToSelect">the e-mail of the friend to mark as selected</param>
		private void UpdateSearchesList(MagentoFriendsListItem[] searches, string NameToSelect)
		{
			// if the container of the search list items is null create new instance
			if (_searchesListItems == null)
			{
				_searchesListItems = new ObservableCollection<FriendsListItem>();
				// The handler is attached once, when the collection is first created, and is never
				// removed for the life of this view model.
				_searchesListItems.CollectionChanged += CollectionChanged;
			}
			else 
			{
				// clear the collection if its not null
                _searchesListItems.Clear();            
			}

			// create a new list of the friends list extension
			IList<FriendsListItem> searchResults = searches.GetItems();

			// loops through the search results list and adds them to the container
			foreach (FriendsListItem listItem in searchResults)
			{
				// Matching is by FriendEmail, so if two results share an e-mail, both are marked
				// selected.
				if (NameToSelect != null && listItem.FriendEmail == NameToSelect)
				{
					// Setting Selected here happens before the item is added to the collection and
					// hooked, so it does not re-enter FriendsListItem_PropertyChanged.
					listItem.Selected = true;
				}
				_searchesListItems.Add(listItem);
			}

			RaisePropertyChanged(() => SearchListItems);
		}

		#endregion

		#region Model Events
		/// <summary>
		/// Event Handler for the collection changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (FriendsListItem item in e.NewItems)
				{
					item.PropertyChanged += FriendsListItem_PropertyChanged;
				}
			}

			if (e.OldItems != null)
			{
				foreach (FriendsListItem item in e.OldItems)
				{
					item.PropertyChanged -= FriendsListItem_PropertyChanged;
				}
			}
		}

		/// <summary>
		/// Event Handler triggered when property changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void FriendsListItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			FriendsListItem friendListItem = (FriendsListItem)sender;
			if (e.PropertyName == "Selected")
			{
				// Rebuilding from _searches replaces every item, so the collection handler unhooks
				// the old items and hooks the new ones. Only the item whose e-mail matches stays
				// selected, which keeps at most one selection across results; an unselected item
				// leaves none selected.
				UpdateSearchesList(_searches, friendListItem.Selected ? friendListItem.FriendEmail : null);
			}
		}

		#endregion

		#region Actions

		/// <summary>
		/// send HTTP call to API to add a friend to the middleware, handles the general responses from API
		/// </summary>
		public async void Confirm()
		{
			// When no search has run yet, the collection is null and this is treated as nothing
			// selected.
			FriendsListItem searchItem = _searchesListItems == null ? null : _searchesListItems.FirstOrDefault(a => a.Selected);

			//If there is no friend selected, ask the user to select a friend
			if (searchItem == null)
			{
				await ShowMessage("You must select a friend to connect with.", "Connect with Friend's", Strings.Ok);
				return;
			}

			// Show progressbar when trying to add friend
			ShowProgressDialog("Adding...");
			HttpResponse<MagentoFriendsList> response = await App.MagentoHelper.AddFriend(searchItem.FriendEmail);
			HideProgressDialog();

			var limitReached = await response.DisplayMessageIfError("Friend Limit Reached", response.Data == null);
			// Response.Data is only dereferenced when the limit check did not report, and that
			// check passes "Data == null" as its condition.
			var dataError = !limitReached && await response.Data.DisplayMessageIfError(Strings.Remove);

			// check if a new Friend was added
			if (limitReached || dataError)
			{
				Close(this);
			}
			else
			{
				//add friend's list is updated
				App.Messenger.Publish<NewFriendAddedMessage>(new NewFriendAddedMessage(this, response.Data.Friends));
				Close(this);
			}
		}

		/// <summary>
		/// go back to the previous page, render the return
		/// </summary>
		public void GoBack()
		{
			Close(this);
		}

		#endregion

		private MvxCommand _searchCommand;
		/// <summary>
		/// Search Command
		/// </summary>
		/// <value>The search command.</value>
		public MvxCommand SearchCommand
		{
			get
			{
				// The command is created lazily on first access and the same instance is reused
				// after that.
				_searchCommand = _searchCommand ?? new MvxCommand(Search);
				return _searchCommand;
			}
		}
	}
}
