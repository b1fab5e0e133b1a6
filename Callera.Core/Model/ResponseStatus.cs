namespace Callera.Core.Model
{
	/// <summary>
	/// Status enum for generic response objects.
	/// </summary>
	public enum ResponseStatus
	{
		/// <summary>
		/// Response is ok.
		/// </summary>
		Ok,
		/// <summary>
		/// Response has warnings. These can be ignored depending on the action.
		/// </summary>
		Warning,
		/// <summary>
		/// Response has errors.
		/// </summary>
		Error,
		/// <summary>
		/// An unknown error occured (usually daemon-related). Can not be ignored.
		/// </summary>
		UnknownError,
		/// <summary>
		/// The credentials were incorrect.
		/// </summary>
		Unauthorised
	}
}
