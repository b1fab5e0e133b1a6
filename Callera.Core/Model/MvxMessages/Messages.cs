/*
 * Messenger payloads that tell other view models that shared data changed. Each carries its
 * sender. Five also carry the new data fixed at construction: the updated wishlist, basket, store
 * name, card masks or friends list.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Callera.Core.Model.MvxMessages
{
	public class ProductToWishlistMessage : MvxMessage
	{
		public ProductToWishlistMessage(object sender, MagentoWishList wishlist) : base(sender)
		{
			Wishlist = wishlist;
		}

		public MagentoWishList Wishlist { get; private set; }
	}

	public class ProductToCartMessage : MvxMessage
	{
		public ProductToCartMessage(object sender, MagentoQuote basket) : base(sender)
		{
			Basket = basket;
		}

		public MagentoQuote Basket { get; private set; }
	}

	public class CheckoutCompleteMessage : MvxMessage
	{
		public CheckoutCompleteMessage(object sender) : base(sender)
		{
		}

		/// <summary>
		/// The only settable member among these messages. It stays false unless set after
		/// construction.
		/// </summary>
		public bool CompletedOk { get; set; }
	}

	public class ShowScannerMessage : MvxMessage
	{
		/// <summary>
		/// Carries nothing but the sender; the message type alone is the signal, as with
		/// RegisterCompleteMessage.
		/// </summary>
		public ShowScannerMessage(object sender) : base(sender)
		{
		}
	}

	public class StoreAddedMessage : MvxMessage
	{
		public StoreAddedMessage(object sender, string storename) : base(sender)
		{
			Storename = storename;
		}

		public string Storename { get; private set; }
	}

	public class NewCardAddedMessage : MvxMessage
	{
		public NewCardAddedMessage(object sender, MagentoPaymentCardMask[] cards) : base(sender)
		{
			Cards = cards;
		}

		public MagentoPaymentCardMask[] Cards { get; private set; }
	}

	public class NewFriendAddedMessage : MvxMessage
	{
		public NewFriendAddedMessage(object sender, MagentoFriendsListItem[] friends) : base(sender)
		{
			Friends = friends;
		}

		public MagentoFriendsListItem[] Friends { get; private set; }
	}

	public class RegisterCompleteMessage : MvxMessage
	{
		public RegisterCompleteMessage(object sender) : base(sender)
		{
		}
	}
}
