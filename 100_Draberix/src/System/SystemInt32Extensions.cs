using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// Extension class for the System.Int32 class that adds many
    /// more methods to it and leaves it ready to use in any type
    /// of application.
    /// </summary>
    public static class SystemInt32Extensions
    {
        #region Class convert

        /// <summary>
        /// Converts the int value to bool.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static bool ToBool( this int value )
        {
            // How an int maps to a boolean is defined by ConvertType.ToBool.
            return ConvertType.ToBool( value );
        }
        /// <summary>
        /// Converts the int value to char.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static char ToChar( this int value )
        {
            // Negative values and values above 65535 fall outside char. Their handling is
            // ConvertType's.
            return ConvertType.ToChar( value );
        }
        /// <summary>
        /// Converts the int value to DateTime.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static DateTime ToDateTime( this int value )
        {
            // Whether the int is read as ticks or another unit is decided by ConvertType.
            return ConvertType.ToDateTime( value );
        }
        /// <summary>
        /// Converts the int value to decimal.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static decimal ToDecimal( this int value )
        {
            // Every int fits in decimal exactly.
            return ConvertType.ToDecimal( value );
        }
        /// <summary>
        /// Converts the int value to double.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static double ToDouble( this int value )
        {
            // Every int fits in double exactly.
            return ConvertType.ToDouble( value );
        }
        /// <summary>
        /// Converts the int value to short.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static short ToInt16( this int value )
        {
            // Narrowing to short. Overflow behaviour is ConvertType's.
            return ConvertType.ToInt16( value );
        }
        /// <summary>
        /// Converts the int value to long.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static long ToInt64( this int value )
        {
            // Widening to long never loses information.
            return ConvertType.ToInt64( value );
        }
        /// <summary>
        /// Converts the int value to single.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static float ToSingle( this int value )
        {
            // Ints above 2^24 in magnitude can lose precision in float. For example, 16777217
            // becomes 16777216.
            return ConvertType.ToSingle( value );
        }
        /// <summary>
        /// Converts the int value to string.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static string AsString( this int value )
        {
            // Named AsString because int.ToString would shadow an extension of that name.
            return ConvertType.ToString( value );
        }

        #endregion

        #region Class convert or default

        /// <summary>
        /// Converts the int value to bool.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static bool ToBooleanOrDefault( this int value, bool defaultValue )
        {
            // defaultValue is returned when ConvertType cannot convert.
            return ConvertType.ToBoolOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the int value to char.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static char ToCharOrDefault( this int value, char defaultValue )
        {
            // defaultValue covers values outside the char range.
            return ConvertType.ToCharOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the int value to DateTime.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static DateTime ToDateTimeOrDefault( this int value, DateTime defaultValue )
        {
            // defaultValue covers values that are not a valid date for ConvertType.
            return ConvertType.ToDateTimeOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the int value to double.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static double ToDoubleOrDefault( this int value, double defaultValue )
        {
            // defaultValue is returned only on failure. Every int converts to double.
            return ConvertType.ToDoubleOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the int value to short.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static short ToInt16OrDefault( this int value, short defaultValue )
        {
            // defaultValue covers ints outside -32768 to 32767.
            return ConvertType.ToInt16OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the int value to single.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static float ToSingleOrDefault( this int value, float defaultValue )
        {
            // defaultValue is returned only on failure. Precision loss is not a failure.
            return ConvertType.ToSingleOrDefault( value, defaultValue );
        }

        #endregion

        #region Binary parsing support

        /// <summary>
        /// Converts the integer number to the expected eight
        /// numbers binary string of text.
        /// </summary>
        /// <param name="value">Number to convert</param>
        public static string ToBinary( this int value )
        {
            // Per the summary, the target is an eight-digit string, for example 5 becomes
            // "00000101". Values above 255 and negative values are handled by StringHelper.
            return StringHelper.ToBinary( value );
        }

        #endregion

        #region Sort algorithms support

        /// <summary>
        /// Performs a bubble sort on a integer list.
        /// </summary>
        /// <param name="source">The list to sort.</param>
        public static int[] BubbleSort( this int[] source )
        {
            // Whether the array is sorted in place or copied is decided by Int32Helper. Use the
            // returned array.
            return Int32Helper.BubbleSort( source );
        }
        /// <summary>
        /// Determines whether the numeric value is within two limits.
        /// </summary>
        /// <param name="self">The current integer.</param>
        /// <param name="minimum">The minimum value.</param>
        /// <param name="maximum">The maximum value.</param>
        /// <returns>True if the current value is between the two limits.</returns>
        public static bool IsWithin( this int self, int minimum, int maximum )
        {
            // Whether minimum and maximum themselves count as within is defined by Int32Helper.
            return Int32Helper.IsWithin( self, minimum, maximum );
        }

        #endregion
    }
}
