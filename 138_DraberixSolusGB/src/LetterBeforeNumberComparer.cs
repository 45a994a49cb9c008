/*
 * Compares strings for sorting. Null sorts before any string. Strings made only of ASCII letters
 * and whitespace sort before strings holding any other character. Strings in the same group are
 * ordered by String.CompareTo, which is culture-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Draberix.Solus.GB;

namespace Draberix.Solus.GB
{
    public class LetterBeforeNumberComparer : IComparer<string>
    {
        /// <summary>
        /// This pattern is unanchored, so IsMatch is true when the string holds at least one
        /// character that is neither an ASCII letter nor whitespace. For example, "ab1" and "12"
        /// match, but "ab c" does not.
        /// </summary>
        private string alpha = @"[^a-zA-Z\s]+";
        /// <summary>
        /// This pattern is anchored. It matches text that starts with a minus sign, comma or digit
        /// and continues with digits, commas and whitespace, such as "-12" or "3,5" but not "1a".
        /// </summary>
        private string number = @"^([-]|[,]|[-,]|[0-9])[0-9]*[,]*[0-9\s]+$";
        private string alphaNum = @"[^a-zA-Z0-9\s]+";

        public int Compare(string x, string y)
        {
            // Two nulls are equal, and a null x precedes any string.
            if (x == null)
                if (y == null)
                    return 0;
                else
                    return -1;
            else
                if (y == null)
                return 1;
            else
            {
                // When x holds a non-letter character, it is ordered by CompareTo against a y that
                // also does, and otherwise sorts after y.
                if (Regex.IsMatch(x, alpha))
                {
                    if (Regex.IsMatch(y, alpha))
                        return x.CompareTo(y);
                    else if (Regex.IsMatch(y, number))
                        return 1;
                    else
                    {
                        // For this mixed pair the string of letters only sorts first, whatever
                        // their culture-sensitive order, so the order stays the same for any pair.
                        return 1;
                    }
                }
                else if (Regex.IsMatch(x, number))
                {
                    // A number-pattern x precedes y unless y also matches number, in which case
                    // CompareTo decides.
                    if (Regex.IsMatch(y, alpha))
                        return -1;
                    else if (Regex.IsMatch(y, number))
                        return x.CompareTo(y);
                    else
                        return -1;
                }
                else if (Regex.IsMatch(y, alpha))
                {
                    // Here x has only letters and whitespace, so it precedes y. Example:
                    // Compare("abc", "a1") returns -1, and Compare("a1", "abc") returns 1.
                    return -1;
                }
                else if (Regex.IsMatch(y, number))
                    return 1;
                else
                    return x.CompareTo(y);

                return 0;
            }
        }
    }
}
