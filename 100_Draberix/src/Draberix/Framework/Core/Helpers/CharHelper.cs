/*
 * Lets char values use StringHelper's rules without a separate implementation, so any change to a
 * rule there shows up here too; ToStringArray is the one method that does its own work.
 */
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    /// <summary>
    /// Single-character checks; each one applies the StringHelper rule to the one-character string.
    /// </summary>
    [DraberixTestClass]
    public class CharHelper
    {
        [DraberixTestMethod]
        public static string[] ToStringArray(char[] source)
        {
            // A null array throws NullReferenceException here; an empty one gives an empty result.
            // Each element becomes its own string, so { 'a', '1' } gives { "a", "1" }.
            string[] result = new string[source.Length];
            for (int i = 0; i < source.Length; i++)
                result[i] = source[i].ToString();
            return result;
        }

        [DraberixTestMethod]
        public static bool IsNumber(char charNumber)
        {
            // A char is one UTF-16 unit, so the string passed on always has length 1; half of a
            // surrogate pair is checked on its own.
            return StringHelper.IsNumber(charNumber.ToString());
        }

        [DraberixTestMethod]
        public static bool IsPositiveNumber(char charNumber)
        {
            return StringHelper.IsPositiveNumber(charNumber.ToString());
        }

        [DraberixTestMethod]
        public static bool IsNaturalNumber(char charNumber)
        {
            return StringHelper.IsNaturalNumber(charNumber.ToString());
        }

        [DraberixTestMethod]
        public static bool IsWholeNumber(char charNumber)
        {
            return StringHelper.IsWholeNumber(charNumber.ToString());
        }

        [DraberixTestMethod]
        public static bool IsInteger(char charNumber)
        {
            return StringHelper.IsInteger(charNumber.ToString());
        }

        [DraberixTestMethod]
        public static bool IsAlpha(char charToCheck)
        {
            return StringHelper.IsAlpha(charToCheck.ToString());
        }

        [DraberixTestMethod]
        public static bool IsAlphanumeric(char charToCheck)
        {
            return StringHelper.IsAlphanumeric(charToCheck.ToString());
        }
    }
}
