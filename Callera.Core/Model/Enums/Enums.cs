namespace Callera.Core.Model.Enums
{
	public enum Platform
	{
		ANDROID,
		IOS
	}

	/// <summary>
	/// Where a product screen was opened from; the values travel as numbers in bundles.
	/// </summary>
	public enum ProductSource
	{
		Basket = 0,
		Manual = 1,
		Scan = 2,
		RecommendedProducts = 3,
		BasketWishlist = 4,
		HomescreenWishlist = 5
	}

	public enum PasscodeEntryType
	{
		Verification,
		Validate,
		Change,
		Create
	}
}
