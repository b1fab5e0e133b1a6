/*
 * Adds a null-or-empty check for any non-generic IList, which can be called even on a null
 * reference.
 */
using System.Collections;
using System.Collections.Generic;

namespace Callera.Core.Extensions
{
    public static class ListExtensions
    {
        public static bool IsNullOrEmpty(this IList list)
        {
            return (list == null || list.Count == 0);
        }
    }
}
