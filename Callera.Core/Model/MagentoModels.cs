/*
 * Plain data shapes exchanged with the shop service. The response types derive from ResponseInfo,
 * so callers can check Status and Error the same way before reading the payload, such as Stores,
 * Product, Items or Transactions. Request-side types such as MagentoCustomer, MagentoPaymentCard
 * and the account infos carry user input. Only PaymentCardDate and MagentoPaymentCard have
 * constructors; every other type here is filled through its setters.
 */
using System;

namespace Callera.Core.Model
{
	public class MagentoCustomer
	{
		public string Email { get; set; }
		public string Password { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Town { get; set; }
		public string PassCode { get; set; }
	}

	public class MagentoCustomerAccountInfo
	{
		public string CustomerFirstName { get; set; }
		public string CustomerLastName { get; set; }
		public string CustomerAddressLine1 { get; set; }
		public string CustomerAddressLine2 { get; set; }
		public string CustomerAddressLine3 { get; set; }
		public string CustomerPhone { get; set; }
	}

	public class MagentoShippingAccountInfo
	{
		public string CustomerShippingAddressLine1 { get; set; }
		public string CustomerShippingAddressLine2 { get; set; }
		public string CustomerShippingAddressLine3 { get; set; }
		public string CustomerPhone { get; set; }
	}

	public class MagentoLoginResponse : ResponseInfo
	{
		public int CustomerId { get; set; }
	}

	public class MagentoRegistrationResponse : ResponseInfo
	{
		public int CustomerId { get; set; }
	}

	public class MagentoUpdateAccount : ResponseInfo
	{
		public MagentoCustomerAccountInfo Account { get; set; }
	}

	/// <summary>
	/// Adds nothing to ResponseInfo, so only its Status, Error and TaskSpecificCode carry meaning.
	/// </summary>
	public class MagentoUpdateShipping : ResponseInfo
	{
	}

	public class MagentoBoolResponse : ResponseInfo
	{
		public bool ResponseValue { get; set; }
	}

	public class MagentoStore
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Image { get; set; }
	}

	public class MagentoStoreList : ResponseInfo
	{
		public MagentoStore[] Stores { get; set; }
	}

	public class MagentoSingleStore : ResponseInfo
	{
		public MagentoStore Store { get; set; }
	}

	public class MagentoProduct
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Image { get; set; }
		public string Barcode { get; set; }
		/// <summary>
		/// Price is the number. FormattedPrice is separate, ready-to-show text, and it is the one
		/// RelatedProductItem copies.
		/// </summary>
		public decimal Price { get; set; }
		public string FormattedPrice { get; set; }
		public string Colour { get; set; }
		public string Size { get; set; }
		/// <summary>
		/// Copied into RelatedProductItem.InWishlist when a related row is built.
		/// </summary>
		public bool InWishlist { get; set; }
		public int[] RelatedProductIds { get; set; }
	}

	public class MagentoProductResponse : ResponseInfo
	{
		public MagentoProduct Product { get; set; }
	}

	public class MagentoRelatedProductsResponse : ResponseInfo
	{
		public MagentoProduct[] Products { get; set; }
	}

	public class MagentoProductURL : ResponseInfo
	{
		public string URL { get; set; }
	}

	public class MagentoQuoteItem
	{
		public int Id { get; set; }
		public int ProductId { get; set; }
		public string Name { get; set; }
		public decimal Price { get; set; }
		public int Quantity { get; set; }
		public string Colour { get; set; }
		public string Size { get; set; }
	}

	/// <summary>
	/// A line of the cart; the same fields as a quote item.
	/// </summary>
	public class MagentoCartItem : MagentoQuoteItem
	{
	}

	public class MagentoQuote : ResponseInfo
	{
		/// <summary>
		/// Line items typed as MagentoCartItem, the type BasketItemWrapper wraps and whose Id its
		/// delete command sends.
		/// </summary>
		public MagentoCartItem[] Items { get; set; }
		public decimal GrandTotal { get; set; }
		public decimal DeliveryTotal { get; set; }
	}

	public class MagentoWishlistItem
	{
		public int Id { get; set; }
		public int ProductId { get; set; }
		public string Name { get; set; }
		public string Image { get; set; }
		public decimal Price { get; set; }
		public string StoreName { get; set; }
		public string StoreImage { get; set; }
	}

	public class MagentoWishList : ResponseInfo
	{
		public MagentoWishlistItem[] Items { get; set; }
	}

	public class MagentoFriendsListItem
	{
		public string FriendEmail { get; set; }
		public string FriendName { get; set; }
		public string FriendCity { get; set; }
	}

	public class MagentoFriendsList : ResponseInfo
	{
		public MagentoFriendsListItem[] Friends { get; set; }
	}

	public class PaymentCardDate
	{
		public PaymentCardDate(string month, string year)
		{
			// int.Parse throws FormatException on empty or non-numeric text and
			// ArgumentNullException on null. Leading zeros are fine, so "07" becomes 7, and a
			// two-digit year such as "25" stays 25 with nothing added.
			Month = int.Parse(month);
			Year = int.Parse(year);
		}

		public int Month { get; set; }
		public int Year { get; set; }
	}

	public class MagentoPaymentCard
	{
		/// <summary>
		/// Stores the full card number and CVV exactly as given; no length or format check happens
		/// here.
		/// </summary>
		public MagentoPaymentCard(string pan, PaymentCardDate cardExpiry, string cvv)
		{
			Pan = pan;
			CardExpiry = cardExpiry;
			Cvv = cvv;
		}

		public string Pan { get; set; }
		public PaymentCardDate CardExpiry { get; set; }
		public string Cvv { get; set; }
	}

	public class MagentoPaymentCardMask
	{
		public int Id { get; set; }
		/// <summary>
		/// For stored cards only the id and this mask text come back, not the full number or
		/// expiry.
		/// </summary>
		public string CardMask { get; set; }
	}

	public class MagentoPaymentCardList : ResponseInfo
	{
		public MagentoPaymentCardMask[] Cards { get; set; }
	}

	public class MagentoPaymentResponse : ResponseInfo
	{
		/// <summary>
		/// This id is a string, unlike the int ids on most other models; MagentoTransaction.Id is a
		/// string too.
		/// </summary>
		public string Id { get; set; }
		public string ReceiptUrl { get; set; }
	}

	public class MagentoTransaction
	{
		public string Id { get; set; }
		public DateTime Date { get; set; }
		public string StoreName { get; set; }
		public decimal Total { get; set; }
	}

	public class MagentoTransactionList : ResponseInfo
	{
		public MagentoTransaction[] Transactions { get; set; }
	}
}
