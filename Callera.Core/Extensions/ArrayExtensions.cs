/*
 * Adds a null-or-zero-length check that can be called on any array, even a null one.
 */
using System;

namespace Callera.Core.Extensions
{
    public static class ArrayExtensions
    {
        public static bool IsNullOrEmpty(this Array array)
        {
            return (array == null || array.Length == 0);
        }
    }
}
