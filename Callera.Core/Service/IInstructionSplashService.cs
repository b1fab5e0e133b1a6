using System.Threading.Tasks;

namespace Callera.Core.Service
{
	/// <summary>
	/// Platform service that shows the instruction splash, reporting whether it appeared.
	/// </summary>
	public interface IInstructionSplashService
	{
		/// <summary>
		/// Displays the instruction splash screen.
		/// </summary>
		/// <returns>True if the screen is shown, false if not.</returns>
		Task<bool> DisplayInstructionSplash();
	}
}
