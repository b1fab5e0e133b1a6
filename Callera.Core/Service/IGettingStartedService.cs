using System.Threading.Tasks;

namespace Callera.Core.Service
{
	/// <summary>
	/// Platform service that shows numbered onboarding screens, reporting whether each was shown.
	/// </summary>
	public interface IGettingStartedService
	{
		/// <summary>
		/// Displays the getting started screen.
		/// </summary>
		/// <returns>True if the screen is shown, false if not.</returns>
		Task<bool> DisplayGettingStartedScreen(int screenNumber);
	}
}
