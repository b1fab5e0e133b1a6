/*
 * Lets the user pick one friend from a list fetched through App.MagentoHelper, then view that
 * friend's wishlist, remove the friend, or go on to add new ones. InitFromBundle starts the load,
 * and UpdateFriendsList rebuilds the observable list whenever friend data arrives: from the first
 * fetch, from a removal response, or from a NewFriendAddedMessage. Each item's PropertyChanged is
 * hooked through the collection's CollectionChanged handler. Because of that, toggling Selected on
 * any item rebuilds the list from the cached _friends array, with at most that one email selected.
 * The NewFriendAddedMessage subscription is taken only in AddNewFriend and is dropped either when
 * the message arrives or in Confirm.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Model;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Extensions;
using Callera.Core.Resources;
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Callera.Core.ViewModels
{
    public class SelectFriendsViewModel : ViewModelBase
    {
        #region fields
        /// <summary>
        /// Last friends array the list was built from, kept so that a selection change can rebuild
        /// the list without fetching again.
        /// </summary>
        private MagentoFriendsListItem[] _friends;
        private ObservableCollection<FriendsListItem> _friendsListItems;
        /// <summary>
        /// Token for the NewFriendAddedMessage subscription made in AddNewFriend; it is null
        /// whenever no subscription is held.
        /// </summary>
        private MvxSubscriptionToken _addFriendsToken;
        #endregion

        #region ctor
        public SelectFriendsViewModel()
        {           
        }
        #endregion
        #region overrides
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // Initialise is async void and is not awaited, so InitFromBundle returns before the
            // friends arrive.
            Initialise();
        }
        #endregion
        #region private methods
        private async void Initialise()
        {
            LoadFailed = false;
            ShowProgressDialog("Retrieving Friends");
            var friendsResponse = await App.MagentoHelper.GetFriends();
            HideProgressDialog();
            // Passing Data == null makes a missing payload count as a failed request, and the
            // response-level check below then runs only when Data is present.
            var requestFailed = await friendsResponse.DisplayMessageIfError(Callera.Core.Resources.Strings.CardRetrievalError, friendsResponse.Data == null);
            var responseFailed = requestFailed ? false : await friendsResponse.Data.DisplayMessageIfError(Callera.Core.Resources.Strings.CardRetrievalError);

            if (requestFailed || responseFailed)
            {
                // On a failed first load the list is still null, which RemoveFriend and Confirm
                // treat as no selection.
                LoadFailed = true;
                return;
            }

            UpdateFriendsList(friendsResponse.Data.Friends, null);
            HideProgressDialog();
        }
        #endregion

        public ObservableCollection<FriendsListItem> FriendsListItems
        {
            get
            {
                return _friendsListItems;
            }
        }

        /// <summary>
        /// For example, selecting the item with email b calls this with NameToSelect b, and the
        /// list is cleared and refilled with only the item whose FriendEmail equals b marked
        /// Selected.
        /// </summary>
        private void UpdateFriendsList(MagentoFriendsListItem[] friends, string NameToSelect)
        {
            // The collection is created once and reused afterwards, so views bound to
            // FriendsListItems keep the same instance, and CollectionChanged is attached only at
            // creation.
            if (_friendsListItems == null)
            {
                _friendsListItems = new ObservableCollection<FriendsListItem>();
                _friendsListItems.CollectionChanged += CollectionChanged;
            }
            else
            {
                _friendsListItems.Clear();
            }

            var items = friends.GetItems();

            foreach (var item in items)
            {
                // Selected is set before Add, and CollectionChanged attaches the selection handler
                // to an item only during Add.
                if (NameToSelect != null)
                {
                    if (item.FriendEmail == NameToSelect)
                    {
                        item.Selected = true;
                    }
                }
                _friendsListItems.Add(item);
            }  
            // The array is cached only after the loop, so it matches what the list now shows.
            _friends = friends;
            RaisePropertyChanged(() => FriendsListItems);
            
        }

        private void NewFriendAdded(NewFriendAddedMessage message)
        {
            if (_addFriendsToken != null)
            {
                // The subscription is one-shot: it is released on the first message, before the
                // list is rebuilt from the friends that message carries.
                App.Messenger.Unsubscribe<NewFriendAddedMessage>(_addFriendsToken);
                _addFriendsToken = null;
            }
            UpdateFriendsList(message.Friends, null);
        }
        /// <summary>
        /// Add or remove the propertychanged event from the friends list when they are removed or added to the collection
        /// </summary>
        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (FriendsListItem newItem in e.NewItems)
                {
                    newItem.PropertyChanged += FriendsListItem_PropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (FriendsListItem oldItem in e.OldItems)
                {
                    oldItem.PropertyChanged -= FriendsListItem_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Selecting one friend rebuilds the list with only that email selected, clearing any
        /// earlier selection; unselecting it leaves none selected.
        /// </summary>
        private void FriendsListItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = (FriendsListItem)sender;

            // Only changes to Selected trigger a rebuild; any other property notification is
            // ignored.
            if (e.PropertyName == "Selected")
            {
                UpdateFriendsList(_friends, item.Selected ? item.FriendEmail : null);
            }
        }

        public async void RemoveFriend()
        {
            // When the friends failed to load there is no list, and nothing counts as selected.
            FriendsListItem friend = _friendsListItems == null ? null : _friendsListItems.FirstOrDefault(a => a.Selected);
            if (friend == null)
            {
                await ShowMessage("You must select a friend to remove.", "Remove Friend", Strings.Ok);
                return;
            }
            ShowProgressDialog("Removing...");
            // Removal goes by the selected friend's email, and on success the returned friends
            // replace the list with nothing selected.
            var friendsResponse = await App.MagentoHelper.RemoveFriend(friend.FriendEmail);
            HideProgressDialog();
            var requestFailed = await friendsResponse.DisplayMessageIfError(Callera.Core.Resources.Strings.Remove, friendsResponse.Data == null);
            var responseFailed = requestFailed ? false : await friendsResponse.Data.DisplayMessageIfError(Callera.Core.Resources.Strings.Remove);

            if (requestFailed || responseFailed)            
                return;

            UpdateFriendsList(friendsResponse.Data.Friends, null);            
        }

        public async void AddNewFriend()
        {
            await ShowMessage("When you connect to a friend your wishlist will also be visible to them.", "Adding Friends", "OK");
            // Subscribing before navigating means that a NewFriendAddedMessage published while the
            // add screen is open reaches NewFriendAdded.
            _addFriendsToken = App.Messenger.Subscribe<NewFriendAddedMessage>(NewFriendAdded);
            ShowViewModel<AddFriendsViewModel>();
        }

        public async void Confirm()
        {
            // When the friends failed to load there is no list, and nothing counts as selected.
            FriendsListItem friend = _friendsListItems == null ? null : _friendsListItems.FirstOrDefault(a => a.Selected);
            if (friend == null)
            {
                await ShowMessage("You must select a friend to view their wishlist.", "View Friend's Wishlist", Strings.Ok);
                return;
            }
            // Any pending add-friend subscription is dropped before leaving, with the messenger
            // resolved through Mvx here rather than through App.Messenger.
            if (_addFriendsToken != null)
            {
                Mvx.Resolve<IMvxMessenger>().Unsubscribe<NewFriendAddedMessage>(_addFriendsToken);
                _addFriendsToken = null;
            }
            // Both bundle values go through App.Serialisation, and the store entry is the
            // serialised form of null.
            var parameters = new Dictionary<string, string> { { "email", App.Serialisation.Serialise(friend.FriendEmail) }, { "store", App.Serialisation.Serialise(null) } };
            ShowViewModel<WishListViewModel>(parameters);
        }

        public void GoBack()
        {
            Close(this);
        }
    }
}
