/*
 * Shows one store's shopping basket. It loads the cart through the Magento helper and turns each
 * cart line into one wrapper per unit of quantity. It exposes totals and commands, and it opens
 * the scanner, product, passcode, wish-list and add-product screens. InitFromBundle subscribes to
 * three messenger messages, reads the optional serialised store and then starts loading. Every
 * change to the basket goes through UpdateBasket, which replaces the cart and the list and raises
 * all property changes. Checkout completion and scanner requests are only recorded as flags by
 * their message handlers, and Resume acts on them later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Extensions;
using Callera.Core.Model;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Service;
using Callera.Core.Resources;
using Callera.Core.Model.Enums;
using Callera.Core.Helper;
using Acr.MvvmCross.Plugins.DeviceInfo;

namespace Callera.Core.ViewModels
{
    public class BasketViewModel : ViewModelBase
    {
        MagentoStore _store;
        MagentoQuote _cart;
        /// <summary>
        /// Set while a scan is being awaited so that a second scan cannot start until the first
        /// returns.
        /// </summary>
        bool _scanInProgress = false;
        /// <summary>
        /// Set by CheckoutComplete and used only by CloseIfCheckoutComplete, which resets it before
        /// closing.
        /// </summary>
        bool _checkoutCompleted = false;
        bool _showScannerOnResume = false;
        /// <summary>
        /// The tokens are kept in fields because the MvvmCross messenger holds subscriptions weakly
        /// by default, and dropping a token would end that subscription.
        /// </summary>
        MvxSubscriptionToken _cartToken, _checkoutToken, _scannerToken;
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            _cartToken =
              App.Messenger.Subscribe<ProductToCartMessage>(ProcessProductViewModelResponse);
            _checkoutToken =
              App.Messenger.Subscribe<CheckoutCompleteMessage>(CheckoutComplete);
            _scannerToken =
              App.Messenger.Subscribe<ShowScannerMessage>(ShowScannerOnResume);
            string store;
            // The store is optional. Without it _store stays null, StoreName and StoreImage return
            // their fixed fallbacks, and Initialise skips the wish-list check.
            if (parameters.Data.TryGetValue("store", out store))
            {
                _store = App.Serialisation.Deserialise<MagentoStore>(store);
            }
            Initialise();
        }
        async void Initialise()
        {
            // RefreshBasket is async void and is not awaited, so the wish-list request runs
            // alongside the basket load rather than after it.
            RefreshBasket();
            if (_store != null)
            {
                var wishResponse = await App.MagentoHelper.CheckWishLists(_store.Name);
                // The notice appears only when the response has data and its value is true. A
                // failed or empty response shows nothing.
                if (wishResponse.Data != null && wishResponse.Data.ResponseValue)
                {
                    await ShowMessage("One of your friends has an item on their wish list from this store."
                        , "Did you know...?"
                        , "OK, THANKS");
                }
            }
        }
        public BasketItemWrapper GetItemAtIndex(uint itemIndex)
        {
            // Indexes the expanded list, so the index counts units, not cart lines. With lines of
            // quantity 2 and 1, indices 0 and 1 return the first line's wrapper and index 2
            // returns the second.
            return BasketItems.ElementAt((int)itemIndex);
        }
        public string StoreName
        {
            get
            {

                if (_store != null)
                {
                    return _store.Name;
                }
                return "toodle";
            }
        }
        public string StoreImage
        {
            get
            {

                if (_store != null)
                {
                    return _store.Image;
                }
                return "@drawable/ic_menu_logo";
            }
        }
        public string BasketTotal
        {
            get
            {
                // new decimal() is zero, so before any cart is set this formats zero as currency
                // in the current culture with two decimal places.
                return (_cart == null ? new decimal() : _cart.GrandTotal).ToString("C2");
            }
        }
        public string BasketDelivery
        {
            get
            {
                return (_cart == null ? new decimal() : _cart.DeliveryTotal).ToString("C2");
            }
        }

        List<BasketItemWrapper> _basketItems;
        public List<BasketItemWrapper> BasketItems
        {
            get { return _basketItems; }
        }
        public bool IsBasketEmpty
        {
            get { return _basketItems.IsNullOrEmpty(); }
        }
        public bool IsBasketNotEmpty
        {
            get { return !IsBasketEmpty; }
        }

        /// <summary>
        /// Checks for a finished checkout first, then starts a scanner that a ShowScannerMessage
        /// requested.
        /// </summary>
        public void Resume()
        {
            CloseIfCheckoutComplete();
            if (_showScannerOnResume)
            {
                // The flag is cleared before scanning so that a later Resume does not start the
                // scan again.
                _showScannerOnResume = false;
                ScanBarcode();
            }
        }
        public void GoBack()
        {
            Close(this);
        }

        private void CheckoutComplete(CheckoutCompleteMessage message)
        {
            // A checkout that was not completed OK leaves the flag unset, so the basket stays
            // open.
            if (message.CompletedOk)
                _checkoutCompleted = true;
        }
        void ProcessProductViewModelResponse(ProductToCartMessage message)
        {
            UpdateBasket(message.Basket);
        }
        void ShowScannerOnResume(ShowScannerMessage message)
        {
            _showScannerOnResume = true;
        }
        public void CloseIfCheckoutComplete()
        {
            if (_checkoutCompleted)
            {
                _checkoutCompleted = false;
                Close(this);
            }
        }

        public async void ScanBarcode()
        {
            // The camera check comes before the in-progress guard, so the missing-camera message
            // can appear even while a scan flag is set.
            if (!Mvx.Resolve<IDeviceInfoService>().IsRearCameraAvailable)
            {
                await ShowMessage(Strings.RearCameraNotAvailableMessage,
                    Strings.RearCameraNotAvailableTitle,
                    Strings.Ok);
            }
            else if (!_scanInProgress)
            {
                _scanInProgress = true;
                // The flag stays set across this await, so repeated taps during the scan are
                // ignored. It is cleared only after HandleBarcode returns.
                var barcode = await Mvx.Resolve<IBarcodeScannerService>().Scan(App.BarcodeScannerOptions);
                HandleBarcode(barcode);
                _scanInProgress = false;
            }
        }
        void HandleBarcode(string barcode)
        {
            // A null or empty scan result opens nothing.
            if (!string.IsNullOrEmpty(barcode))
            {
                var parameters = new Dictionary<string, string>();
                parameters.Add("productcode", null);
                parameters.Add("barcode", barcode);
                // The source goes across as the enum's integer value written as a string, and the
                // store as serialised text.
                parameters.Add("source", ((int)ItemSource.Scanner).ToString());
                parameters.Add("store", App.Serialisation.Serialise(_store));
                ShowViewModel<ProductViewModel>(parameters);
            }
        }
        async void RefreshBasket()
        {
            ShowProgressDialog(Strings.LoadingBasket);
            var cart = await App.MagentoHelper.GetCart();
            HideProgressDialog();
            // cart.Data is checked itself only when the response check reports no error. Either
            // failure shows an extra message and then empties the basket through
            // UpdateBasket(null).
            bool responseError = await cart.DisplayMessageIfError(Strings.BasketRetievalError, cart.Data==null);
            bool cartError = false;
            if (!responseError)
            {
                cartError = await cart.Data.DisplayMessageIfError(Strings.BasketRetievalError);
            }
            if (responseError || cartError)
            {
                await ShowMessage(Strings.TryAgainLater, Strings.BasketCriticalError, "ok");
                UpdateBasket(null);
            }
            else
            {
                UpdateBasket(cart.Data);
            }
        }
        void UpdateBasket(MagentoQuote cart)
        {
            // A null cart becomes an empty quote and null Items become an empty array, so after
            // this _basketItems is never null.
            _cart = cart ?? new MagentoQuote() { Items = new MagentoCartItem[] { } };
            _cart.Items = _cart.Items ?? new MagentoCartItem[] { };
            // Enumerable.Repeat repeats the same wrapper instance, so a line with quantity 3 adds
            // three references to one object. Quantity 0 leaves the line out, and a negative
            // quantity makes Repeat throw ArgumentOutOfRangeException.
            _basketItems = _cart.Items.SelectMany(a => Enumerable.Repeat(new BasketItemWrapper(a, this), a.Quantity)).ToList();
            // Raises every property because the totals, the empty flags and the item list all
            // depend on the cart just replaced.
            RaiseAllPropertiesChanged();
        }
        void ShowProduct(BasketItemWrapper basketItem)
        {
            var parameters = new Dictionary<string, string>();
            // The existing cart line is serialised and the source is marked as Basket, so the
            // product screen opens from a basket entry rather than from a scan.
            parameters.Add("cartItem", App.Serialisation.Serialise(basketItem.CartItem));
            parameters.Add("source", ((int)ItemSource.Basket).ToString());
            parameters.Add("store", App.Serialisation.Serialise(_store));
            ShowViewModel<ProductViewModel>(parameters);
        }
        public async void Checkout()
        {
            // Checkout itself is not done here. A non-empty basket opens passcode entry in
            // Verification mode and passes the store along.
            if (_basketItems.Count == 0)
            {
                await ShowMessage("Please add an item to your basket and try again.", "Your basket is empty!", "OK");
            }
            else
            {
                var parameters = new Dictionary<string, string>();
                parameters.Add("mode", App.Serialisation.Serialise(PasscodeEntryType.Verification));
                parameters.Add("store", App.Serialisation.Serialise(_store));
                ShowViewModel<PasscodeEntryViewModel>(parameters);
            }
        }

        public async void ClearBasket()
        {
            // The confirmation must be accepted before any request is sent. Cancelling leaves the
            // basket as it is.
            if (await ShowMessage(Strings.ClearBasketConfirmationMessage,
                Strings.ClearBasketConfirmationTitle,
                Strings.Confirm,
                Strings.Cancel))
            {
                ShowProgressDialog(Strings.LoadingClearingBasket);
                // Unlike RefreshBasket, a failure here only shows the error and keeps the current
                // basket instead of emptying it.
                var cart = await App.MagentoHelper.ClearCart(_store.Id);
                HideProgressDialog();
                bool responseError = await cart.DisplayMessageIfError(Strings.BasketRetievalError, cart.Data == null);
                if (!responseError)
                {
                    bool cartError = await cart.Data.DisplayMessageIfError(Strings.BasketRetievalError);
                    if (!cartError)
                    {
                        UpdateBasket(cart.Data);
                    }
                }
            }
        }
        internal async void BasketItemDeleteClick(int cartItemId)
        {
            if (await ShowMessage(Strings.BasketRemoveItemWarningMessage,
                  Strings.BasketRemoveItemWarningTitle,
                  Strings.Remove,
                  Strings.Cancel))
            {
                ShowProgressDialog(Strings.LoadingRemovingFromBasket);
                var cart = await App.MagentoHelper.RemoveFromCart(cartItemId, false);
                HideProgressDialog();
                // A null response closes the basket screen; on any other error the message shows
                // and the current basket is left unchanged.
                bool responseError = cart == null;
                if (responseError) { Close(this); return; }
                // The && short-circuits, so the cart data check runs only when the response check
                // reports no error.
                if (!await cart.DisplayMessageIfError(Strings.RemoveProductFromBasketError, cart.Data == null)
                    && !await cart.Data.DisplayMessageIfError(Strings.RemoveProductFromBasketError))
                    UpdateBasket(cart.Data);
            }
        }
        public void Refresh()
        {
            RefreshBasket();
        }
        public void ShowWishList()
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("store", App.Serialisation.Serialise(_store));
            ShowViewModel<WishListViewModel>(parameters);
        }
        public void ShowAddProduct()
        {
            // The add-product screen gets a freshly generated GUID as its barcode. This basket
            // closes right after opening it.
            string barcode = string.Format("{0}", Guid.NewGuid());
            var parameters = new Dictionary<string, string>();
            parameters.Add("barcode", barcode);
            ShowViewModel<AddNewProductViewModel>(parameters);
            Close(this);
        }

        MvxCommand _checkoutCommand;
        public MvxCommand CheckoutCommand
        {
            get
            {
                // A new command is built on every read, unlike ShowProductCommand below, which is
                // created once and then reused.
                _checkoutCommand = new MvxCommand(Checkout);
                return _checkoutCommand;
            }
        }
        MvxCommand<BasketItemWrapper> _showProductCommand;
        public MvxCommand<BasketItemWrapper> ShowProductCommand
        {
            get
            {
                // Created on first read and cached, so bindings keep getting the same command
                // instance.
                _showProductCommand = _showProductCommand ?? new MvxCommand<BasketItemWrapper>(ShowProduct);
                return _showProductCommand;
            }
        }
    }
}
