/*
 * Lets any reference be checked for null, throwing a plain Exception with the given message.
 */
using System;

namespace Callera.Core.Extensions
{
    public static class Exceptions
    {

        public static void ThrowIfNull(this object o, string message)
        {
            if (o == null)
                throw new Exception(message);
        }

    }
}
