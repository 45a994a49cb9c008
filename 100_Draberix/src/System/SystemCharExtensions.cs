using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// Extension class for the System.Char class that adds many
    /// more methods to it and leaves it ready to use in any type
    /// of application.
    /// </summary>
    public static class SystemCharExtensions
    {
        #region Class convert

        /// <summary>
        /// Converts the list of chars into a list of strings each.
        /// </summary>
        /// <param name="source">Array to convert</param>
        public static string[] ToStringArray( this char[] source )
        {
            // Extends char[]. Each character becomes its own one-character string, so "ab" gives
            // two strings.
            return CharHelper.ToStringArray( source );
        }
        /// <summary>
        /// Converts the character into a boolean.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static bool ToBool( this char value )
        {
            // How a character maps to true or false is defined by ConvertType.ToBool.
            return ConvertType.ToBool( value );
        }
        /// <summary>
        /// Converts the character into a decimal.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static decimal ToDecimal( this char value )
        {
            // Whether '5' gives 5 or its character code is decided by ConvertType, not here.
            return ConvertType.ToDecimal( value );
        }
        /// <summary>
        /// Converts the character into a double.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static double ToDouble( this char value )
        {
            // The same digit-versus-code question applies to double. ConvertType decides.
            return ConvertType.ToDouble( value );
        }
        /// <summary>
        /// Converts the character into a short.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static short ToInt16( this char value )
        {
            // ConvertType defines the char to short mapping.
            return ConvertType.ToInt16( value );
        }
        /// <summary>
        /// Converts the character into a int.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static int ToInt32( this char value )
        {
            // ConvertType defines the char to int mapping.
            return ConvertType.ToInt32( value );
        }
        /// <summary>
        /// Converts the character into a long.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static long ToInt64( this char value )
        {
            // ConvertType defines the char to long mapping.
            return ConvertType.ToInt64( value );
        }
        /// <summary>
        /// Converts the character into a single.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static float ToSingle( this char value )
        {
            // ConvertType defines the char to float mapping.
            return ConvertType.ToSingle( value );
        }
        /// <summary>
        /// Converts the character into a string.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static string AsString( this char value )
        {
            // Named AsString because an instance ToString would always shadow an extension.
            return ConvertType.ToString( value );
        }

        #endregion

        #region Class convert or default

        /// <summary>
        /// Converts the character into a boolean.
        /// </summary>
        /// <param name="value">Character to convert.</param>
        public static bool ToBooleanOrDefault( this char value, bool defaultValue )
        {
            // defaultValue is returned when the character has no boolean meaning for ConvertType.
            return ConvertType.ToBoolOrDefault( value, defaultValue );
        }

        #endregion

        #region Character validation support

        /// <summary>
        /// Determines whether the current character is a
        /// number or not.
        /// </summary>
        /// <param name="charNumber">Character</param>
        public static bool IsNumber( this char charNumber )
        {
            // These checks test a single character. Multi-character input such as "-1" cannot be
            // expressed here.
            return CharHelper.IsNumber( charNumber );
        }
        /// <summary>
        /// Determines whether the current character is a
        /// number greater than zero or not.
        /// </summary>
        /// <param name="charNumber">Character</param>
        public static bool IsPositiveNumber( this char charNumber )
        {
            // Per the summary, this rejects '0'. Whether a character is a digit at all is decided
            // by CharHelper.
            return CharHelper.IsPositiveNumber( charNumber );
        }
        /// <summary>
        /// Determines whether the current character is
        /// a natural number or not.
        /// </summary>
        /// <param name="charNumber">Character</param>
        public static bool IsNaturalNumber( this char charNumber )
        {
            // Natural versus whole number, for example whether '0' is included, is defined in
            // CharHelper.
            return CharHelper.IsNaturalNumber( charNumber );
        }
        /// <summary>
        /// Determines whether the current character is
        /// a whole number or not.
        /// </summary>
        /// <param name="charNumber">Character</param>
        public static bool IsWholeNumber( this char charNumber )
        {
            // Natural versus whole number, for example whether '0' is included, is defined in
            // CharHelper.
            return CharHelper.IsWholeNumber( charNumber );
        }
        /// <summary>
        /// Determines whether the current character is
        /// a integer number or not.
        /// </summary>
        /// <param name="charNumber">Character</param>
        public static bool IsInteger( this char charNumber )
        {
            // Whether a single character can count as an integer is defined by CharHelper.
            return CharHelper.IsInteger( charNumber );
        }
        /// <summary>
        /// Determines whether the current character is
        /// a letter or not.
        /// </summary>
        /// <param name="charToCheck">Character</param>
        public static bool IsAlpha( this char charToCheck )
        {
            // What counts as a letter, ASCII only or Unicode, is defined by CharHelper.
            return CharHelper.IsAlpha( charToCheck );
        }
        /// <summary>
        /// Determines whether the current character is
        /// alphanumerical or not.
        /// </summary>
        /// <param name="charToCheck">Character</param>
        public static bool IsAlphanumeric( this char charToCheck )
        {
            // Combines the letter and digit rules defined in CharHelper.
            return CharHelper.IsAlphanumeric( charToCheck );
        }

        #endregion
    }
}
