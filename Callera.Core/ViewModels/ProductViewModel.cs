/*
 * Shows one store product and lets the user put it in or take it out of the basket, go to
 * checkout, toggle it in the wishlist or scan another barcode. InitFromBundle reads the navigation
 * parameters and picks a source. That source decides whether the product is found by an id (basket
 * item, recommended product, wishlist item) or by a barcode (scan, manual entry). InitialisePage
 * then fetches the product, and assigning Product refreshes every bound property. Basket and
 * wishlist actions call the Magento helper, keep the returned quote or wishlist, and publish a
 * messenger message so other screens can update before this page closes or moves on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Model;
using Callera.Core.Resources;
using Acr.MvvmCross.Plugins.UserDialogs;
using Callera.Core.Extensions;
using Callera.Core.Service;
using Cirrious.CrossCore;
using Acr.MvvmCross.Plugins.Settings;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Model.Enums;

namespace Callera.Core.ViewModels
{
	public class ProductViewModel : ViewModelBase
	{
        /// <summary>
        /// Where the page was opened from. It decides which bundle key InitFromBundle reads and
        /// whether InitialisePage looks the product up by id or by barcode.
        /// </summary>
        ProductSource _source;
        /// <summary>
        /// Filled only for the Scan and Manual sources, or by ScanBarcode. InitialisePage uses it
        /// only when no product id could be taken from the source.
        /// </summary>
        string _barcode;
        MagentoStore _store;
        /// <summary>
        /// The most recent quote returned by a successful add-to-cart or remove-from-cart call,
        /// sent on in ProductToCartMessage.
        /// </summary>
        MagentoQuote _basket;
        MagentoProduct _product;
        MagentoQuoteItem _cartItem;
        MagentoWishlistItem _wishlistItem;
        bool _isInBasket;

		#region Public properties


		/// <summary>
		/// Gets or sets the product.
		/// </summary>
		/// <value>The product.</value>
		public MagentoProduct Product
		{
			get
			{
				return this._product;
			}
			set
			{
				// RaiseAllPropertiesChanged refreshes every derived getter below (Name, Price,
				// Barcode and so on) and also the Show* auto-properties, which raise nothing
				// themselves.
				this._product = value;
				RaiseAllPropertiesChanged();
				RaisePropertyChanged(() => IsInWishlist);
			}
        }

        public string BasketToggleText
        {
            get
            {
                return IsInBasket ? Strings.RemoveFromBasket : Strings.AddToBasket;
            }
        }

        public string StoreName
        {
            get
            {
                return _store != null ? _store.Name : string.Empty;
            }
        }

        public string StoreImage
        {
            get
            {
                return _store != null ? _store.Image : string.Empty;
            }
        }

        public string ProductCode
        {
            get
            {
                return _product != null ? _product.Barcode : string.Empty;
            }
        }

        public string Name
        {
            get
            {
                return _product != null ? _product.Name : string.Empty;
            }
        }

        public string Image
        {
            get
            {
                return _product != null ? _product.Image : string.Empty;
            }
        }

        public string Description
        {
            get
            {
                return _product != null ? _product.Description : string.Empty;
            }
        }

        public string Barcode
        {
            get
            {
                return _product != null ? _product.Barcode : string.Empty;
            }
        }

        public string Price
        {
            get
            {
                return _product != null ? _product.FormattedPrice : string.Empty;
            }
        }

        public bool IsInWishlist
        {
            get
            {
                return _product != null && _product.InWishlist;
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification, so views see new values only when
        /// another notification fires, such as the one from the Product setter.
        /// </summary>
        public bool ShowBasketButtons { get; set; }
        public bool ShowWishlistButtons { get; set; }
        public bool ShowLiveProductButtons { get; set; }
        public bool ShowLocatingMessage { get; set; }

        public bool IsInBasket
        {
            get
            {
                return _isInBasket;
            }
            set
            {
                _isInBasket = value;
                RaisePropertyChanged(() => IsInBasket);
            }
        }

        public string ProductColour
        {
            get
            {
                return _product != null ? _product.Colour : string.Empty;
            }
            set
            {
                // Writes straight into the loaded product, so the colour and size chosen here are
                // what AddProductToBasket sends to the cart.
                _product.Colour = value;
                RaisePropertyChanged(() => ProductColour);
            }
        }

        public string ProductSize
        {
            get
            {
                return _product != null ? _product.Size : string.Empty;
            }
            set
            {
                _product.Size = value;
                RaisePropertyChanged(() => ProductSize);
            }
        }

        #endregion


        #region Initialisation

        /// <summary>
        /// Compared with the TaskSpecificCode in the product response. InitialisePage treats
        /// ProductNotFound like a missing product and closes the page.
        /// </summary>
        public enum GetProductResponseCode
        {
            None = 0,
            ProductNotFound = 1,
            ProductInMultipleStores = 2
        }

        protected override void InitFromBundle(Cirrious.MvvmCross.ViewModels.IMvxBundle parameters)
		{
            base.InitFromBundle(parameters);

			string sourceStr;
            // Without a "source" entry nothing is deserialised and InitialisePage is never
            // started, so the page stays empty.
            if (parameters.Data.TryGetValue("source", out sourceStr))
            {
                // Callers pass the ProductSource value as its number, which Enum.Parse reads as
                // well as a name.
                _source = (ProductSource)Enum.Parse(typeof(ProductSource), sourceStr);
                switch (_source)
                {
                    case ProductSource.Basket:
                        string magentoQuoteStr;
                        // Each source reads its own key. Scan uses "barcode" and Manual uses
                        // "productcode", and both land in _barcode.
                        if (parameters.Data.TryGetValue("cartItem", out magentoQuoteStr))
                        {
                            _cartItem = App.Serialisation.Deserialise<MagentoQuoteItem>(magentoQuoteStr);
                        }
                        break;
                    case ProductSource.Scan:
                        parameters.Data.TryGetValue("barcode", out _barcode);
                        break;
                    case ProductSource.Manual:
                        parameters.Data.TryGetValue("productcode", out _barcode);
                        break;

                    case ProductSource.RecommendedProducts:
                        string productStr;
                        if (parameters.Data.TryGetValue("product", out productStr))
                        {
                            _product = App.Serialisation.Deserialise<MagentoProduct>(productStr);
                        }
                        break;

                    case ProductSource.BasketWishlist:
                    case ProductSource.HomescreenWishlist:
                        string wishListItemStr;
                        if (parameters.Data.TryGetValue("wishlistItem", out wishListItemStr))
                        {
                            _wishlistItem = App.Serialisation.Deserialise<MagentoWishlistItem>(wishListItemStr);
                        }
                        break;
                }

                string storeStr;
                // The store is read for every source. Its name is later passed to AddToCart, and
                // it is forwarded to the related-products page.
                if (parameters.Data.TryGetValue("store", out storeStr))
                {
                    _store = App.Serialisation.Deserialise<MagentoStore>(storeStr);
                }

                InitialisePage();
            }

        }

        private async void InitialisePage()
        {
            // With nothing that identifies a product, the page reports an error and closes before
            // any request is made.
            if (_product == null && _wishlistItem == null && _cartItem == null && string.IsNullOrEmpty(_barcode))
            {
                await ShowMessage(Strings.TryAgainLater, Strings.ProductRetievalError, Strings.Ok);
                Close(this);
                return;
            }

            int? productId = null;
            // Scan and Manual leave productId null, so a code passed as "productcode" is looked up
            // with GetGenericProduct(code), while a wishlist item is fetched with
            // GetProduct(item.ProductId).
            switch (_source)
            {
                case ProductSource.Basket:
                    productId = _cartItem.ProductId;
                    break;
                case ProductSource.RecommendedProducts:
                    productId = _product.Id;
                    break;
                case ProductSource.BasketWishlist:
                case ProductSource.HomescreenWishlist:
                    productId = _wishlistItem.ProductId;
					break;
			}

            ShowProgressDialog(Strings.LoadingProduct);
            HttpResponse<MagentoProductResponse> response = null;
            if (productId == null)
            {
                response = await App.MagentoHelper.GetGenericProduct(_barcode);
            }
            else
            {
                response = await App.MagentoHelper.GetProduct(productId.Value);
            }
            HideProgressDialog();

            // A failed request shows a message but does not return. The check at the end then
            // closes the page only if no product is held. For example, a recommended product
            // already deserialised into _product keeps the page open.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                await ShowMessage(Strings.TryAgainLater, Strings.ProductRetievalError, Strings.Ok);
            }
            else if (response.Data.TaskSpecificCode == (int)GetProductResponseCode.ProductNotFound || response.Data.Product == null)
            {
                Close(this);
                return;
            }
            else
            {
                // Each loaded product decides afresh, so a rescanned product priced 0 hides them.
                ShowLiveProductButtons = response.Data.Product.Price != 0;
                // Set after ShowLiveProductButtons on purpose: that auto-property raises nothing,
                // and the Product setter's RaiseAllPropertiesChanged is what makes the new value
                // visible.
                Product = response.Data.Product;
            }

            if (Product == null)
            {
                Close(this);
            }
        }

        #endregion

        #region Commands


        public MvxCommand ScanBarcodeCommand
        {
            get
            {
                // Commands are created on first access and cached, so bindings receive the same
                // instance on every read.
                _scanBarcodeCommand = _scanBarcodeCommand ?? new MvxCommand(ScanBarcode);
                return _scanBarcodeCommand;
            }
        }

        public MvxCommand ToggleBasketStateCommand
        {
            get
            {
                _toggleBasketState = _toggleBasketState ?? new MvxCommand(ToggleBasketState);
                return _toggleBasketState;
            }
        }

        async void ToggleBasketState()
        {
            // True after either a successful add or a successful removal. Only then are the text,
            // the message and navigation updated.
            var isAdded = false;
			if (IsInBasket)
			{
                if(await RemoveProductFromBasket(_product.Id))
                {
                    IsInBasket = false;
                    isAdded = true;
                }
			}
			else
			{
                if (await AddProductToBasket(_product.Id))
                {
                    IsInBasket = true;
                    isAdded = true;
				}
			}

            if (isAdded)
            {
                RaisePropertyChanged(() => BasketToggleText);
                // Other views receive the quote returned by the cart call rather than refetching
                // it.
                var cartMessage = new ProductToCartMessage(this, _basket);
                App.Messenger.Publish(cartMessage);
                Close(this);

                // After an add, a product with related product ids opens the related-products
                // page. The store and product are passed serialised under the same keys
                // InitFromBundle reads.
                if (IsInBasket && !_product.RelatedProductIds.IsNullOrEmpty())
                {
                    var bundle = new Dictionary<string, string>();
                    bundle.Add("store", App.Serialisation.Serialise(_store));
                    bundle.Add("product", App.Serialisation.Serialise(_product));
                    ShowViewModel<RelatedProductsViewModel>(bundle);
                    Close(this);
                }
            }
        }

        async Task<bool> AddProductToBasket(int productId)
        {
            // Colour and size must both be chosen before any request is made, and the user is told
            // which values are missing.
            if(string.IsNullOrEmpty(this.ProductColour) || string.IsNullOrEmpty(this.ProductSize))
            {
                await ShowMessage("Please add colour and size.", Strings.AddProductToBasketError, "OK");
                return false;
            }

			// The zero-price check compares the formatted price text, so it matches only a product
			// whose FormattedPrice is exactly that string.
			if (Price == "£0.00")
			{
				await ShowMessage("Cannot add zero priced items the the basket.", Strings.AddProductToBasketError, "OK");
				return false;
			}

			ShowProgressDialog(Strings.LoadingAddProductToBasket);
            // Always adds a quantity of 1 with the product's current colour and size. StoreName is
            // an empty string when no store was passed.
            var response = await App.MagentoHelper.AddToCart(productId, 1, _product.Colour, _product.Size, StoreName);
            HideProgressDialog();

            // Checked in two stages: first the HTTP response, with a missing body counted as an
            // error, then the returned quote itself. A true result stops here and reports failure
            // to the caller.
            bool isError = await ServiceExtensions.DisplayMessageIfError(response, Strings.AddProductToBasketError, response.Data == null);
            if (isError)
            {
                return false;
            }


            isError = await ServiceExtensions.DisplayMessageIfError(response.Data, Strings.AddProductToBasketError);
            if (isError)
            {
                return false;
            }

            // Kept only on success so that callers publish the quote from this call.
            _basket = response.Data;
            return true;
        }

		async Task<bool> RemoveProductFromBasket(int productId)
        {
            ShowProgressDialog(Strings.LoadingRemovingFromBasket);
            // Removal is by product id alone. Colour and size are not sent.
            var response = await App.MagentoHelper.RemoveFromCart(productId, true);
            HideProgressDialog();

            // Same two-stage check as AddProductToBasket, and the returned quote replaces _basket
            // on success.
            bool isError = await ServiceExtensions.DisplayMessageIfError(response, Strings.AddProductToBasketError, response.Data == null);
            if (isError)
            {
                return false;
            }


            isError = await ServiceExtensions.DisplayMessageIfError(response.Data, Strings.RemoveProductFromBasketError);
            if (isError)
            {
                return false;
            }

            _basket = response.Data;
            return true;
        }


        public MvxCommand CheckoutCommand
        {
            get
            {
                _checkoutCommand = _checkoutCommand ?? new MvxCommand(Checkout);
                return _checkoutCommand;
            }
        }

        public MvxCommand AddToBasketAndCheckoutCommand
        {
            get
            {
                _addToBasketAndCheckoutCommand = _addToBasketAndCheckoutCommand ?? new MvxCommand(AddToBasketAndCheckout);
                return _addToBasketAndCheckoutCommand;
            }
        }

        async void AddToBasketAndCheckout()
        {
			// Unlike ToggleBasketState, this always adds. On success it marks the product as in
			// the basket, publishes the quote, then continues to Checkout.
			var isAdded = await AddProductToBasket(_product.Id);

			if (isAdded)
			{
                IsInBasket = true;
                var cartMessage = new ProductToCartMessage(this, _basket);
                App.Messenger.Publish(cartMessage);
                Checkout();
            }
        }

        async void Checkout()
        {
            // Checkout opens the product's page on the web: the URL is fetched by product id and
            // checked at the HTTP level, then in the payload.
            var response = await App.MagentoHelper.GetProductURL(_product.Id);
            var isError = await ServiceExtensions.DisplayMessageIfError(response, "Error retrieving URL", response.Data == null);
            if (isError)
            {
                return;
            }

            isError = await ServiceExtensions.DisplayMessageIfError(response.Data, Strings.ProductRetievalError);
            if (isError)
            {
                return;
            }

            var url = response.Data.URL;

            var bundle = new Dictionary<string, string>();
            bundle.Add("productURL", url);
            // WebFrameViewModel receives the URL under "productURL", and this page closes behind
            // it.
            ShowViewModel<WebFrameViewModel>(bundle);
            Close(this);
        }

        public void AskAFriend()
        {
        }

        public async void EditItem()
        {
            // Asks the user to type a barcode and links it to the current product. On success it
            // refetches the wishlist so listeners get its new contents.
            var barcode = await Mvx.Resolve<IManualBarcodeEntryService>().RequestBarcode();
            var response = await App.MagentoHelper.UpdateNewProduct(Product.Id, barcode);

            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                await ShowMessage("failed to add product", "Product Add Error", Strings.Ok);
            }
            else
            {
                var list = await App.MagentoHelper.GetWishList();
                if (list.Data != null)
                    App.Messenger.Publish(new ProductToWishlistMessage(this, list.Data));
                Close(this);
            }
        }

        public MvxCommand AddToWishListCommand
        {
            get
            {
                _addToWishListCommand = _addToWishListCommand ?? new MvxCommand(ToggleWishListState);
                return _addToWishListCommand;
            }
        }

        public async void ToggleWishListState()
        {
            // The progress dialog stays up until the very end, after any result dialog or
            // navigation below.
            ShowProgressDialog("updating wishlist");
            if (App.MagentoHelper.IsUserLoggedIn)
            {

                MagentoWishList wishlist = null;
                if (Product.InWishlist)
                {
                    var response = await App.MagentoHelper.RemoveFromWishList(Product);
                    // Success is judged by the response carrying a wishlist with an Items list.
                    // Any other result leaves InWishlist unchanged.
                    if(response.Data!=null && response.Data.Items != null)
                    {
                        // The flag is set on the product directly, so IsInWishlist has to be
                        // raised by hand because the Product setter does not run.
                        Product.InWishlist = false;
                        RaisePropertyChanged(() => IsInWishlist);
                        wishlist = response.Data;
                        await ShowMessage("This product is no longer in your wishlist.", "Product removed", "Ok");
                    }
                    else
                    {
                        await ShowMessage("Please try again later.", "Failed to remove product from wishlist", "Ok");
                    }
                }
                else
                {
                    var response = await App.MagentoHelper.AddToWishList(Product.Id);
                    if(response.Data != null && response.Data.Items != null)
                    {
                        Product.InWishlist = true;
                        RaisePropertyChanged(() => IsInWishlist);
                        wishlist = response.Data;
                        // A false result from this two-button dialog closes the page. Any other
                        // result keeps the user on the product.
                        var stayOnPage = await ShowMessage("This product is now in your wishlist.", "Product added", "Stay on Page", "Back to Wishlist");
                        if(!stayOnPage)
                            Close(this);
                    }
                    else
                        await ShowMessage("Please try again later.", "Failed to add product to wishlist", "Ok"); 
                }
                // Only a successful add or removal publishes the returned wishlist to other views.
                if (wishlist != null)
                    App.Messenger.Publish(new ProductToWishlistMessage(this, wishlist));
            }
            else
            {
                // Without a logged-in user no wishlist request is made, and the login page opens
                // only when the dialog returns true.
                var dialogResult = await ShowMessage("To add products to your wishlist, please either create an account or sign in.", "Would you like to sign in?", "sign in", "cancel");
                if (dialogResult)
                    ShowViewModel<LoginViewModel>();
            }
            HideProgressDialog();
        }

        MvxCommand _scanBarcodeCommand;
        MvxCommand _toggleBasketState;
        MvxCommand _checkoutCommand;
        MvxCommand _addToBasketAndCheckoutCommand;
        MvxCommand _addToWishListCommand;

        async void ScanBarcode()
        {
            string result = null;

            // The setting is stored as an int, and Convert.ToBoolean treats any non-zero value as
            // on. It then waits 1.5 seconds and picks a random entry from Constants.TestBarcodes
            // instead of using the camera.
            if (Convert.ToBoolean(Mvx.Resolve<ISettingsService>().GetInt(Constants.Settings.FakeBarcodeScanning, 0)))
            {
                ShowProgressDialog("Simulating scanning");
                await System.Threading.Tasks.Task.Delay(1500);
                result = Constants.TestBarcodes.ElementAt(new Random().Next(0, Constants.TestBarcodes.Count));
                HideProgressDialog();
            }
            else
            {
                result = await Mvx.Resolve<IBarcodeScannerService>().Scan(App.BarcodeScannerOptions);
            }

            // A null result leaves the current product shown. Otherwise the page switches to the
            // Scan source with the new barcode and reloads in place. Because productId stays null
            // for Scan, the lookup goes through GetGenericProduct.
            if (result != null)
            {
                _source = ProductSource.Scan;
                _barcode = result;
                InitialisePage();
            }
        }

        public void GoBack()
        {
			Close(this);
		}
        #endregion
    }
}
