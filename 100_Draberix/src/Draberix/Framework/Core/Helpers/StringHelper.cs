using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Draberix.Framework.Core.TestTools;
using Draberix.Framework.Core.Resources;
using System.Text.RegularExpressions;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Draberix.Framework.Core.Helpers
{
    /// <summary>
    /// static StringHelper Class
    /// </summary>
    [DraberixTestClass]
    public static class StringHelper
    {
        /// <summary>
        /// Determines whether [has multiple instances of] [the specified input].
        /// </summary>
        [DraberixTestMethod]
        public static bool HasMultipleInstancesOf(string input, char charToFind)
        {
            // Null and empty both return false.
            if (input != null)
            {
                if (String.IsNullOrEmpty(input) || input.Length == 0)
                {
                    return false;
                }
                else
                {
                    // First and last index differ only when the character occurs at least twice;
                    // when absent both are -1.
                    if (input.IndexOf(charToFind) != input.LastIndexOf(charToFind))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Determines whether [has all chars of first] [the specified value].
        /// </summary>
        [DraberixTestMethod]
        public static bool HasAllCharsOfFirst(string value)
        {
            if (!String.IsNullOrEmpty(value) && value.Length > 0)
            {
                // Compares the whole string against its first character, so "aaa" is true and a
                // single character is always true.
                char dummyChar = value[0];
                return StringHelper.HasAllCharsOf(value, dummyChar);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Determines whether [has all chars of] [the specified value].
        /// </summary>
        [DraberixTestMethod]
        public static bool HasAllCharsOf(string value, char charToFind)
        {
            if (!String.IsNullOrEmpty(value) && value.Length > 0)
            {
                // Builds a string of the same length made only of the character, e.g. 'x' and
                // length 3 give "xxx".
                string allCharsString = new string(charToFind, value.Length);
                return value.Equals(allCharsString);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Normalize the string to Accented chars
        /// </summary>
        [DraberixTestMethod]
        public static string NormalizeAccentedChars(string value)
        {
            string strTxt = value;
            if (strTxt != null)
            {
                // Each base letter maps to the accented forms folded onto it; only these Latin
                // vowels and c are covered, other characters pass through unchanged.
                Dictionary<char, char[]> accentedChars = new Dictionary<char, char[]>();
                accentedChars.Add('a', new char[] { '\x00E0', '\x00E1', '\x00E4', '\x00E2', '\x00e3' });
                accentedChars.Add('A', new char[] { '\x00C0', '\x00C1', '\x00C4', '\x00C2', '\x00C3' });
                accentedChars.Add('c', new char[] { '\x00E7' });
                accentedChars.Add('C', new char[] { '\x00C7' });
                accentedChars.Add('e', new char[] { '\x00E8', '\x00E9', '\x00EB', '\x00EA' });
                accentedChars.Add('E', new char[] { '\x00C8', '\x00C9', '\x00CB', '\x00CA' });
                accentedChars.Add('i', new char[] { '\x00EC', '\x00ED', '\x00EF', '\x00EE' });
                accentedChars.Add('I', new char[] { '\x00CC', '\x00CD', '\x00CF', '\x00CE' });
                accentedChars.Add('o', new char[] { '\x00F2', '\x00F3', '\x00F6', '\x00F4', '\x00F5' });
                accentedChars.Add('O', new char[] { '\x00D2', '\x00D3', '\x00D6', '\x00D4', '\x00D5' });
                accentedChars.Add('u', new char[] { '\x00F9', '\x00FA', '\x00FC', '\x00FB' });
                accentedChars.Add('U', new char[] { '\x00D9', '\x00DA', '\x00DC', '\x00DB' });

                foreach (char key in accentedChars.Keys)
                {
                    foreach (char accentedChar in accentedChars[key])
                    {
                        // Replace runs once per accented character over the whole string, so the
                        // cost grows with the table size times the length.
                        strTxt = strTxt.Replace(accentedChar, key);
                    }
                }
            }
            return strTxt;
        }
        /// <summary>
        /// Removes any characters
        /// </summary>
        [DraberixTestMethod]
        public static string RemoveAnyChars(string value, char[] characters)
        {
            if (value != null)
            {
                // Each character becomes a one-character string so the shared replace routine can
                // remove them all at once.
                string[] charactersArray = CharHelper.ToStringArray(characters);
                return StringFormatter.Replace(value, "", charactersArray);
            }
            return value;
        }
        /// <summary>
        /// Removes any commercial chars
        /// </summary>
        [DraberixTestMethod]
        public static string RemoveCommercialChars(string value)
        {
            return RemoveAnyChars(value, StringResource.COMMERCIAL_CHARACTERS);
        }
        /// <summary>
        /// Removes any greek chars
        /// </summary>
        [DraberixTestMethod]
        public static string RemoveGreekChars(string value)
        {
            return RemoveAnyChars(value, StringResource.GEEK_CHARACTERS);
        }
        /// <summary>
        /// Removes any mathematical chars
        /// </summary>
        [DraberixTestMethod]
        public static string RemoveMathematicalChars(string value)
        {
            return RemoveAnyChars(value, StringResource.MATHEMATICAL_CHARACTERS);
        }
        /// <summary>
        /// Removes any special chars
        /// </summary>
        [DraberixTestMethod]
        public static string RemoveSpecialChars(string value)
        {
            return RemoveAnyChars(value, StringResource.SPECIAL_CHARACTERS);
        }
        /// <summary>
        /// Removes any others accented chars
        /// </summary>
        [DraberixTestMethod]
        public static string RemoveOtherAccentedAndSpecialChars(string value)
        {
            return RemoveAnyChars(value, StringResource.OTHER_ACCENTED_AND_SPECIAL_CHARACTERS);
        }
        /// <summary>
        /// Converts a string to a Color
        /// USAGE: Color c1 = StringHelper.ToColor("#FF1156BB");
        ///        Color c2 = StringHelper.ToColor("1156BB");
        /// </summary>
        [DraberixTestMethod]
        public static Color ToColor(string argb)
        {
            if(string.IsNullOrEmpty(argb))
               throw new ArgumentNullException("argb", "cannot be null or empty.");

            // Every '#' is removed, not only a leading one.
            argb = argb.Replace("#", "");

            // Opaque alpha is the default when only six hex digits (RRGGBB) are given.
            byte alpha = Convert.ToByte("ff", 16);
            byte index = 0;
            // Eight digits are read as AARRGGBB; any other length is read as RRGGBB from the
            // start, so fewer than six digits makes Substring throw and extra digits are ignored.
            if (argb.Length == 8)
            {
                alpha = Convert.ToByte(argb.Substring(index, 2), 16);
                index = 2;
            }
            // Example: "1156BB" gives red 0x11, green 0x56, blue 0xBB with alpha 255.
            byte red = Convert.ToByte(argb.Substring(index, 2), 16);
            index += 2;
            byte green = Convert.ToByte(argb.Substring(index, 2), 16);
            index += 2;
            byte blue = Convert.ToByte(argb.Substring(index, 2), 16);

            return Color.FromArgb(alpha, red, green, blue);
        }
        /// <summary>
        /// Converts a string to quoted
        /// </summary>
        [DraberixTestMethod]
        public static string ToQuoted(string value)
        {
            // Null is quoted as an empty string, so the result is two quote characters.
            if (value == null) value = string.Empty;

            return "\'" + value + "\'";
        }
        /// <summary>
        /// Converts a string to double-quoted
        /// </summary>
        [DraberixTestMethod]
        public static string ToDoubleQuoted(string value)
        {
            if (value == null) value = string.Empty;

            return "\"" + value + "\"";
        }
        /// <summary>
        /// Converts a string to TitleCase
        /// </summary>
        [DraberixTestMethod]
        public static string ToProperCase(string value)
        {
            if (value == null) value = string.Empty;

            string properValue = new string(CharsToTitleCase(value).ToArray());

            return properValue;
        }

        /// <summary>
        /// Uppercases the first character and each character after a space, and lowercases the
        /// rest; only the space char starts a new word, so tabs and hyphens do not.
        /// </summary>
        static IEnumerable<char> CharsToTitleCase(string s)
        {
            bool newWord = true;
            foreach (char c in s)
            {
                if (newWord) { yield return Char.ToUpper(c); newWord = false; }
                else yield return Char.ToLower(c);
                if (c == ' ') newWord = true;
            }
        }
        /// <summary>
        /// Converts a string to Stream
        /// </summary>
        [DraberixTestMethod]
        public static MemoryStream ToStream(string value)
        {
            if (value == null) value = string.Empty;

            // ASCII encoding turns every non-ASCII character into '?', so accented text does not
            // survive the round trip.
            byte[] byteValue = System.Text.Encoding.ASCII.GetBytes(value);

            MemoryStream stream = new MemoryStream(byteValue);

            return stream;
        }
        /// <summary>
        /// Determines whether the specified string is not null or empty.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the specified string is not null or empty; otherwise, <c>false</c>.
        /// </returns>
        [DraberixTestMethod]
        public static bool IsNotNullOrEmpty(string value)
        {
            return !string.IsNullOrEmpty(value);
        }
        /// <summary>
        /// ToBinary
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>string binary</returns>
        [DraberixTestMethod]
        public static string ToBinary(int value)
        {
            try 
            {
                string binaryValue = "";
                // Zero gives an empty string, not "0".
                while(value != 0)
                {
                    // For negative input the C# remainder is negative, so digits like "-1" are
                    // prepended; the catch never handles this since nothing here throws.
                    binaryValue = (value%2 ) +binaryValue;
                    value /=2;
                }
                return binaryValue;
            }
             catch 
            {
                return "";
            }
        }

        /// <summary>
        /// Converts the value to alfhanumeric value.
        /// If it finds characters that aren't alphanumeric will replace it to empty.
        /// </summary>
        [DraberixTestMethod]
        public static string ToAlphaNumericString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < value.Length; i++)
            {
                if (value[i].IsAlphanumeric())
                    sb.Append(value[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts the value to alfa value.
        /// If it finds characters that aren't alpha will replace it to empty.
        /// </summary>
        [DraberixTestMethod]
        public static string ToAlphaString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < value.Length; i++)
            {
                if (value[i].IsAlpha())
                    sb.Append(value[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts the value to numeric value.
        /// If it finds characters that aren't number will replace it to empty.
        /// </summary>
        [DraberixTestMethod]
        public static string ToNumericString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < value.Length; i++)
            {
                if (value[i].IsInteger())
                {
                    sb.Append(value[i]);
                }

            }

            return sb.ToString();
        }

        /// <summary>
        /// Sets the mask to value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="maskFormat">The mask format - A = Letter, N = Number and X = Letter or number</param>
        [DraberixTestMethod]
        public static string ToMasked(string value, string maskFormat)
        {
            string result = "";

            // Null or empty value or mask yields an empty string.
            if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(maskFormat))
            {

                maskFormat = maskFormat.ToUpper();

                // i walks the mask and k walks the value; the loop stops when either runs out, so
                // trailing literals after the last consumed value char are dropped.
                for (int i = 0, k = 0; i < maskFormat.Length && k < value.Length; )
                {

                    // Any mask character other than N, X or A is copied as a literal and consumes
                    // no input.
                    if (maskFormat[i] != 'N' && maskFormat[i] != 'X' && maskFormat[i] != 'A')
                    {

                        result += maskFormat[i];

                    }
                    else
                    {
                        // A value character that does not fit the slot is skipped, and the same
                        // mask slot is tried against the next one. Example: "12a3" with "NN-N"
                        // gives "12-3".
                        if (maskFormat[i] == 'N' && !char.IsNumber(value[k]))
                        {
                            k++;
                            continue;
                        }

                        if (maskFormat[i] == 'A' && !char.IsLetter(value[k]))
                        {
                            k++;
                            continue;
                        }

                        if (maskFormat[i] == 'X' && !char.IsLetterOrDigit(value[k]))
                        {
                            k++;
                            continue;
                        }

                        result += value[k];
                        k++;
                    }

                    i++;

                }
            }
            return result;
        }

        /// <summary>
        /// IsGuid
        /// </summary>
        [DraberixTestMethod]
        public static bool IsGuid(string value)
        {
            if (string.IsNullOrEmpty(value)) return false;

            // Accepts 32 bare hex digits, the dashed 8-4-4-4-12 form with optional braces or
            // parentheses, or the hex-list form with nested braces.
            Regex rx = new Regex(@"^[A-Fa-f0-9]{32}$|^({|\()?[A-Fa-f0-9]{8}-([A-Fa-f0-9]{4}-){3}[A-Fa-f0-9]{12}(}|\))?$|^({)?[0xA-Fa-f0-9]{3,10}(, {0,1}[0xA-Fa-f0-9]{3,6}){2}, {0,1}({)([0xA-Fa-f0-9]{3,4}, {0,1}){7}[0xA-Fa-f0-9]{3,4}(}})$");

            Match reRult = rx.Match(value);

            return reRult.Success;
        }

        /// <summary>
        /// IsDate
        /// </summary>
        /// <param name="input"> New string to add.</param>
        [DraberixTestMethod]
        public static bool IsDate(string input)
        {
            // Trims before checking, so whitespace-only input returns false; parsing uses the
            // current culture.
            if (!string.IsNullOrEmpty(input?.Trim()))
            {
                DateTime vDate;

                return DateTime.TryParse(input.Trim(), out vDate);
            }
            return false;
        }

        /// <summary>
        /// IsTime
        /// </summary>
        /// <param name="input"> New string to add.</param>
        [DraberixTestMethod]
        public static bool IsTime(string input)
        {
            if (!string.IsNullOrEmpty(input?.Trim()))
            {
                bool timeOk1 = false;
                bool timeOk2 = false;

                Regex rx1 = new Regex(@"^([0-1][0-9]|[2][0-3]):[0-5][0-9]:[0-5][0-9]$");

                // This check runs on the untrimmed input, so only the HH:mm form tolerates
                // surrounding spaces.
                timeOk1 = rx1.IsMatch(input);

                Regex rx2 = new Regex(@"^([0-1][0-9]|[2][0-3]):[0-5][0-9]$");

                input = input.Trim();

                timeOk2 = rx2.IsMatch(input);

                return timeOk1 || timeOk2;

            }
            return false;
        }

        /// <summary>
        /// IsNumber - Integer or quebrado
        /// Min size - 1
        /// Max size - Not limited
        /// </summary>
        /// <param name="strNumber"> New string to add.</param>
        [DraberixTestMethod]
        public static bool IsNumber(string strNumber)
        {
            if (string.IsNullOrEmpty(strNumber?.Trim()))
                return false;

            // Comma is the decimal separator here; only digits, comma and minus are allowed.
            Regex myRegexOut1 = new Regex(@"[^0-9,-]");
            // Rejects more than one comma, and the next pattern rejects more than one minus.
            Regex myRegexOut2 = new Regex(@"[0-9]*[,][0-9]*[,][0-9]*");
            Regex myRegexOut3 = new Regex(@"[0-9]*[-][0-9]*[-][0-9]*");
            string integerValidRule = "^([-]|[,]|[-,]|[0-9])[0-9]*[,]*[0-9]+$";
            string integerValidRule1 = "^([-]|[0-9])[0-9]*$";
            Regex myRegexIn = new Regex("(" + integerValidRule + ")" + "|" + "(" + integerValidRule1 + ")");
            strNumber = strNumber.Trim();
            return (!myRegexOut1.IsMatch(strNumber) && !myRegexOut2.IsMatch(strNumber) && !myRegexOut3.IsMatch(strNumber) && myRegexIn.IsMatch(strNumber));
        }

        /// <summary>
        /// Determines whether the specified string is positive Number.
        /// </summary>
        [DraberixTestMethod]
        public static bool IsPositiveNumber(string strNumber)
        {
            if (string.IsNullOrEmpty(strNumber?.Trim()))
                return false;

            Regex myRegexOut1 = new Regex(@"[^0-9,]");
            // The second alternative is not anchored at the start, so any string ending in a digit
            // passes this part; the character filter and the two-comma check do the rejecting.
            Regex myRegexIn = new Regex("^[,][0-9]+$|[0-9]*[,]*[0-9]+$");
            Regex myRegexOut2 = new Regex(@"[0-9]*[,][0-9]*[,][0-9]*");
            strNumber = strNumber.Trim();
            return (!myRegexOut1.IsMatch(strNumber) && myRegexIn.IsMatch(strNumber) && !myRegexOut2.IsMatch(strNumber));

        }
        /// <summary>
        /// Determines whether the specified string is a natural Number .
        /// eg. 0000223, 1212, 0212880 = True
        /// 0 = False
        /// </summary>
        /// <param name="strNumber"> New string to add.</param>
        [DraberixTestMethod]
        public static bool IsNaturalNumber(string strNumber)
        {
            if (string.IsNullOrEmpty(strNumber?.Trim()))
                return false;

            Regex myRegexOut1 = new Regex(@"[^0-9]");
            // Requires at least one non-zero digit, so "0" and "000" are false.
            Regex myRegexIn = new Regex("0*[1-9][0-9]*");
            strNumber = strNumber.Trim();
            return (!myRegexOut1.IsMatch(strNumber) && myRegexIn.IsMatch(strNumber));

        }

        /// <summary>
        /// IsWholeNumber
        /// eg. 0000223, 1212, 0212880 = True
        /// </summary>
        /// <param name="strNumber"> New string to add.</param>
        [DraberixTestMethod]
        public static bool IsWholeNumber(string strNumber)
        {
            if (string.IsNullOrEmpty(strNumber?.Trim()))
                return false;

            Regex myRegex = new Regex(@"[^0-9]");
            // Digits only after trimming; unlike the natural-number check, "0" is true.
            return (!myRegex.IsMatch(strNumber.Trim()));
        }

        /// <summary>
        /// IsInteger
        /// eg. -00002234, 12123, 23 = True
        /// </summary>
        /// <param name="strNumber"> New string to add.</param>
        [DraberixTestMethod]
        public static bool IsInteger(string strNumber)
        {
            if (string.IsNullOrEmpty(strNumber?.Trim()))
                return false;

            Regex myRegexOut1 = new Regex(@"[^0-9-]");
            Regex myRegexIn = new Regex(@"^-[0-9]+$|^[0-9]+$");
            strNumber = strNumber.Trim();
            return (!myRegexOut1.IsMatch(strNumber) && myRegexIn.IsMatch(strNumber));
        }

        /// <summary>
        /// IsAlpha
        /// eg. Abc = True
        /// </summary>
        /// <param name="strToCheck">Word</param>
        [DraberixTestMethod]
        public static bool IsAlpha(string strToCheck)
        {
            if (string.IsNullOrEmpty(strToCheck?.Trim()))
                return false;

            // ASCII letters only; accented letters make it false.
            Regex myRegex = new Regex(@"[^a-zA-Z]");
            return !myRegex.IsMatch(strToCheck.Trim());
        }

        /// <summary>
        /// IsAlpha
        /// eg. Abc123123 = True
        ///     @#!Okay = False
        /// </summary>
        [DraberixTestMethod]
        public static bool IsAlphanumeric(string strToCheck)
        {
            if (string.IsNullOrEmpty(strToCheck?.Trim()))
                return false;

            Regex myRegex = new Regex(@"[^a-zA-Z0-9]");
            return !myRegex.IsMatch(strToCheck.Trim());
        }
        /// <summary>
        /// Determines whether [is strong password] [the specified value].
        /// </summary>
        [DraberixTestMethod]
        public static bool IsStrongPassword(string value)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(value))
            {
                // Needs a digit, a lowercase letter, an uppercase letter, a symbol or whitespace,
                // and at least 8 characters; the checks stop at the first failure.
                result = Regex.IsMatch(value, @"[\d]");
                if (result) result = Regex.IsMatch(value, @"[a-z]");
                if (result) result = Regex.IsMatch(value, @"[A-Z]");
                if (result) result = Regex.IsMatch(value, @"[\s~!@#\$%\^&\*\(\)\{\}\|\[\]\\:;'?,.`+=<>\/]");
                if (result) result = (value.Length > 7);
            }

            return result;
        }

        /// <summary>
        /// Determines whether [is upper] [the specified value].
        /// </summary>
        [DraberixTestMethod]
        public static bool IsUpper(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                bool result = true;
                // Any character without case, such as a digit or space, makes the result false.
                for (int i = 0; i < value.Length; i++)
                {
                    result &= Char.IsUpper(value[i]);
                }

                return result;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is lower] [the specified value].
        /// </summary>
        [DraberixTestMethod]
        public static bool IsLower(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                bool result = true;
                for (int i = 0; i < value.Length; i++)
                {
                    result &= Char.IsLower(value[i]);
                }

                return result;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Determines whether [the specified string to eval] starts with something of [values].
        /// </summary>
        [DraberixTestMethod]
        public static bool StartsWith(string value, string[] values)
        {
            // A null culture makes the overload below use the culture-sensitive default
            // comparison.
            CultureInfo culture = null;

            return StringHelper.StartsWith(value, values, culture);
        }
        /// <summary>
        /// Determines whether [is start with] [the specified value].
        /// </summary>
        [DraberixTestMethod]
        public static bool StartsWith(string value, string[] values, CultureInfo culture)
        {
            return StringHelper.StartsWith(value, values, false, culture);
        }

        /// <summary>
        /// Determines whether [is start with] [the specified value].
        /// </summary>
        [DraberixTestMethod]
        public static bool StartsWith(string value, string[] values, bool ignoreCase, CultureInfo culture)
        {
            bool result = false;
            // Null value or values throws; an empty array returns false.
            for (int i = 0; i < values.Length; i++)
            {
                if (culture == null)
                    result = value.StartsWith(values[i]);
                else
                    result = value.StartsWith(values[i], ignoreCase, culture);

                if (result)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Bubble Sort
        /// </summary>
        public static string[] BubbleSort(string[] source)
        {
            return GenericHelper.BubbleSort<string>(source);
        }
        /// <summary>
        /// Truncate eg. truncate(2.20562, 2) ==> 2.20
        /// </summary>
        [DraberixTestMethod]
        public static string Truncate(object value, int decimals)
        {
            // Only a comma is treated as the decimal separator, so a value formatted with a dot is
            // returned untruncated.
            string dummyString = ConvertType.ToString(value);
            string[] dummyDecimals = dummyString.Split(',');
            if (dummyDecimals.Length > 1)
            {
                // Cuts digits without rounding; with decimals 0 the result still ends in a comma,
                // e.g. "2,7" gives "2,".
                dummyDecimals[1] = (dummyDecimals[1].Length < decimals) ? dummyDecimals[1] : dummyDecimals[1].Substring(0, decimals);
                return dummyDecimals[0] + "," + dummyDecimals[1];
            }
            return dummyDecimals[0];
        }

        /// <summary>
        /// Returns all words and their number of ocurrences into a string
        /// </summary>
        public static object GetAllWords(string text)
        {
            // Get words 
            Regex objWordPattern = new Regex(@"\b\w+\b", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace);
            // Grouping is by exact value, so words differing only in case are counted separately
            // despite IgnoreCase.
            MatchCollection objWordMatches = objWordPattern.Matches(text);

            // Count appearance 
            var objWordGroups = from Match m in objWordMatches
                                group m.Value by m.Value into wordgroup
                                select new
                                {
                                    Word = wordgroup.Key,
                                    WordCount = wordgroup.Count()
                                };
            // Returned as object holding a list of anonymous items with Word and WordCount, most
            // frequent first.
            var words = from wc in objWordGroups orderby wc.WordCount descending select wc;
            return words.ToList(); //Format for result  
        }

        /// <summary>
        /// ZipString
        /// </summary>
        public static string ZipString(string text)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(text);
            MemoryStream ms = new MemoryStream();

            // leaveOpen is true so the stream can still be read after the gzip footer is flushed
            // on dispose.
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
            {
                zip.Write(buffer, 0, buffer.Length);
            }

            ms.Position = 0;
            byte[] compressed = new byte[ms.Length];

            ms.Read(compressed, 0, compressed.Length);

            // Layout is a 4-byte uncompressed length followed by the gzip data, then Base64.
            // Example: a 10-byte UTF-8 text gives a prefix holding 10.
            byte[] gzBuffer = new byte[compressed.Length + 4];

            Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
            // BitConverter uses machine byte order, so the unzip side must run with the same
            // order.
            Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);

            return Convert.ToBase64String(gzBuffer);
        }

        /// <summary>
        /// UnzipString
        /// </summary>
        public static string UnzipString(string compressedText)
        {
            byte[] gzBuffer = Convert.FromBase64String(compressedText);
            using (MemoryStream ms = new MemoryStream())
            {
                // The prefix sizes the output buffer; it must match what ZipString wrote.
                int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                byte[] buffer = new byte[msgLength];

                ms.Position = 0;
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    // Reads repeatedly until the whole buffer is filled or the stream ends.
                    int offset = 0, read;
                    while (offset < buffer.Length && (read = zip.Read(buffer, offset, buffer.Length - offset)) > 0)
                        offset += read;
                }

                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Replace a word occurrence in a string.
        /// </summary>
        /// <param name="s">String text to find replace whole word world.</param>
        /// <param name="oldValue">Old value to find.</param>
        /// <param name="newValue">New value to add.</param>
        /// <returns>result string.</returns>
        public static string ReplaceWordRegex(string s, string oldValue, string newValue)
        {
            //Verifying whether the word to be replaced exists in the string or not and just retruns the passed string object if it does not contain it. 
            if (s.Contains(oldValue))
            {
                // The old value is inserted into the pattern unescaped, so regex metacharacters in
                // it change the match; a leading '@' is kept outside the word boundary since '@'
                // is not a word character.
                string searchVal = oldValue.StartsWith("@") ? string.Format(@"@\b{0}\b", oldValue.Remove(0, 1)) : string.Format(@"\b{0}\b", oldValue);
                return Regex.Replace(s, searchVal, newValue); //Replacing the Word with the new word.
            }
            else
            {
                return s; //Leaving the functions...and returning the String as is
            }
        }

        /// <summary>
        /// Replace a word occurrence in a string.
        /// </summary>
        /// <param name="s">String text to find replace whole word world.</param>
        /// <param name="oldValue">Old value to find.</param>
        /// <param name="newValue">New value to add.</param>
        /// <returns>result string.</returns>
        public static string ReplaceWord(string s, string oldValue, string newValue)
        {
            //Verifying whether the word to be replaced exists in the string or not and just retruns the passed string object if it does not contain it. 
            if (s.Contains(oldValue))
            {
                StringBuilder result = new StringBuilder();

                int position = 0;
                while (position < s.Length)
                {
                    // Searches the remainder after the current position so earlier text is not
                    // matched again.
                    string str = s.Substring(position);

                    //Retrieving the position.
                    if (str.Contains(oldValue))
                    {
                        int foundAt = str.IndexOf(oldValue);
                        result.Append(str.Substring(0, foundAt));
                        position += foundAt;

                        //Verifying whether it is the word to be searched for or not. 
                        if (s.Substring(position, oldValue.Length).Equals(oldValue))
                        {
                            //Verifying whether it is the end of the string or not. 
                            bool isValid = true;
                            char nextChar = '0';
                            // Only the character after the match is checked, so a match inside a
                            // longer word such as "xcat" is still replaced.
                            if (position + oldValue.Length < s.Length)
                            {
                                nextChar = s[position + oldValue.Length];
                                //Checking whether the next character immediately after the word continues with a character and not something like a 'spaces or comma...' 
                                if (Char.IsLetterOrDigit(nextChar) || nextChar == '_')
                                {
                                    isValid = false;
                                }
                            }
                            //Definitions for the validity of the word 
                            if (isValid)
                            {
                                result.Append(newValue); //Replacing the word 
                            }
                            else
                            {
                                result.Append(oldValue);
                            }
                            position += oldValue.Length;
                        }
                    }
                    else
                    {
                        result.Append(str);
                        break;
                    }
                }

                return result.ToString();
            }
            else
            {
                return s; //Leaving the functions...and returning the String as is 
            }
        }

        /// <summary>
        /// Find and replace whole words in a string
        /// </summary>
        /// <param name="s">Text to find replace whole word world.</param>
        /// <param name="word">Word to find.</param>
        /// <param name="bywhat">Word to replace.</param>
        /// <returns>string.</returns>
        public static string ReplaceWholeWord(string s, string word, string bywhat)
        {
            // Throws for an empty word; a null text or word throws too.
            char firstLetter = word[0];
            StringBuilder result = new StringBuilder();
            // True only after a non-alphanumeric character, so matches that start mid-word are
            // skipped.
            bool canBeFirst = true;
            int i = 0;
            while (i <= s.Length - word.Length)
            {
                bool insertReplacement = false;
                char currentChar = s[i];
                if (currentChar == firstLetter && canBeFirst && s.Substring(i, word.Length).Equals(word))
                {
                    // have first letter AND wordboundary AND word
                    insertReplacement = true;
                    // word ends at a boundary? if not, don't replace!
                    bool endOfWord = true;
                    if (s.Length > i + word.Length)
                    {
                        char possibleEndOfWord = s[i + word.Length];
                        if (Char.IsLetterOrDigit(possibleEndOfWord) || possibleEndOfWord == '_')
                        {
                            endOfWord = false;
                        }
                    }

                    if (endOfWord)
                        result.Append(bywhat);
                    else
                        result.Append(word);

                    // Skips past the match whether or not it was replaced, so overlapping
                    // occurrences are not rescanned.
                    i += word.Length;
                }
                if (!insertReplacement)
                {
                    // The boundary flag is updated only on characters appended singly; after a
                    // replaced word it keeps its previous value.
                    canBeFirst = !Char.IsLetterOrDigit(currentChar);
                    result.Append(currentChar);
                    i++;
                }
            }

            // Appends the tail shorter than the word that the loop could not test.
            if (s.Length - i > 0)
                result.Append(s.Substring(i));

            return result.ToString();
        }
    }
}
