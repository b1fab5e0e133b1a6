/*
 * Declares one argument-free asynchronous request that yields a barcode as a string.
 */
using System.Threading.Tasks;

namespace Callera.Core.Service
{
	public interface IManualBarcodeEntryService
	{
		Task<string> RequestBarcode();
	}
}
