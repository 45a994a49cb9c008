namespace System
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using Draberix.Framework.Core;
    using Draberix.Framework.Core.Helpers;

    /// <summary>
    /// System.String extensions.
    /// </summary>
    public static class SystemStringExtensions
    {
        #region Convert extensions
        /// <summary>
        /// Converts the value into a <see cref="DateTime"/>.
        /// </summary>
        public static DateTime ToDateTime(this string value)
        {
            // There is no cast here, so the overload best matching a string argument is chosen.
            return ConvertType.ToDateTime(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="DateTime"/> with a default value.
        /// </summary>
        public static DateTime ToDateTimeOrDefault(this string value, DateTime defaultValue)
        {
            // The cast to object makes overload resolution pick the object-typed overload of
            // ConvertType instead of any string-typed one.
            return ConvertType.ToDateTimeOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Char"/>.
        /// </summary>
        public static char ToChar(this string value)
        {
            // There is no cast here, so the overload best matching a string argument is chosen.
            return ConvertType.ToChar(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="Char"/> with a default value.
        /// </summary>
        public static char ToCharOrDefault(this string value, char defaultValue)
        {
            // The cast to object selects the object overload of ConvertType.
            return ConvertType.ToCharOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Boolean"/>.
        /// </summary>
        public static bool ToBool(this string value)
        {
            // The cast to object selects the object overload of ConvertType.
            return ConvertType.ToBool(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="Boolean"/> with a default value.
        /// </summary>
        public static bool ToBooleanOrDefault(this string value, bool defaultValue)
        {
            return ConvertType.ToBoolOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Decimal"/>.
        /// </summary>
        public static decimal ToDecimal(this string value)
        {
            return ConvertType.ToDecimal(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="Decimal"/> with the specified decimals.
        /// </summary>
        public static decimal ToDecimal(this string value, int decimals)
        {
            return ConvertType.ToDecimal(value, decimals);
        }

        /// <summary>
        /// Converts the value into a <see cref="Decimal"/> with the specified decimals and mode.
        /// </summary>
        public static decimal ToDecimal(this string value, int decimals, RoundingRule mode)
        {
            return ConvertType.ToDecimal(value, decimals, mode);
        }

        /// <summary>
        /// Converts the value into a <see cref="Decimal"/> with a default value.
        /// </summary>
        public static decimal ToDecimalOrDefault(this string value, decimal defaultValue)
        {
            return ConvertType.ToDecimalOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Decimal"/> with the specified decimals and a default value.
        /// </summary>
        public static decimal ToDecimalOrDefault(this string value, int decimals, decimal defaultValue)
        {
            return ConvertType.ToDecimalOrDefault(value, decimals, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Decimal"/> with the specified decimals, mode and a default value.
        /// </summary>
        public static decimal ToDecimalOrDefault(this string value, int decimals, RoundingRule mode, decimal defaultValue)
        {
            return ConvertType.ToDecimalOrDefault(value, decimals, mode, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Double"/>.
        /// </summary>
        public static double ToDouble(this string value)
        {
            return ConvertType.ToDouble(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="Double"/> with the specified decimals.
        /// </summary>
        public static double ToDouble(this string value, int decimals)
        {
            return ConvertType.ToDouble(value, decimals);
        }

        /// <summary>
        /// Converts the value into a <see cref="Double"/> with the specified decimals and mode.
        /// </summary>
        public static double ToDouble(this string value, int decimals, RoundingRule mode)
        {
            return ConvertType.ToDouble(value, decimals, mode);
        }

        /// <summary>
        /// Converts the value into a <see cref="Double"/> with a default value.
        /// </summary>
        public static double ToDoubleOrDefault(this string value, double defaultValue)
        {
            return ConvertType.ToDoubleOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Double"/> with the specified decimals and a default value.
        /// </summary>
        public static double ToDoubleOrDefault(this string value, int decimals, double defaultValue)
        {
            return ConvertType.ToDoubleOrDefault(value, decimals, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Double"/> with the specified decimals, mode and a default value.
        /// </summary>
        public static double ToDoubleOrDefault(this string value, int decimals, RoundingRule mode, double defaultValue)
        {
            return ConvertType.ToDoubleOrDefault(value, decimals, mode, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int16"/>.
        /// </summary>
        public static short ToInt16(this string value)
        {
            return ConvertType.ToInt16(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int16"/> with the specified mode.
        /// </summary>
        public static short ToInt16(this string value, RoundingRule mode)
        {
            return ConvertType.ToInt16(value, mode);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int16"/> with a default value.
        /// </summary>
        public static short ToInt16OrDefault(this string value, short defaultValue)
        {
            return ConvertType.ToInt16OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int16"/> with the specified mode and a default value.
        /// </summary>
        public static short ToInt16OrDefault(this string value, RoundingRule mode, short defaultValue)
        {
            return ConvertType.ToInt16OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int32"/>.
        /// </summary>
        public static int ToInt32(this string value)
        {
            return ConvertType.ToInt32(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int32"/> with the specified mode.
        /// </summary>
        public static int ToInt32(this string value, RoundingRule mode)
        {
            return ConvertType.ToInt32(value, mode);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int32"/> with a default value.
        /// </summary>
        public static int ToInt32OrDefault(this string value, int defaultValue)
        {
            return ConvertType.ToInt32OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int32"/> with the specified mode and a default value.
        /// </summary>
        public static int ToInt32OrDefault(this string value, RoundingRule mode, int defaultValue)
        {
            return ConvertType.ToInt32OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int64"/>.
        /// </summary>
        public static long ToInt64(this string value)
        {
            return ConvertType.ToInt64(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int64"/> with the specified mode.
        /// </summary>
        public static long ToInt64(this string value, RoundingRule mode)
        {
            return ConvertType.ToInt64(value, mode);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int64"/> with a default value.
        /// </summary>
        public static long ToInt64OrDefault(this string value, long defaultValue)
        {
            return ConvertType.ToInt64OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Int64"/> with the specified mode and a default value.
        /// </summary>
        public static long ToInt64OrDefault(this string value, RoundingRule mode, long defaultValue)
        {
            return ConvertType.ToInt64OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Converts the value into a <see cref="Single"/>.
        /// </summary>
        public static float ToSingle(this string value)
        {
            return ConvertType.ToSingle(value);
        }

        /// <summary>
        /// Converts the value into a <see cref="Single"/> with a default value.
        /// </summary>
        public static float ToSingleOrDefault(this string value, float defaultValue)
        {
            // There is no cast here, so the overload best matching a string argument is chosen.
            return ConvertType.ToSingleOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Converts the value into its string representation.
        /// </summary>
        public static string AsString(this string value)
        {
            return ConvertType.ToString(value);
        }
        #endregion

        #region "Common Extensions"
        /// <summary>
        /// Indicates if the string contains multiple instances of a char
        /// </summary>
        /// <param name="input">Input string</param>
        /// <param name="charToFind">Char to seek</param>
        public static bool HasMultipleInstancesOf(this string input, char charToFind)
        {
            return StringHelper.HasMultipleInstancesOf(input, charToFind);
        }

        /// <summary>
        /// Indicates if the string has all chars of the first char.
        /// </summary>
        public static bool HasAllCharsOfFirst(this string value)
        {
            return StringHelper.HasAllCharsOfFirst(value);
        }

        /// <summary>
        /// Indicates if the string has all chars of another given char.
        /// </summary>
        /// <param name="value">Input string.</param>
        /// <param name="charToFind">Character to seek.</param>
        /// <returns>True if the string has only chars of the character to find.</returns>
        public static bool HasAllCharsOf(this string value, char charToFind)
        {
            return StringHelper.HasAllCharsOf(value, charToFind);
        }
        #endregion

        #region "String Input Modification Extensions"

        #region "Remove Extensions"
        /// <summary>
        /// Removes the accented characters of a string.
        /// </summary>
        public static string NormalizeAccentedCharacters(this string value)
        {
            return StringHelper.NormalizeAccentedChars(value);
        }

        /// <summary>
        /// Removes any characters from the specified string.
        /// </summary>
        public static string RemoveAnyChars(this string value, char[] characters)
        {
            return StringHelper.RemoveAnyChars(value, characters);
        }

        /// <summary>
        /// Removes all of the commercial characters from the specified string.
        /// </summary>
        public static string RemoveCommercialCharacters(this string value)
        {
            return StringHelper.RemoveCommercialChars(value);
        }

        /// <summary>
        /// Removes all of the greek characters from the specified string.
        /// </summary>
        public static string RemoveGreekCharacters(this string value)
        {
            return StringHelper.RemoveGreekChars(value);
        }

        /// <summary>
        /// Removes all of the mathematical characters from the specified string.
        /// </summary>
        public static string RemoveMathematicalCharacters(this string value)
        {
            return StringHelper.RemoveMathematicalChars(value);
        }

        /// <summary>
        /// Removes all of the special characters from the specified string.
        /// </summary>
        public static string RemoveSpecialCharacters(this string value)
        {
            return StringHelper.RemoveSpecialChars(value);
        }

        /// <summary>
        /// Removes all of the other accented and in-accented characters from the specified string.
        /// </summary>
        public static string RemoveOtherAccentedAndSpecialCharacters(this string value)
        {
            return StringHelper.RemoveOtherAccentedAndSpecialChars(value);
        }
        
        
        #endregion

        #region Convertion Extensions
        /// <summary>
        /// Converts the value of the current string to a Color struct.
        /// </summary>
        public static Color ToColor(this string argb)
        {
            // The parameter name marks the expected text as an ARGB colour description, which the
            // helper parses into a Color.
            return StringHelper.ToColor(argb);
        }

        /// <summary>
        /// Adds a quote at the start and at the end of the current string.
        /// </summary>
        public static string ToQuoted(this string value)
        {
            return StringHelper.ToQuoted(value);
        }

        /// <summary>
        /// Adds a double quote at the start and at the end of the current string.
        /// </summary>
        public static string ToDoubleQuoted(this string value)
        {
            return StringHelper.ToDoubleQuoted(value);
        }

        /// <summary>
        /// Converts the current string to a proper noun.
        /// </summary>
        public static string ToProperCase(this string value)
        {
            return StringHelper.ToProperCase(value);
        }

        /// <summary>
        /// Converts the current string to a memory stream.
        /// </summary>
        public static MemoryStream ToStream(this string value)
        {
            // The caller owns the returned MemoryStream and disposes it.
            return StringHelper.ToStream(value);
        }

        #endregion

        #region Others
        /// <summary>
        /// Gets a value indicating if the string is not null or empty.
        /// </summary>
        public static bool IsNotNullOrEmpty(this string value)
        {
            return StringHelper.IsNotNullOrEmpty(value);
        }

        /// <summary>
        /// Keeps alphanumeric values of current string.
        /// </summary>
        public static string ToAlphaNumericString(this string value)
        {
            return StringHelper.ToAlphaNumericString(value);
        }

        /// <summary>
        /// Keeps only alpha chars of current string.
        /// </summary>
        public static string ToAlphaString(this string value)
        {
            return StringHelper.ToAlphaString(value);
        }

        /// <summary>
        /// Keeps only numeric values of current string.
        /// </summary>
        public static string ToNumericString(this string value)
        {
            return StringHelper.ToNumericString(value);
        }

        /// <summary>
        /// Gets the masked string of the value.
        /// </summary>
        public static string ToMasked(this string value, string maskFormat)
        {
            return StringHelper.ToMasked(value, maskFormat);
        }
        #endregion
        #endregion

        #region "String Validation Extensions"
        /// <summary>
        /// Gets if the string is a valid GUID.
        /// </summary>
        public static bool IsGuid(this string value)
        {
            return StringHelper.IsGuid(value);
        }

        /// <summary>
        /// Indicates if the string is date.
        /// </summary>
        public static bool IsDate(this string input)
        {
            return StringHelper.IsDate(input);
        }

        /// <summary>
        /// Indicates if the string is time.
        /// </summary>
        public static bool IsTime(this string input)
        {
            return StringHelper.IsTime(input);
        }

        /// <summary>
        /// Indicates if the string is a number.
        /// </summary>
        public static bool IsNumber(this string strNumber)
        {
            return StringHelper.IsNumber(strNumber);
        }

        /// <summary>
        /// Indicates if the string is a positive number.
        /// </summary>
        public static bool IsPositiveNumber(this string strNumber)
        {
            return StringHelper.IsPositiveNumber(strNumber);
        }

        /// <summary>
        /// Indicates if the string is a natural number.
        /// </summary>
        public static bool IsNaturalNumber(this string strNumber)
        {
            return StringHelper.IsNaturalNumber(strNumber);
        }

        /// <summary>
        /// Indicates if the string is a whole number.
        /// </summary>
        public static bool IsWholeNumber(this string strNumber)
        {
            return StringHelper.IsWholeNumber(strNumber);
        }

        /// <summary>
        /// Indicates if the string is an integer.
        /// </summary>
        public static bool IsInteger(this string strNumber)
        {
            return StringHelper.IsInteger(strNumber);
        }

        /// <summary>
        /// Indicate if current string is only alpha value.
        /// </summary>
        public static bool IsAlpha(this string strToCheck)
        {
            return StringHelper.IsAlpha(strToCheck);
        }

        /// <summary>
        /// Indicate if the current string is alphanumeric.
        /// </summary>
        public static bool IsAlphaNumeric(this string strToCheck)
        {
            return StringHelper.IsAlphanumeric(strToCheck);
        }

        /// <summary>
        /// Indicates if the current string is a strong password based on characters, digits and punctuation marks.
        /// </summary>
        public static bool IsStrongPassword(this string value)
        {
            return StringHelper.IsStrongPassword(value);
        }

        /// <summary>
        /// Indicates if the string is all in upper case.
        /// </summary>
        public static bool IsUpper(this string value)
        {
            return StringHelper.IsUpper(value);
        }

        /// <summary>
        /// Indicates if the string is all in lower case.
        /// </summary>
        public static bool IsLower(this string value)
        {
            return StringHelper.IsLower(value);
        }

        /// <summary>
        /// Indicates if the specified string starts with any of the Values in the string array.
        /// </summary>
        public static bool StartsWith(this string value, string[] values)
        {
            // An instance method on string with a matching signature always wins over an
            // extension. These overloads are reached only because string has no StartsWith taking
            // a string array.
            return StringHelper.StartsWith(value, values);
        }

        /// <summary>
        /// Indicates if the specified string starts with any of the Values in the string array.
        /// </summary>
        public static bool StartsWith(this string value, string[] values, CultureInfo culture)
        {
            return StringHelper.StartsWith(value, values, culture);
        }

        /// <summary>
        /// Indicates if the specified string starts with any of the Values in the string array.
        /// </summary>
        public static bool StartsWith(this string value, string[] values, bool ignoreCase, CultureInfo culture)
        {
            return StringHelper.StartsWith(value, values, ignoreCase, culture);
        }
        #endregion "String Validation Extensions"

        #region "String Encriptation Extensions"
        /// <summary>
        /// Zips a string.
        /// </summary>
        public static string ZipString(this string text)
        {
            // ZipString and UnzipString are meant as a pair: text produced by one is the input the
            // other expects.
            return StringHelper.ZipString(text);
        }

        /// <summary>
        /// Unzips a string.
        /// </summary>
        public static string UnzipString(this string compressedText)
        {
            return StringHelper.UnzipString(compressedText);
        }
        #endregion

        #region "String Formatter Extensions"
        /// <summary>
        /// Indicate if the string contains any of the characters of the specified array.
        /// </summary>
        public static bool ContainsAny(this string value, char[] characters)
        {
            return StringFormatter.ContainsAny(value, characters);
        }

        /// <summary>
        /// Indicate if the string contains any of the characters of the specified array.
        /// </summary>
        public static bool ContainsAny(string value, char[] characters, bool ignoreCase)
        {
            // This overload has no this modifier, so it must be called as
            // SystemStringExtensions.ContainsAny(...) and not on a string instance.
            return StringFormatter.ContainsAny(value, characters, ignoreCase);
        }

        /// <summary>
        /// Indicate if the string contains any of the specified literals.
        /// </summary>
        public static bool ContainsAny(this string value, string[] literals)
        {
            return StringFormatter.ContainsAny(value, literals);
        }

        /// <summary>
        /// Indicate if the string contains any of the specified literals.
        /// </summary>
        public static bool ContainsAny(string value, string[] literals, bool ignoreCase)
        {
            // This overload has no this modifier, so it must be called statically and not on a
            // string instance.
            return StringFormatter.ContainsAny(value, literals, ignoreCase);
        }

        /// <summary>
        /// Fills a string with the specified characters starting from the right by the total length.
        /// </summary>
        public static string FillRL(this string value, char padding, int totalWidth)
        {
            return StringFormatter.FillRL(value, padding, totalWidth);
        }

        /// <summary>
        /// Fills a string with the specified characters.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Char to fill with</param>
        /// <returns>Filled string.</returns>
        public static string Fill(this string value, char paddingChar)
        {
            return StringFormatter.Fill(value, paddingChar);
        }

        /// <summary>
        /// Fills a string with the specified characters with the specified alignment.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Character to fill with</param>
        /// <param name="alignment">Alignment</param>
        /// <returns>Filled string.</returns>
        public static string Fill(this string value, char paddingChar, FillingAlignment alignment)
        {
            return StringFormatter.Fill(value, paddingChar, alignment);
        }

        /// <summary>
        /// Fills a string with the specified characters by the total length.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Charecter to fill with</param>
        /// <param name="totalWidth">Total length</param>
        /// <returns>Filled string</returns>
        public static string Fill(this string value, char paddingChar, int totalWidth)
        {
            return StringFormatter.Fill(value, paddingChar, totalWidth);
        }

        /// <summary>
        /// Fills a string with the specified characters by the total length and with the specified alignment.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Charecter to fill with</param>
        /// <param name="totalWidth">Total length</param>
        /// <param name="alignment">Alignment</param>
        /// <returns>Filled string</returns>
        public static string Fill(this string value, char paddingChar, int totalWidth, FillingAlignment alignment)
        {
            return StringFormatter.Fill(value, paddingChar, totalWidth, alignment);
        }

        /// <summary>
        /// Fills a string with spaces
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="totalWidth">Total length</param>
        /// <returns>Filled string</returns>
        public static string Fill(this string value, int totalWidth)
        {
            return StringFormatter.Fill(value, totalWidth);
        }

        /// <summary>
        /// Fills a string with spaces and the specified alignment.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="totalWidth">Total length</param>
        /// <param name="alignment">Alignment</param>
        /// <returns>Filled string</returns>
        public static string Fill(this string value, int totalWidth, FillingAlignment alignment)
        {
            return StringFormatter.Fill(value, totalWidth, alignment);
        }

        /// <summary>
        /// Fills a string with the specified characters.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Character to fill with</param>
        /// <returns>Filled string</returns>
        public static string FillToCenter(this string value, char paddingChar)
        {
            return StringFormatter.FillToCenter(value, paddingChar);
        }

        /// <summary>
        /// Fills a string with the specified characters.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Character to fill with</param>
        /// <returns>Filled string</returns>
        public static string FillToLeft(this string value, char paddingChar)
        {
            return StringFormatter.FillToLeft(value, paddingChar);
        }

        /// <summary>
        /// Fills a string with the specified characters.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Character to fill with</param>
        /// <param name="totalWidth">Total length</param>
        /// <returns>Filled string</returns>
        public static string FillToLeft(this string value, char paddingChar, int totalWidth)
        {
            return StringFormatter.FillToLeft(value, paddingChar, totalWidth);
        }

        /// <summary>
        /// Fills a string with the specified characters.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Character to fill with</param>
        /// <returns>Filled string</returns>
        public static string FillToRight(this string value, char paddingChar)
        {
            return StringFormatter.FillToRight(value, paddingChar);
        }

        /// <summary>
        /// Fills a string with the specified characters.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="paddingChar">Character to fill with</param>
        /// <param name="totalWidth">Total length</param>
        /// <returns>Filled string</returns>
        public static string FillToRight(this string value, char paddingChar, int totalWidth)
        {
            return StringFormatter.FillToRight(value, paddingChar, totalWidth);
        }

        /// <summary>
        /// Aligns the string to center.
        /// </summary>
        public static string Align(this string value)
        {
            return StringFormatter.Align(value);
        }

        /// <summary>
        /// Aligns the string depending on the alignment.
        /// </summary>
        public static string Align(this string value, HorizontalAlignment alignment)
        {
            return StringFormatter.Align(value, alignment);
        }

        /// <summary>
        /// Aligns the string depending on the alignment and the total length.
        /// </summary>
        public static string Align(this string value, HorizontalAlignment alignment, int totalWidth)
        {
            return StringFormatter.Align(value, alignment, totalWidth);
        }

        /// <summary>
        /// Aligns the string to center.
        /// </summary>
        public static string AlignToCenter(this string value)
        {
            return StringFormatter.AlignToCenter(value);
        }

        /// <summary>
        /// Aligns the string to center with the specified total length.
        /// </summary>
        public static string AlignToCenter(this string value, int totalWidth)
        {
            return StringFormatter.AlignToCenter(value, totalWidth);
        }

        /// <summary>
        /// Aligns the string to left.
        /// </summary>
        /// <param name="value">System.String input.</param>
        /// <returns>Aligned string to left.</returns>
        public static string AlignToLeft(this string value)
        {
            return StringFormatter.AlignToLeft(value);
        }

        /// <summary>
        /// Aligns the string to left with the specified total length.
        /// </summary>
        public static string AlignToLeft(this string value, int totalWidth)
        {
            return StringFormatter.AlignToLeft(value, totalWidth);
        }

        /// <summary>
        /// Aligns the string to right.
        /// </summary>
        public static string AlignToRight(this string value)
        {
            return StringFormatter.AlignToRight(value);
        }

        /// <summary>
        /// Aligns the string to right with the specified total length.
        /// </summary>
        public static string AlignToRight(this string value, int totalWidth)
        {
            return StringFormatter.AlignToRight(value, totalWidth);
        }

        /// <summary>
        /// Gets the left segment based on the string length.
        /// </summary>
        public static string GetLeft(this string value, int length)
        {
            return StringFormatter.GetLeft(value, length);
        }

        /// <summary>
        /// Gets the right segment based on the string length.
        /// </summary>
        public static string GetRight(this string value, int length)
        {
            return StringFormatter.GetRight(value, length);
        }

        /// <summary>
        /// Truncates a specified string length.
        /// </summary>
        /// <param name="value">Input string.</param>
        /// <param name="maxLength">Maximum length.</param>
        /// <returns>Truncated string.</returns>
        public static string Truncate(this string value, int maxLength)
        {
            return StringFormatter.Truncate(value, maxLength);
        }

        /// <summary>
        /// Truncates a specified string length.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="maxLength">Maximum length.</param>
        /// <param name="suffix">Suffix to add</param>
        /// <returns>Truncated string.</returns>
        public static string Truncate(this string value, int maxLength, string suffix)
        {
            return StringFormatter.Truncate(value, maxLength, suffix);
        }

        /// <summary>
        /// Inner-Truncates a specified string length.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="maxLength">Maximum length.</param>
        /// <returns>Inner-Truncated string.</returns>
        public static string InnerTruncate(this string value, int maxLength)
        {
            return StringFormatter.InnerTruncate(value, maxLength);
        }

        /// <summary>
        /// Replaces the specified values with empty strings.
        /// </summary>
        public static string Replace(this string value, string[] oldValues)
        {
            // String's own Replace overloads take chars or strings. An array argument is needed to
            // reach this extension.
            return StringFormatter.Replace(value, oldValues);
        }

        /// <summary>
        /// Replaces the specified values with a new Value.
        /// </summary>
        public static string Replace(this string value, string newValue, params string[] oldValues)
        {
            return StringFormatter.Replace(value, newValue, oldValues);
        }

        /// <summary>
        /// Replaces extended ASCII characters to HTML characters.
        /// </summary>
        public static string ReplaceExtendedAsciiToHtml(this string value)
        {
            return StringFormatter.ReplaceExtendedAsciiToHtml(value);
        }

        /// <summary>
        /// Replaces other non-accented characters to HTML characters.
        /// </summary>
        public static string ReplaceOtherCharactersAsciiToHtml(this string value)
        {
            return StringFormatter.ReplaceOtherCharactersAsciiToHtml(value);
        }

        /// <summary>
        /// Replaces accented characters to HTML characters.
        /// </summary>
        public static string ReplaceAccentedCharactersAsciiToHtml(this string value)
        {
            return StringFormatter.ReplaceAccentedCharactersAsciiToHtml(value);
        }

        /// <summary>
        /// Rerverses the order of the characters in a string.
        /// </summary>
        public static string Reverse(this string value)
        {
            // This is an extension method, so a call on a string binds here and never to the LINQ
            // Reverse that yields chars, because this method is the more specific match.
            return StringFormatter.Reverse(value);
        }

        /// <summary>
        /// Gets the string left from the specification.
        /// </summary>
        public static string LeftOf(this string value, string literal)
        {
            return StringFormatter.LeftOf(value, literal);
        }

        /// <summary>
        /// Gets the string left from the specification.
        /// </summary>
        public static string LeftOf(this string value, char character)
        {
            return StringFormatter.LeftOf(value, character);
        }

        /// <summary>
        /// Gets the string right from the specification.
        /// </summary>
        public static string RightOf(this string value, string literal)
        {
            return StringFormatter.RightOf(value, literal);
        }

        /// <summary>
        /// Gets the string right from the specification.
        /// </summary>
        public static string RightOf(this string value, char character)
        {
            return StringFormatter.RightOf(value, character);
        }

        /// <summary>
        /// Strips a string based on other string.
        /// </summary>
        public static string Strip(this string value, string strippedValue)
        {
            return StringFormatter.Strip(value, strippedValue);
        }

        /// <summary>
        /// Strips a string based on an array of string.
        /// </summary>
        public static string Strip(this string value, params string[] strippedValues)
        {
            // Through params, a call with one string argument binds to the single-string overload
            // above, not to this one.
            return StringFormatter.Strip(value, strippedValues);
        }

        /// <summary>
        /// Gets a string formated based on a decimal.
        /// </summary>
        public static string ToDecimalCultureFormat(this decimal value)
        {
            // This extends decimal, not string, so it appears on decimal values even though it
            // lives in the string extensions class.
            return StringFormatter.ToDecimalCultureFormat(value);
        }

        /// <summary>
        /// Gets a string formatted based on a decimal.
        /// </summary>
        public static string ToDecimalCultureFormat(this decimal value, IFormatProvider provider)
        {
            // This extends decimal, not string, and the given provider decides the culture used
            // for formatting.
            return StringFormatter.ToDecimalCultureFormat(value, provider);
        }

        /// <summary>
        /// Gets a string formated in decimal with two decimals.
        /// </summary>
        public static string ToDoubleFormat(this string value)
        {
            return StringFormatter.ToDoubleFormat(value);
        }

        /// <summary>
        /// Gets a string formated in decimal with the specified decimals.
        /// </summary>
        public static string ToDoubleFormat(this string value, int decimals)
        {
            return StringFormatter.ToDoubleFormat(value, decimals);
        }

        /// <summary>
        /// Gets a string formated in decimal with the specified decimals and rounding rule.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="decimals">The number of decimals.</param>
        /// <param name="mode">The rounding rule.</param>
        /// <returns>The formated value.</returns>
        public static string ToDoubleFormat(this string value, int decimals, RoundingRule mode)
        {
            // The result is held in a local only to be returned. The behaviour matches the shorter
            // overloads.
            var result = StringFormatter.ToDoubleFormat(value, decimals, mode);

            return result;
        }

        /// <summary>
        /// Gets a string formated in decimal without decimals.
        /// </summary>
        public static string ToDecimalFormat(this string value)
        {
            return StringFormatter.ToDecimalFormat(value);
        }

        /// <summary>
        /// Gets a string formated in decimal with the specified decimals.
        /// </summary>
        public static string ToDecimalFormat(this string value, int decimals)
        {
            return StringFormatter.ToDecimalFormat(value, decimals);
        }

        /// <summary>
        /// Gets a string formated in decimal with the specified decimals and roundint rule.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="decimals">The number of decimals.</param>
        /// <param name="mode">The rounding rule.</param>
        /// <returns>The formated value.</returns>
        public static string ToDecimalFormat(this string value, int decimals, RoundingRule mode)
        {
            // The result is held in a local only to be returned, the same as the other
            // ToDecimalFormat overloads.
            var result = StringFormatter.ToDecimalFormat(value, decimals, mode);

            return result;
        }

        /// <summary>
        /// Joins a list of string using the specified separator.
        /// </summary>
        public static string Join(this IList<string> element, string separator)
        {
            // It is declared on IList<string>, so an array of strings also binds here, since
            // arrays implement that interface.
            return StringFormatter.Join(element, separator);
        }

        /// <summary>
        /// Joins a list of string using the specified separator.
        /// </summary>
        public static string Join(this IList<string> element)
        {
            return StringFormatter.Join(element);
        }

        /// <summary>
        /// Copies the specified number of items starting by the specified start index of an array.
        /// </summary>
        /// <param name="sourceArray">The array to copy from</param>
        /// <param name="startIndex">The initial index from with to start the copy.</param>
        public static string[] Copy(this string[] sourceArray, int startIndex)
        {
            // The array-based and StringCollection-based overloads are chosen by the receiver
            // type, and both return a new string array.
            return StringFormatter.Copy(sourceArray, startIndex);
        }

        /// <summary>
        /// Copies the specified number of items starting by the specified start index of an array.
        /// </summary>
        public static string[] Copy(this string[] sourceArray, int startIndex, int length)
        {
            return StringFormatter.Copy(sourceArray, startIndex, length);
        }

        /// <summary>
        /// Copies the specified number of items starting by the specified start index of a string collection.
        /// </summary>
        /// <param name="sourceArray">The collection to copy from</param>
        /// <param name="startIndex">The initial index from with to start the copy.</param>
        public static string[] Copy(this StringCollection sourceArray, int startIndex)
        {
            return StringFormatter.Copy(sourceArray, startIndex);
        }

        /// <summary>
        /// Copies the specified number of items starting by the specified start index of a string collection.
        /// </summary>
        public static string[] Copy(this StringCollection sourceArray, int startIndex, int length)
        {
            return StringFormatter.Copy(sourceArray, startIndex, length);
        }

        /// <summary>
        /// Copies the specified number of items starting by the specified start index of an array to a string collection.
        /// </summary>
        /// <param name="sourceArray">The collection to copy from</param>
        /// <param name="startIndex">The initial index from with to start the copy.</param>
        public static StringCollection ToStringCollection(this string[] sourceArray, int startIndex)
        {
            // Receiving an array and returning a StringCollection is the reverse direction of the
            // Copy overloads on StringCollection.
            return StringFormatter.ToStringCollection(sourceArray, startIndex);
        }

        /// <summary>
        /// Copies the specified number of items starting by the specified start index of an array to a string collection.
        /// </summary>
        public static StringCollection ToStringCollection(this string[] sourceArray, int startIndex, int length)
        {
            return StringFormatter.ToStringCollection(sourceArray, startIndex, length);
        }

        /// <summary>
        /// Converts a list of strings to upper.
        /// </summary>
        public static IList<string> ToUpper(this IList<string> element)
        {
            // This is chosen only for IList<string> receivers. Calls on a single string still bind
            // to string.ToUpper, because instance methods take precedence.
            return StringFormatter.ToUpper(element);
        }

        /// <summary>
        /// Converts a list of strings to lower.
        /// </summary>
        public static IList<string> ToLower(this IList<string> element)
        {
            // This is chosen only for IList<string> receivers. Calls on a single string still bind
            // to string.ToLower.
            return StringFormatter.ToLower(element);
        }

        #region "Breaks Lines"
        /// <summary>
        /// Adds HTML break tags to the content.
        /// </summary>
        public static string BreakLines(this string value, int maxLineLength)
        {
            // maxLineLength is the limit per line. The helper inserts the HTML breaks between the
            // resulting segments.
            return StringFormatter.BreakLines(value, maxLineLength);
        }
        #endregion

        #region "Sort A String"
        /// <summary>
        /// Sorts a string array using the Bubble algorithm.
        /// </summary>
        public static string[] BubbleSort(this string[] source)
        {
            return StringHelper.BubbleSort(source);
        }

        #endregion

        #region "Format String"
        /// <summary>
        /// Formats the string with the specified arguments.
        /// </summary>
        public static string FormatString(this string format, params object[] args)
        {
            // string.Format throws ArgumentNullException for a null format. It throws
            // FormatException when a placeholder index is not less than the number of args.
            return string.Format(format, args);
        }
        #endregion

        #region "To Line Array"
        /// <summary>
        /// Converts a string into an array.
        /// </summary>
        /// <param name="value">The text to decompose by line lenght.</param>
        /// <param name="lineLength">The desired length of the line.</param>
        /// <returns>An array of lines without the spacer.</returns>
        public static string[] ToLineArray(this string value, int lineLength)
        {
            // Only the two branches that split on line breaks collect their output in this list.
            var lines = new List<string>();

            // A null value throws NullReferenceException here. A lineLength of zero makes the
            // index divisions throw DivideByZeroException once a chunk is computed. Text
            // containing Environment.NewLine is checked first so that CR/LF pairs are treated as
            // one break.
            if (value.Contains(Environment.NewLine))
            {
                // Every Environment.NewLine becomes a single "\n", so one split on '\n' handles
                // both kinds of break in the same text. Any "\n" that was already on its own is
                // also split.
                var joinedText = value.Replace(Environment.NewLine, "\n");

                // Splitting keeps empty entries, so blank lines and a trailing break each yield an
                // empty item.
                var items = joinedText.Split(new[] { '\n' });

                foreach (var item in items)
                {
                    // Items no longer than lineLength, including empty items between consecutive
                    // breaks, are kept as they are.
                    if (item.Length > lineLength)
                    {
                        int i = 0;
                        // There is one slot per chunk of lineLength, the last one possibly shorter.
                        // For example, an item of 25 characters at 10 per line gives (25 - 1) / 10 + 1 =
                        // 3 slots.
                        var lineItems = new string[((item.Length - 1) / lineLength) + 1];

                        for (i = 0; i < item.Length; i++)
                        {
                            // Same chunking as the single-line case: character i lands in slot i /
                            // lineLength, starting from null.
                            lineItems[i / lineLength] += item[i];
                        }

                        foreach (var lineItem in lineItems)
                        {
                            lines.Add(lineItem);
                        }
                    }
                    else
                    {
                        lines.Add(item);
                    }
                }
            }
            else if (value.Contains("\n"))
            {
                var items = value.Split(new[] { '\n' });

                foreach (var item in items)
                {
                    // Items no longer than lineLength, including empty items, are kept as they
                    // are.
                    if (item.Length > lineLength)
                    {
                        int i = 0;
                        var lineItems = new string[((item.Length - 1) / lineLength) + 1];

                        for (i = 0; i < item.Length; i++)
                        {
                            // Same chunking as above: character i lands in slot i / lineLength.
                            lineItems[i / lineLength] += item[i];
                        }

                        foreach (var lineItem in lineItems)
                        {
                            lines.Add(lineItem);
                        }
                    }
                    else
                    {
                        lines.Add(item);
                    }
                }
            }
            else
            {
                var total = value.Length;
                // The division is done in decimal and rounded up. For example, 25 characters at 10
                // per line give 3, and cal becomes 3 slots.
                decimal dec = Math.Ceiling((decimal)total / lineLength);
                var cal = dec;

                // There is one slot per full line plus one for any remainder. With 25 and 10, the
                // slots hold 10, 10 and 5 characters.
                var lArray = new string[cal.ToInt32()];

                int i = 0;

                for (i = 0; i < total; i++)
                {
                    // Character i goes to slot i / lineLength. A slot starts as null, and adding a
                    // char to null yields a one-character string, so no slot needs to be set up
                    // first.
                    lArray[i / lineLength] += value[i];
                }

                // Text without any line break returns here directly and never goes through the
                // lines list.
                return lArray;
            }

            // The list is copied to an array so that both line-break branches return the same type
            // as the single-line branch.
            var arrayOfLines = lines.ToArray();
            
            return arrayOfLines;
        }
        #endregion

        #region "Replace Word of phrase"
        /// <summary>
        /// Replaces the word.
        /// </summary>
        public static string ReplaceWholeWord(this string s, string word, string bywhat)
        {
            return StringHelper.ReplaceWholeWord(s, word, bywhat);
        }

        /// <summary>
        /// Replaces the word.
        /// </summary>
        public static string ReplaceWord(this string s, string word, string bywhat)
        {
            return StringHelper.ReplaceWord(s, word, bywhat);
        }

        /// <summary>
        /// Replaces the word.
        /// </summary>
        public static string ReplaceWordRegex(this string s, string word, string bywhat)
        {
            return StringHelper.ReplaceWordRegex(s, word, bywhat);
        }
        #endregion
        #endregion
    }
}
