/*
 * Posts a new product from a photo, a barcode and a store chosen by the user. InitFromBundle reads
 * the barcode from navigation and sets the default store (id 2, "Unknown Store"). ScanBarcode and
 * Finish each race a connection check against a three-second delay, and both read its result from
 * the shared connectionresponse field. ChooseStore subscribes to StoreAddedMessage before opening
 * the store picker, and StoreAdded or Finish drops that subscription. When the connection is good,
 * Finish looks up the store, uploads the image, creates the product and adds it to the wishlist;
 * otherwise it keeps one pending post in protected storage.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Acr.MvvmCross.Plugins.DeviceInfo;
using Beezy.MvvmCross.Plugins.SecureStorage;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Helpers;
using Callera.Core.Model;
using Callera.Core.Model.Enums;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Resources;
using Callera.Core.Service;

namespace Callera.Core.ViewModels
{
    public class AddNewProductViewModel : ViewModelBase
        {
		/// <summary>
		/// _barcode holds the latest scan result and backs DisplayBarcode, while barcode backs
		/// Barcode; ScanBarcode writes both.
		/// </summary>
		string _barcode;
		string barcode;
		/// <summary>
		/// Path of the photo, set through Filestream; Finish will not post while it is null.
		/// </summary>
		string file;
		string _storename;
		int _storeid;
		string _storeimage;
		string _productcode;

		MvxSubscriptionToken _addStoreToken;

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // TryGetValue leaves barcode null when the bundle has no "barcode" key, and Initialise
            // then passes that value through the Barcode setter.
            parameters.Data.TryGetValue ("barcode", out barcode);
			Initialise ();

        }
		private void Initialise() {
			Barcode = barcode;
			_storeid = 2; // unknown store
			// Finish rejects any post whose store name still contains this text, so the user must
			// tag a store first.
			_storename = "Unknown Store";
			_storeimage = null;
			if (!App.MagentoHelper.SkipInstructScreen) {

				DisplayInstructSplash ();
			}
		}
			
		/// <summary>
		/// Written only by IsConnectionGood; callers read it only after checking that the
		/// connection task has completed.
		/// </summary>
		HttpResponse<MagentoBoolResponse> connectionresponse;

		/// <summary>
		/// The checks run in this order: logged in, photo taken, store tagged; any failure shows a
		/// message and stops before the network is used.
		/// </summary>
		public async void Finish() {
			if (App.MagentoHelper.IsUserLoggedIn) {
				
				if (file == null) {
					await ShowMessage ("Take a picture before posting.",
						"Missing Data", Strings.Ok, null);
					return;
				} else if (_storename.Contains("Unknown Store")) {
					await ShowMessage ("Tag your image before posting.",
						"Missing Data", Strings.Ok, null);
					return;
				} 

				if (_addStoreToken != null) {
					// Drops the StoreAddedMessage subscription that ChooseStore made on the app's
					// messenger, so a later message no longer changes the store being posted.
					App.Messenger.Unsubscribe<StoreAddedMessage> (_addStoreToken);
					_addStoreToken = null;
				}
				var source = new CancellationTokenSource ();
				var connectiontask = IsConnectionGood();
				// If the check takes longer than 3000 ms, WhenAny returns on the delay,
				// connectiontask is not complete and the post goes down the poor-connection
				// branch.
				await Task.WhenAny(connectiontask, Task.Delay(3000, source.Token));
				// The || short-circuits, so connectionresponse is only read once the check has
				// finished and set it.
				if (!connectiontask.IsCompleted || connectionresponse.StatusCode != Callera.Core.Model.StatusCode.Ok) {
					//Check if there's already an image saved
					var protectedData = Mvx.Resolve<IMvxProtectedData> ();
					var savedBarcode = protectedData.Unprotect ("savedbarcode");
					// Only one pending post is kept: when a saved barcode already exists, the
					// earlier image, store and barcode are left untouched.
					if (savedBarcode == null)
					{
						protectedData.Protect("savedimage", file);
						protectedData.Protect("savedstore", _storename);
						protectedData.Protect("savedbarcode", Barcode);
						await ShowMessage ("Your post has been saved and will be uploaded when good network connection is restored. ",
							"Poor Network Connection", Strings.Ok, null);
						
					}
					else
					{
						await ShowMessage ("Your connection hasn't improved. Images are now being saved in the gallery for you to post another time.",
							"Poor Network Connection", Strings.Ok, null);
						
					}
					Close(this);
					return;
				} else {
					ShowProgressDialog ("Posting...");

					
					// On a failed lookup, the store name, id and image keep whatever scanning or
					// the defaults set.
					var searchstore = await MagentoHelper.FindStore (_storename);
					if (searchstore.StatusCode == Model.StatusCode.Ok) {
						_storename = searchstore.Data.Store.Name;
						_storeid = searchstore.Data.Store.Id;
						_storeimage = searchstore.Data.Store.Image;
					}
                var responseimage = await App.MagentoHelper.LoadNewImage (file);
                if (responseimage.StatusCode != Model.StatusCode.Ok)
                {
                        await ShowMessage("Your image has been saved in the gallery for you to post another time. ",
						"Poor Network Connection", Strings.Ok, null);
						
					this.HideProgressDialog();
					Close(this);
					return;
				 }
				Filestream = null;//so image stops appearing in ios after it has been posted
				//We have the url of the uploaded image, set the product with barcode, store and required image
				var response = await App.MagentoHelper.SetNewProduct (StoreId, Barcode, _productcode, responseimage.Data.URL);
				if (response.StatusCode != Model.StatusCode.Ok)
				{
						await ShowMessage("Your image has been saved in the gallery for you to post another time. ",
								"Poor Network Connection", Strings.Ok, null);
						
						this.HideProgressDialog();
						Close(this);
						return;
				}
				// Only Data is checked here; the message is published when it is non-null,
				// whatever the status code.
				var addToWish = await App.MagentoHelper.AddToWishList (response.Data.Product.Id);
				var addToWishResult = addToWish.Data;
				if (addToWishResult != null )
				{
				App.Messenger.Publish(new ProductToWishlistMessage(this, addToWishResult));

				}
				this.HideProgressDialog();
				Close(this);
				}
			
			}
			else {
				await ShowMessage ("Your image has been saved for you to post later.",
					"Offline Mode", Strings.Ok, null);
				Close (this);
			}
		}

			public async void TagNewProduct() {


			// _productcode is read only by the SetNewProduct call in Finish.
			_productcode = await Mvx.Resolve<IManualBarcodeEntryService>().RequestBarcode ();


		}

		bool _scanInProgress;
 
		/// <summary>
		/// The rear-camera check comes first; without a rear camera, only the message in the else
		/// branch runs.
		/// </summary>
		public async void ScanBarcode()
		{
			if (Mvx.Resolve<IDeviceInfoService>().IsRearCameraAvailable) { //Device has a rear camera
				//scan product's barcode for EAN or UPC number
				var source = new CancellationTokenSource ();
				var connectiontask = IsConnectionGood();
				await Task.WhenAny(connectiontask, Task.Delay(3000, source.Token));
				if (!connectiontask.IsCompleted || connectionresponse.StatusCode != Callera.Core.Model.StatusCode.Ok) {
					await ShowMessage ("Unable to scan and check barcodes without a network connection. ",
						"Poor Network Connection", Strings.Ok, null);
					return;
				}
				// Set only after the connection check passes, so a second tap while the scanner is
				// open returns here.
				if (_scanInProgress) {
					return;
				}
				_scanInProgress = true;

			_barcode = await Mvx.Resolve<IBarcodeScannerService> ().Scan (App.BarcodeScannerOptions);
			
			_scanInProgress = false;
				// A null scan result leaves Barcode, the store and this screen unchanged.
				if (_barcode != null) {
			Barcode = _barcode;
            //Check if product with barcode already exists
				var response = await App.MagentoHelper.SearchGenericProduct (Barcode);
                // A product is opened directly only when it exists in exactly one store, since
                // response.Data.Store is read as a single store. Codes "not found" and "multiple
                // stores", and a failed search, leave the user on this screen to tag a store.
                if (response.Data != null && response.Data.TaskSpecificCode != (int)GetProductResponseCode.ProductNotFound
                    && response.Data.TaskSpecificCode != (int)GetProductResponseCode.ProductInMultipleStores)
                {
                    // Store is kept as a field so it can be serialised into the product view's
                    // navigation arguments.
                    Store = response.Data.Store;
                    _storename = response.Data.Store.Name;
                    _storeid = response.Data.Store.Id;
                    _storeimage = response.Data.Store.Image;

                    var args = new Dictionary<string, string>();
                    args.Add("productcode", null);
                    args.Add("barcode", Barcode);
                    // The Scan source marks the product view as opened from this screen.
                    args.Add("source", ((int)ProductSource.Scan).ToString());
                    // The product view receives the store as serialised text, since the arguments
                    // are string pairs.
                    args.Add("store", App.Serialisation.Serialise(Store));



					ShowViewModel<ProductViewModel> (args);
					Close (this);
				}
					}
				
			}
		else {
				await ShowMessage (
					Strings.RearCameraNotAvailableMessage,
					Strings.RearCameraNotAvailableTitle,
					Strings.Ok, 
					null);
				
					
			}
		}

		private void StoreAdded(StoreAddedMessage message) {
			
			// The subscription is dropped on the first message, so each ChooseStore call takes a
			// single store.
			if (_addStoreToken != null) {
				App.Messenger.Unsubscribe<StoreAddedMessage> (_addStoreToken);
				_addStoreToken = null;
			}
			// A cancelled store entry sends no name, and the store chosen before stays.
			_storename = message.Storename ?? _storename;
			RaiseAllPropertiesChanged ();

		}
        public void ChooseStore()
        {
			// The token is kept in a field because MvvmCross messenger subscriptions are weak by
			// default and end once the token is collected.
			_addStoreToken = App.Messenger.Subscribe<StoreAddedMessage> (StoreAdded);
			ShowViewModel<HomeScreenViewModel>();



		}
		/// <summary>
		/// Returns no value; its result reaches callers only through connectionresponse.
		/// </summary>
		public async Task IsConnectionGood()
		{
			connectionresponse = await Callera.Core.Helpers.MagentoHelper.IsConnectionGood ();
		}
        public string Barcode
        {
            get { return barcode; }
            // Each setter raises change notification for all properties, not only its own, so any
            // bound view refreshes in full.
            set { 
				barcode = value; 
				RaiseAllPropertiesChanged ();
			}
        }
		public string DisplayBarcode
		{
			get { return _barcode; }
			set { 
				_barcode = value; 
				RaiseAllPropertiesChanged ();
			}
		}
		public string DisplayStore
		{
			get { return _storename; }
			set { 
				_storename = value; 
				RaiseAllPropertiesChanged ();
			}
		}
		public int StoreId
		{
			get { return _storeid; }
			set { 
				_storeid = value; 
				RaiseAllPropertiesChanged ();
			}
		}
		public string StoreImage
		{
			get { return _storeimage; }
			set { 
				_storeimage = value; 
				RaiseAllPropertiesChanged ();
			}
		}

		bool scannedbarcode;

		public bool Scannedbarcode
		{
			get { return scannedbarcode; }
			set { 
				scannedbarcode = value;	
				RaiseAllPropertiesChanged ();
			}
		}
		public string Filestream
		{
			get { return file; }
			set { 
				file = value;	
				RaiseAllPropertiesChanged ();
			}
		}
		/// <summary>
		/// Set only by a successful scan; it is the one store passed on to ProductViewModel.
		/// </summary>
		MagentoStore Store;

		public void GoBack ()
		{
			Close (this);
		}

		MvxCommand _finishCommand;
		public MvxCommand FinishCommand
		{
			get
			{
				// The command is created on first access and reused afterwards, so bindings always
				// get the same instance.
				_finishCommand = _finishCommand ?? new MvxCommand(Finish);
				return _finishCommand;
			}
		}

		MvxCommand _tagNewProductCommand;
		public MvxCommand TagNewProductCommand
		{
			get
			{
				_tagNewProductCommand = _tagNewProductCommand ?? new MvxCommand(TagNewProduct);
				return _tagNewProductCommand;
			}
		}

        /// <summary>
        /// async void, so callers such as Initialise continue without waiting for the splash to
        /// close.
        /// </summary>
        public async void DisplayInstructSplash()
        {
            var instructionSplashService = Mvx.Resolve<IInstructionSplashService>();
            await instructionSplashService.DisplayInstructionSplash();
        }

        /// <summary>
        /// Values compared with TaskSpecificCode from SearchGenericProduct; any other code opens
        /// the product directly.
        /// </summary>
        public enum GetProductResponseCode
        {
            None = 0,
            ProductNotFound = 1,
            ProductInMultipleStores = 2,
        }

    }
}
