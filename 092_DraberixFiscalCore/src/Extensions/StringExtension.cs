/*
 * Provides string helpers for a character check, for cutting text to a length or to a number of
 * digits after a comma, and for right-padding to a fixed width.
 */
using System;
using System.Text.RegularExpressions;
using Draberix.Fiscal.Core.Resource;

namespace Draberix.Fiscal.Core.Extensions
{
    public static class StringExtension
    {
        public static bool IsAlphanumeric(this string strToCheck)
        {
            if (string.IsNullOrEmpty(strToCheck)) return false;

            Regex regex = new Regex(RegexResource.AlphaNumericPattern);
            // The pattern matches any single character outside a-z, A-Z and 0-9, so the result is
            // true only when no such character exists; null or empty gives false.
            return !regex.IsMatch(strToCheck);
        }

        public static string Truncate(this string value, int decimals)
        {
            // Any parts after a second comma are dropped, because only the first two split pieces
            // are rebuilt.
            var valueSplited = value.Split(',');
            if (valueSplited.Length > 1)
            {
                valueSplited[1] = valueSplited[1].Length < decimals ? valueSplited[1] : valueSplited[1].Substring(0, decimals);
                return valueSplited[0] + "," + valueSplited[1];
            }

            return valueSplited[0];
        }

        public static string GetLeft(this string value, int length)
        {
            if (string.IsNullOrEmpty(value)) return "";
            // A negative length is treated as zero, which yields "".
            length = Math.Max(length, 0);
            if (value.Length > length)
            {
                return value.Substring(0, length);
            }

            return value;
        }
        
        public static string GetRight(this string value, int length)
        {
            // Unlike GetLeft, null becomes empty and then falls through, still returning "".
            if (string.IsNullOrEmpty(value)) value = string.Empty;
            length = Math.Max(length, 0);
            if (value.Length > length)
            {
                return value.Substring(value.Length - length, length);
            }

            return value;
        }

        public static string FillToRight(this string value, char paddingChar, int totalWidth)
        {
            if (value == null) value = string.Empty;
            // Trailing whitespace is trimmed before measuring, so "ab  " padded with '.' to width
            // 4 gives "ab..". Longer text is cut to totalWidth, and a '\0' paddingChar returns the
            // trimmed text unpadded.
            value = value.TrimEnd();
            if (totalWidth < 0) totalWidth = 0;
            if (value.Length > totalWidth) return value.Substring(0, totalWidth);

            if (paddingChar == default(char)) return value;

            return value.PadRight(totalWidth, paddingChar);
        }
    }
}
