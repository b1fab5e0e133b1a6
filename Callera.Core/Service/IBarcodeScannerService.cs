/*
 * Declares one asynchronous scan, driven by a configuration object, whose result is a string.
 */
using System.Threading.Tasks;
using Callera.Core.Model;

namespace Callera.Core.Service
{
	public interface IBarcodeScannerService
	{
		Task<string> Scan(BarcodeScannerConfiguration config);
	}
}
