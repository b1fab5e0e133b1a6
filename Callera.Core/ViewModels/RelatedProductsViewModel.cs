/*
 * Shows products related to one the user just added, using the store and product passed in the
 * navigation bundle, and keeps each item's wishlist flag in step with the server. InitFromBundle
 * deserialises the store, then the product, and starts GetRelatedProducts, which fills
 * RelatedProducts. CollectionChanged subscribes each added item, so flipping its InWishlist calls
 * the add or remove service; if the call returns no data, the flag is set back. Commands open a
 * product page, return to the scanner or close the view model.
 */
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.Model;
using Callera.Core.Model.Enums;
using Callera.Core.Model.MvxMessages;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Callera.Core.ViewModels
{
    public class RelatedProductsViewModel : ViewModelBase
    {
        private MagentoStore _store;
        private MagentoProduct _product;

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            string tmp;
            // The store must be read before the product, because GetRelatedProducts reads
            // _store.Id before its first await.
            if (parameters.Data.TryGetValue("store", out tmp))
            {
                _store = App.Serialisation.Deserialise<MagentoStore>(tmp);
            }

            if (parameters.Data.TryGetValue("product", out tmp))
            {
                _product = App.Serialisation.Deserialise<MagentoProduct>(tmp);
                GetRelatedProducts(_product.Id);
            }
        }

        /// <summary>
        /// Started from InitFromBundle without being awaited; if the response has no data or no
        /// product list, the view model closes itself.
        /// </summary>
        private async void GetRelatedProducts(int productId)
        {
            ShowProgressDialog("loading");
            var response = await App.MagentoHelper.GetRelatedProducts(productId, _store.Id);
            HideProgressDialog();
            if (response.Data == null || response.Data.Products == null)
            {
                Close(this);
                return;
            }
            // The handler is attached before any Add, so every item passes through
            // CollectionChanged and gets its PropertyChanged subscription.
            _relatedProducts = new ObservableCollection<RelatedProductItem>();
            _relatedProducts.CollectionChanged += CollectionChanged;
            foreach (var product in response.Data.Products)
            {
                _relatedProducts.Add(new RelatedProductItem(product));
            }
            // RelatedProducts has no setter and raises no notification, so this call is what makes
            // the view pick up the new collection.
            RaiseAllPropertiesChanged();
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null for changes that add nothing, such as removals or a reset.
            if (e.NewItems != null)
            {
                foreach (RelatedProductItem newItem in e.NewItems)
                {
                    newItem.PropertyChanged += RelatedProduct_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// True means the user added the item, false that they removed it; when the call returns no
        /// Data, ChangeWishListStateWithoutEvent puts back the previous value.
        /// </summary>
        private async void RelatedProduct_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RelatedProductItem selected = (RelatedProductItem)sender;

            if (e.PropertyName == "InWishlist")
            {
                if (selected.InWishlist)
                {
                    HttpResponse<MagentoWishList> response = await App.MagentoHelper.AddToWishList(selected.Id);
                    if (response.Data == null)
                    {
                        selected.ChangeWishListStateWithoutEvent(false);
                    }
                }
                else
                {
                    // The remove call takes a MagentoProduct, so one is built carrying only the
                    // item's Id.
                    HttpResponse<MagentoWishList> response = await App.MagentoHelper.RemoveFromWishList(new MagentoProduct { Id = selected.Id });
                    if (response.Data == null)
                    {
                        selected.ChangeWishListStateWithoutEvent(true);
                    }
                }
            }
        }

        private ObservableCollection<RelatedProductItem> _relatedProducts;
        public ObservableCollection<RelatedProductItem> RelatedProducts
        {
            get { return _relatedProducts; }
        }

        public string IntroText
        {
            // Reads _product.Name, so it depends on the bundle having supplied "product".
            get { return string.Format("You just added {0}. Why not complete the look with the following:", _product.Name); }
        }

        private MvxCommand _returnToScanner;
        private MvxCommand _returnToBasketCommand;
        private MvxCommand<RelatedProductItem> _showProductCommand;

        private void ReturnToScanner()
        {
            // Published before Close so that a subscriber can show the scanner once this view
            // model goes away.
            App.Messenger.Publish<ShowScannerMessage>(new ShowScannerMessage(this));
            Close(this);
        }

        private void ReturnToBasket()
        {
            Close(this);
        }

        public string StoreName
        {
            get
            {
                // Falls back to an empty string when no store came in the bundle, as StoreImage
                // does.
                if (_store != null)
                    return _store.Name;
                return string.Empty;
            }
        }

        private void ShowProduct(RelatedProductItem product)
        {
            Dictionary<string, string> parameterValuesObject = new Dictionary<string, string>();
            // The source is sent as the integer text of ProductSource.RecommendedProducts, and the
            // RelatedProductItem itself is serialised as the product.
            parameterValuesObject.Add("source", ((int)ProductSource.RecommendedProducts).ToString());
            parameterValuesObject.Add("product", App.Serialisation.Serialise(product));
            parameterValuesObject.Add("store", App.Serialisation.Serialise(_store));
            ShowViewModel<ProductViewModel>(parameterValuesObject);
        }

        public MvxCommand ReturnToScannerCommand
        {
            get
            {
                // Cached on first access like the other commands, so bindings share one instance.
                _returnToScanner = _returnToScanner ?? new MvxCommand(ReturnToScanner);
                return _returnToScanner;
            }
        }

        public MvxCommand ReturnToBasketCommand
        {
            get
            {
                _returnToBasketCommand = _returnToBasketCommand ?? new MvxCommand(ReturnToBasket);
                return _returnToBasketCommand;
            }
        }

        public MvxCommand<RelatedProductItem> ShowProductCommand
        {
            get
            {
                _showProductCommand = _showProductCommand ?? new MvxCommand<RelatedProductItem>(ShowProduct);
                return _showProductCommand;
            }
        }

        public string StoreImage
        {
            get
            {
                if (_store != null)
                    return _store.Image;
                return string.Empty;
            }
        }  
    }
}
