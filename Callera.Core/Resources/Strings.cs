/*
 * User-facing texts held as compile-time constants, grouped by task: buttons, progress captions,
 * load errors, basket, sign-in, camera, passcode, card entry and payment. Because they are const,
 * each value is copied into calling code at build time. A changed text therefore shows up in other
 * assemblies only after those are rebuilt.
 */
namespace Callera.Core.Resources
{
	/// <summary>
	/// Texts shown to the user.
	/// </summary>
	public static class Strings
	{
		/// <summary>
		/// Default button label. ShowMessage's own okText default is the same text written
		/// separately, so changing this constant does not change that default.
		/// </summary>
		public const string Ok = "Ok";
		public const string Cancel = "Cancel";
		public const string Confirm = "Confirm";
		public const string Remove = "Remove";
		public const string SignIn = "Sign in";
		public const string SigningIn = "Signing in";
		public const string Registering = "Registering";
		/// <summary>
		/// TryAgainLater and PleaseTryAgainLater hold identical text. They are separate constants,
		/// so editing one leaves the other as it is.
		/// </summary>
		public const string TryAgainLater = "Please try again later.";
		public const string PleaseTryAgainLater = "Please try again later.";
		/// <summary>
		/// MyAccountViewModel and MyTransactionsViewModel pass this as the message shown when
		/// loading their data fails.
		/// </summary>
		public const string DataEntryErrorMessage = "Please check the details you entered.";

		public const string HttpServerErrorTitle = "Server error";
		public const string HttpClientErrorMessage = "The request could not be completed.";
		public const string HttpServerErrorMessage = "The server could not complete the request.";
		public const string HttpUnknownStatusMessage = "An unknown error occurred.";

		/// <summary>
		/// Captions for the overlay shown by ViewModelBase.ShowProgressDialog; LoadingProcessing is
		/// the one the account and transaction screens use.
		/// </summary>
		public const string LoadingWishList = "Loading wishlist";
		public const string LoadingBasket = "Loading basket";
		public const string LoadingClearingBasket = "Clearing basket";
		public const string LoadingRemovingFromBasket = "Removing from basket";
		public const string LoadingAddProductToBasket = "Adding to basket";
		public const string LoadingProduct = "Loading product";
		public const string LoadingStores = "Loading stores";
		public const string LoadingAddingCard = "Adding card";
		public const string LoadingPreparing = "Preparing";
		public const string LoadingProcessing = "Processing";

		/// <summary>
		/// Texts for failed fetches, one for each kind of data.
		/// </summary>
		public const string WishListRetrievalError = "Could not retrieve wishlist";
		public const string BasketRetievalError = "Could not retrieve basket";
		public const string BasketCriticalError = "Basket error";
		public const string ProductRetievalError = "Could not retrieve product";
		public const string StoreRetrievalError = "Could not retrieve stores";
		public const string CardRetrievalError = "Could not retrieve payment cards";

		public const string AddToBasket = "Add to basket";
		public const string RemoveFromBasket = "Remove from basket";
		public const string AddProductToBasketError = "Could not add product to basket";
		public const string RemoveProductFromBasketError = "Could not remove product from basket";
		/// <summary>
		/// Confirmation texts come in title and message pairs, matching the message and title
		/// arguments of ShowMessage.
		/// </summary>
		public const string BasketRemoveItemWarningTitle = "Remove item";
		public const string BasketRemoveItemWarningMessage = "Remove this item from your basket?";
		public const string ClearBasketConfirmationTitle = "Clear basket";
		public const string ClearBasketConfirmationMessage = "Remove all items from your basket?";

		public const string NotLoggedInTitle = "Not signed in";
		public const string NotLoggedInMessage = "Please sign in to edit your wishlist.";
		public const string LoginErrorTitle = "Sign in failed";
		public const string RegistrationCompleteTitle = "Registration complete";
		public const string RegistrationFailedTitle = "Registration failed";
		public const string RegistrationFailedMessage = "Your account could not be created.";

		public const string RearCameraNotAvailableTitle = "No camera";
		public const string RearCameraNotAvailableMessage = "This device has no rear camera to scan with.";

		public const string PasscodeIncorrectTitle = "Incorrect passcode";
		public const string PasscodeIncorrectMessage = "The passcode you entered is incorrect.";

		/// <summary>
		/// Card-entry messages, one for each field problem; they hold no lengths or rules
		/// themselves.
		/// </summary>
		public const string CardNumberNotSet = "Please enter the card number";
		public const string CardNumberTooShort = "The card number is too short";
		public const string ExpiryMonthNotSet = "Please choose the expiry month";
		public const string ExpiryYearNotSet = "Please choose the expiry year";
		public const string CVVNotSet = "Please enter the CVV";
		public const string CVVTooShort = "The CVV is too short";
		public const string CardExpired = "The card has expired";
		public const string AddCardError = "Could not update payment cards";
		public const string AddCardSuccessTitle = "Card added";
		public const string AddCardSuccessMessage = "Your card has been added";
		public const string NoCardSelectedTitle = "No card selected";
		public const string NoCardSelectedMessage = "Please select a payment card.";

		public const string SubmitPaymentError = "Payment could not be submitted";
		public const string PaymentNotCompleted = "Payment not completed";
		public const string TransactionFailed = "Transaction failed";
	}
}
