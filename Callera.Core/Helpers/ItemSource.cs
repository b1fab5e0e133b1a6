/*
 * Item origins reuse the ProductSource numbers, so casting between the two enums keeps the
 * meaning.
 */
using Callera.Core.Model.Enums;

namespace Callera.Core.Helper
{
	public enum ItemSource
	{
		Basket = ProductSource.Basket,
		Scanner = ProductSource.Scan
	}
}
