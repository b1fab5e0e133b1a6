/*
 * Checks that a string-keyed dictionary holds every expected key, stopping at the first one
 * missing.
 */
using System.Collections.Generic;

namespace Callera.Core.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// An empty expectedKeys array yields true.
        /// </summary>
        public static bool ContainsKeys<T>(this Dictionary<string, T> dictionary, string[] expectedKeys)
        {
            foreach (var expectedKey in expectedKeys)
            {
                if (!dictionary.ContainsKey(expectedKey))
                {
                    return (false);
                }
            }

            return (true);
        }
    }
}
