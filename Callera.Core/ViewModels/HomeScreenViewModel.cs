/*
 * Lets the user pick a store, either from a list fetched from the Magento service or by typing its
 * name, then publishes the choice as a StoreAddedMessage and closes. Construction starts a load
 * and the refresh command reruns it. A load checks the connection first, then races the store
 * fetch against a five-second delay. GetStores writes its result into the shared response field,
 * which is read only when the fetch wins the race. A bad connection or a slow fetch falls back to
 * manual name entry.
 */
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using System.Linq;
using Callera.Core.Model;
using Callera.Core.Service;
using Callera.Core.Helpers;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Callera.Core.Resources;
using System.Net;
using Callera.Core.Model.MvxMessages;

namespace Callera.Core.ViewModels
{
	public class HomeScreenViewModel : ViewModelBase
	{
		/*
		 *  Constructors
		 */
		public HomeScreenViewModel() {
			// Starts the load without awaiting it, since a constructor cannot await, so the list
			// may still be empty when the view first binds.
			UpdateStores ();
		}

		public StoreItem GetStoreAtIndex(uint storeIndex) {
			// Indexes the display list, not the raw stores; an index past the end makes ElementAt
			// throw.
			return _calleraStoreItems.ElementAt ((int)storeIndex);
		}

		/*
		 * Private
		 */
		string _storename;
		/// <summary>
		/// Raw stores from the service, kept so that a clicked display item can be mapped back to
		/// its store by Id.
		/// </summary>
		List<MagentoStore> _calleraStores;
		List<StoreItem> _calleraStoreItems;

		HttpResponse<MagentoStoreList> response;
		async void UpdateStores() {
			if (Loading == true)
				return;

			LoadFailed = false;
			// Clears the bound list so old stores are not shown while the reload runs.
			this.CalleraStores = new List<StoreItem> ();
			var checkConnection = await MagentoHelper.IsConnectionGood ();
			if (checkConnection.StatusCode == HttpStatusCode.OK && checkConnection.Data != null) {
				ShowProgressDialog (Strings.LoadingStores);

				var cts = new System.Threading.CancellationTokenSource ();
				var task = GetStores();
				// If the delay finishes first, the fetch keeps running but its result is never
				// read, and the user is sent to manual entry.
				if (await Task.WhenAny (task, Task.Delay (5000, cts.Token)) != task) {
					HideProgressDialog ();
					// Checked again because the fetch may have completed just after the delay did.
					if (task.IsCompleted == false)
						await ShowMessage ("Sorry, having trouble loading the complete store list as your network connection appears to running a little slow. Just type in the store name for now and we'll match it up later.", "Poor Network Connection", Strings.Ok);
					ChooseStore ();
				} else {
					HideProgressDialog ();
					var dataIsNull = await response.DisplayMessageIfError(Strings.StoreRetrievalError, response.Data == null || response.Data.Stores == null);
					// Runs only when the first check passed, so at most one error message is
					// shown.
					var propertyIsNull = (dataIsNull == false) ? await response.DisplayMessageIfError(Strings.StoreRetrievalError, response.Data.Stores == null) : false;

					if (dataIsNull || propertyIsNull) {
						LoadFailed = true;
					} else {
						_calleraStores = response.Data.Stores.ToList ();
						// Turns each store into a display item with its Id, name and image; going
						// through the property raises the change notification.
						this.CalleraStores = _calleraStores.Select (store => new StoreItem () { Id = store.Id, Name = store.Name, Image = store.Image }).ToList ();
					}
				}
			} else {
				ChooseStore ();
			}
		}

		void StoreItem_Clicked(StoreItem storeItem) {
			// The view hands back the display item, so the matching store is found by Id.
			MagentoStore store = _calleraStores.FirstOrDefault (a => a.Id == storeItem.Id);
			_storename = store.Name;

			App.Messenger.Publish(new StoreAddedMessage(this, _storename));
			Close(this);
		}

		async public void ChooseStore() {
			var manualStorenameEntry = Mvx.Resolve<IManualStorenameEntryService> ();
			// Waits for the typed name, then announces it the same way as a clicked store.
			_storename = await manualStorenameEntry.RequestStorename ();

			App.Messenger.Publish(new StoreAddedMessage(this, _storename));
			Close(this);
		}


		public async Task GetStores() {
			response = await MagentoHelper.GetStores ();
		}


		/*
		*  Properties
		*/
		public List<StoreItem> CalleraStores {
			get { return _calleraStoreItems; }
			set { 
				_calleraStoreItems = value; 
				RaisePropertyChanged(() => CalleraStores);
			}
		}


		/*
		 * Commands
		 */
		MvxCommand<StoreItem> _storeItemClickedCommand;
		public MvxCommand<StoreItem> StoreItemClickedCommand
		{
			get
			{
				// Built on first access and reused after that.
				_storeItemClickedCommand = _storeItemClickedCommand ?? new MvxCommand<StoreItem>(StoreItem_Clicked);
				return _storeItemClickedCommand;
			}
		}

		MvxCommand _refreshCommand;
		public MvxCommand RefreshCommand
		{
			get
			{
				_refreshCommand = _refreshCommand ?? new MvxCommand(UpdateStores);
				return _refreshCommand;
			}
		}
	}
}
