/*
 * Returns at most the first length characters of a string, passing null or empty through and
 * treating a negative length as zero.
 */
using System;

namespace Draberix.Delivery.Ifood.Core
{
    public static class StringExtension
    {
        public static string GetLeft(this string value, int length)
        {
            if (String.IsNullOrEmpty(value)) return value;

            length = Math.Max(length, 0);
            return value.Length > length ? value.Substring(0, length) : value;
        }
    }
}
