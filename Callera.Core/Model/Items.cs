/*
 * Row and item objects that views bind to. PaymentCardItem and FriendsListItem raise
 * property-changed for Selected, and RelatedProductItem does the same for InWishlist, so a bound
 * list redraws just that row. The two wrapper classes keep a reference to their owning view model.
 * Each exposes a command, created on first use, that calls back into that view model with the row
 * or its cart item id. The commands are marked JsonIgnore, so serialising a row writes only its
 * data fields.
 */
using Cirrious.MvvmCross.ViewModels;
using Callera.Core.ViewModels;
using Newtonsoft.Json;

namespace Callera.Core.Model
{
	public class StoreItem
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Image { get; set; }
	}

	public class PaymentCardItem : MvxNotifyPropertyChanged
	{
		private bool _selected;

		public int Id { get; set; }
		public string ObfuscatedPan { get; set; }

		public bool Selected
		{
			get { return _selected; }
			set
			{
				// The change event fires on every set, even when the value is unchanged.
				_selected = value;
				RaisePropertyChanged(() => Selected);
			}
		}
	}

	public class FriendsListItem : MvxNotifyPropertyChanged
	{
		private bool _selected;

		public string FriendEmail { get; set; }
		public string FriendName { get; set; }
		public string FriendCity { get; set; }

		public bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
				RaisePropertyChanged(() => Selected);
			}
		}
	}

	/// <summary>
	/// A related product row; serialised, it reads back as a MagentoProduct.
	/// </summary>
	public class RelatedProductItem : MvxNotifyPropertyChanged
	{
		private bool _inWishlist;

		/// <summary>
		/// Copies only the display fields; Description, Barcode, Price, Colour, Size and the
		/// related ids are dropped. Setting the field rather than the property means no change
		/// event fires during construction.
		/// </summary>
		public RelatedProductItem(MagentoProduct product)
		{
			Id = product.Id;
			Name = product.Name;
			Image = product.Image;
			FormattedPrice = product.FormattedPrice;
			_inWishlist = product.InWishlist;
		}

		public int Id { get; set; }
		public string Name { get; set; }
		public string Image { get; set; }
		public string FormattedPrice { get; set; }

		public bool InWishlist
		{
			get { return _inWishlist; }
			set
			{
				_inWishlist = value;
				RaisePropertyChanged(() => InWishlist);
			}
		}

		/// <summary>
		/// Updates the flag without notifying bindings, so a bound view keeps showing the old state
		/// until something else raises InWishlist.
		/// </summary>
		public void ChangeWishListStateWithoutEvent(bool inWishlist)
		{
			_inWishlist = inWishlist;
		}
	}

	/// <summary>
	/// A wishlist row: a store header or an item. Serialised, it reads back as a MagentoWishlistItem.
	/// </summary>
	public class WishListItemWrapper
	{
		private readonly WishListViewModel _viewModel;
		private MvxCommand _removeCommand;

		public WishListItemWrapper(MagentoWishlistItem item, bool isStoreHeader, bool isItem, WishListViewModel viewModel)
		{
			Id = item.Id;
			ProductId = item.ProductId;
			Name = item.Name;
			Image = item.Image;
			Price = item.Price;
			StoreName = item.StoreName;
			StoreImage = item.StoreImage;
			IsStoreHeader = isStoreHeader;
			IsItem = isItem;
			_viewModel = viewModel;
		}

		public int Id { get; set; }
		public int ProductId { get; set; }
		public string Name { get; set; }
		public string Image { get; set; }
		public decimal Price { get; set; }
		public string StoreName { get; set; }
		public string StoreImage { get; set; }
		public bool IsStoreHeader { get; set; }
		public bool IsItem { get; set; }

		[JsonIgnore]
		public MvxCommand RemoveCommand
		{
			get
			{
				// The command is built on the first read and reused after that. The lambda passes
				// this wrapper, not the underlying MagentoWishlistItem, to the view model.
				_removeCommand = _removeCommand ?? new MvxCommand(() => _viewModel.RemoveFromWishList(this));
				return _removeCommand;
			}
		}
	}

	public class BasketItemWrapper
	{
		private readonly BasketViewModel _viewModel;
		private MvxCommand _deleteCommand;

		public BasketItemWrapper(MagentoCartItem cartItem, BasketViewModel viewModel)
		{
			CartItem = cartItem;
			_viewModel = viewModel;
		}

		public MagentoCartItem CartItem { get; set; }

		[JsonIgnore]
		public MvxCommand DeleteCommand
		{
			get
			{
				// CartItem.Id is read when the command runs, so replacing CartItem later changes
				// which id is sent.
				_deleteCommand = _deleteCommand ?? new MvxCommand(() => _viewModel.BasketItemDeleteClick(CartItem.Id));
				return _deleteCommand;
			}
		}
	}

	public class MessageDialog
	{
		public MessageDialog(string message, string title, string positiveButtonContent, string negativeButtonContent)
		{
			Message = message;
			Title = title;
			PositiveButtonContent = positiveButtonContent;
			NegativeButtonContent = negativeButtonContent;
		}

		public string Message { get; set; }
		public string Title { get; set; }
		public string PositiveButtonContent { get; set; }
		public string NegativeButtonContent { get; set; }
	}

	public class BarcodeScannerConfiguration
	{
		public string TopText { get; set; }
		public string BottomText { get; set; }
	}
}
