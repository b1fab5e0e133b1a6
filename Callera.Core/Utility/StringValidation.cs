using System.Text.RegularExpressions;

namespace Callera.Core.Utility
{
	public static class StringValidation
	{
		public static bool ValidateEmail(string email)
		{
			return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
		}
	}
}
