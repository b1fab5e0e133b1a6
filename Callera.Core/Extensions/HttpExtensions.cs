/*
 * Sorts an HTTP status code into its class by the first digit of its number.
 */
using System.Linq;
using System.Net;

namespace Callera.Core.Extensions
{
    public static class HttpExtensions
    {
        /// <summary>
        /// Unknown is 0, the enum's default; the other classes run from 1 to 5, matching the
        /// leading digit.
        /// </summary>
        public enum HttpStatusCodeType
        {
            Information = 1,
            Success,
            Redirection,
            ClientError,
            ServerError,
            Unknown = 0
        }

        public static HttpStatusCodeType GetStatusCodeType(this HttpStatusCode code)
        {
            // Takes the first character of the decimal code: 404 gives "404", whose '4' maps to
            // ClientError.
            var enumFirstDigitRepresentation = ((int) code).ToString().ToCharArray().First();

            switch (enumFirstDigitRepresentation)
            {
                case '1': return (HttpStatusCodeType.Information);
                case '2': return (HttpStatusCodeType.Success);
                case '3': return (HttpStatusCodeType.Redirection);
                case '4': return (HttpStatusCodeType.ClientError);
                case '5': return (HttpStatusCodeType.ServerError);
                // Any code whose first digit is not 1 to 5, such as 600, gives Unknown.
                default: return (HttpStatusCodeType.Unknown);
            }
        }
    }
}
