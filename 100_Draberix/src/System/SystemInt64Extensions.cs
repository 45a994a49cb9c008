using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// Extension class for the System.Int64 class that adds many
    /// more methods to it and leaves it ready to use in any type
    /// of application.
    /// </summary>
    public static class SystemInt64Extensions
    {
        #region Class convert

        /// <summary>
        /// Converts the long value to bool.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static bool ToBool( this long value )
        {
            // How a long maps to a boolean is defined by ConvertType.ToBool.
            return ConvertType.ToBool( value );
        }
        /// <summary>
        /// Converts the long value to char.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static char ToChar( this long value )
        {
            // Values outside the char range (0 to 65535) are handled by ConvertType.
            return ConvertType.ToChar( value );
        }
        /// <summary>
        /// Converts the long value to DateTime.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static DateTime ToDateTime( this long value )
        {
            // Whether the long is read as ticks or another unit is decided by ConvertType.
            return ConvertType.ToDateTime( value );
        }
        /// <summary>
        /// Converts the long value to decimal.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static decimal ToDecimal( this long value )
        {
            // Every long fits in decimal exactly.
            return ConvertType.ToDecimal( value );
        }
        /// <summary>
        /// Converts the long value to double.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static double ToDouble( this long value )
        {
            // Magnitudes above 2^53 lose precision in double. For example, 2^53 + 1 becomes 2^53.
            return ConvertType.ToDouble( value );
        }
        /// <summary>
        /// Converts the long value to short.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static short ToInt16( this long value )
        {
            // Narrowing to short: the short range is -32768 to 32767. Overflow behaviour is
            // ConvertType's.
            return ConvertType.ToInt16( value );
        }
        /// <summary>
        /// Converts the long value to int.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static int ToInt32( this long value )
        {
            // Narrowing to int. Overflow behaviour is ConvertType's.
            return ConvertType.ToInt32( value );
        }
        /// <summary>
        /// Converts the long value to single.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static float ToSingle( this long value )
        {
            // float keeps about 7 significant digits, so large longs are rounded.
            return ConvertType.ToSingle( value );
        }
        /// <summary>
        /// Converts the long value to string.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static string AsString( this long value )
        {
            // Named AsString because long.ToString would shadow an extension of that name.
            return ConvertType.ToString( value );
        }

        #endregion

        #region Class convert or default

        /// <summary>
        /// Converts the long value to bool.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static bool ToBooleanOrDefault( this long value, bool defaultValue )
        {
            // defaultValue is returned when ConvertType cannot convert.
            return ConvertType.ToBoolOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the long value to char.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static char ToCharOrDefault( this long value, char defaultValue )
        {
            // defaultValue covers values outside the char range.
            return ConvertType.ToCharOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the long value to DateTime.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static DateTime ToDateTimeOrDefault( this long value, DateTime defaultValue )
        {
            // defaultValue covers values that are not a valid date for ConvertType.
            return ConvertType.ToDateTimeOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the long value to double.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static double ToDoubleOrDefault( this long value, double defaultValue )
        {
            // defaultValue is returned only on a conversion failure, not on a precision loss.
            return ConvertType.ToDoubleOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the long value to short.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static short ToInt16OrDefault( this long value, short defaultValue )
        {
            // defaultValue covers longs outside the short range.
            return ConvertType.ToInt16OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the long value to int.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static int ToInt32OrDefault( this long value, int defaultValue )
        {
            // defaultValue covers longs outside the int range.
            return ConvertType.ToInt32OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the long value to single.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static float ToSingleOrDefault( this long value, float defaultValue )
        {
            // defaultValue is returned only on failure. Rounding to float is not a failure.
            return ConvertType.ToSingleOrDefault( value, defaultValue );
        }

        #endregion

        #region Sort algorithms support

        /// <summary>
        /// Performs a bubble sort on a integer list.
        /// </summary>
        /// <param name="source">The list to sort.</param>
        public static long[] BubbleSort( this long[] source )
        {
            // Whether the array is sorted in place or copied is decided by Int64Helper. Use the
            // returned array.
            return Int64Helper.BubbleSort( source );
        }
        /// <summary>
        /// Determines whether the numeric value is within two limits.
        /// </summary>
        /// <param name="self">The current long integer.</param>
        /// <param name="minimum">The minimum value.</param>
        /// <param name="maximum">The maximum value.</param>
        /// <returns>True if the current value is between the two limits.</returns>
        public static bool IsWithin( this long self, long minimum, long maximum )
        {
            // Whether minimum and maximum themselves count as within is defined by Int64Helper.
            return Int64Helper.IsWithin( self, minimum, maximum );
        }

        #endregion
    }
}
