/*
 * Declares one argument-free asynchronous request that yields a store name as a string.
 */
using System.Threading.Tasks;

namespace Callera.Core.Service
{
	public interface IManualStorenameEntryService
	{
		Task<string> RequestStorename();
	}
}
