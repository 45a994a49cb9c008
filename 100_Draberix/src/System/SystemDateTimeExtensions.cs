using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// Extension class for the System.DateTime class that adds
    /// many more methods to it and leaves it ready to use in any
    /// type of application.
    /// </summary>
    public static class SystemDateTimeExtensions
    {
        #region Class converter

        /// <summary>
        /// Converts the date time value to bool.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static bool ToBool( this DateTime value )
        {
            // How a date maps to a boolean is defined by ConvertType.ToBool.
            return ConvertType.ToBool( value );
        }
        /// <summary>
        /// Converts the date time value to char.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static char ToChar( this DateTime value )
        {
            // How a date maps to a char is defined by ConvertType.
            return ConvertType.ToChar( value );
        }
        /// <summary>
        /// Converts the date time value to decimal.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static decimal ToDecimal( this DateTime value )
        {
            // Whether the number is ticks, a date serial or another unit is defined by
            // ConvertType.
            return ConvertType.ToDecimal( value );
        }
        /// <summary>
        /// Converts the date time value to double.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static double ToDouble( this DateTime value )
        {
            // The unit of the numeric result is defined by ConvertType.
            return ConvertType.ToDouble( value );
        }
        /// <summary>
        /// Converts the date time value to short.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static short ToInt16( this DateTime value )
        {
            // Most date encodings exceed the short range. The outcome is up to ConvertType.
            return ConvertType.ToInt16( value );
        }
        /// <summary>
        /// Converts the date time value to int.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static int ToInt32( this DateTime value )
        {
            // Tick counts exceed the int range. The outcome is up to ConvertType.
            return ConvertType.ToInt32( value );
        }
        /// <summary>
        /// Converts the date time value to long.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static long ToInt64( this DateTime value )
        {
            // A long can hold DateTime.Ticks in full. The unit actually used is defined by
            // ConvertType.
            return ConvertType.ToInt64( value );
        }
        /// <summary>
        /// Converts the date time value to single.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static float ToSingle( this DateTime value )
        {
            // float keeps about 7 significant digits, so large date values are rounded.
            return ConvertType.ToSingle( value );
        }
        /// <summary>
        /// Converts the date time value to string.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static string AsString( this DateTime value )
        {
            // The text format is defined by ConvertType, not by DateTimeFormatString.
            return ConvertType.ToString( value );
        }

        #endregion

        #region Class converter or default

        /// <summary>
        /// Converts the date time value to bool.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static bool ToBooleanOrDefault( this DateTime value, bool defaultValue )
        {
            // defaultValue is returned when ConvertType cannot convert.
            return ConvertType.ToBoolOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the date time value to decimal.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static decimal ToDecimalOrDefault( this DateTime value, decimal defaultValue )
        {
            // defaultValue is returned when ConvertType cannot convert.
            return ConvertType.ToDecimalOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the date time value to double.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static double ToDoubleOrDefault( this DateTime value, double defaultValue )
        {
            // defaultValue is returned when ConvertType cannot convert.
            return ConvertType.ToDoubleOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the date time value to short.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static short ToInt16OrDefault( this DateTime value, short defaultValue )
        {
            // defaultValue covers dates whose numeric form does not fit in a short.
            return ConvertType.ToInt16OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the date time value to int.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static int ToInt32OrDefault( this DateTime value, int defaultValue )
        {
            // defaultValue covers dates whose numeric form does not fit in an int.
            return ConvertType.ToInt32OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the date time value to long.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static long ToInt64OrDefault( this DateTime value, long defaultValue )
        {
            // defaultValue is returned when ConvertType cannot convert.
            return ConvertType.ToInt64OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float value to single.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static float ToSingleOrDefault( this float value, float defaultValue )
        {
            // This overload extends float, not DateTime, so it shows up on float values.
            return ConvertType.ToSingleOrDefault( value, defaultValue );
        }

        #endregion

        #region Date and time extensions

        /// <summary>
        /// Calculates the amount of days between two dates.
        /// </summary>
        /// <param name="firstDate">First date to calculate against the last date specified.</param>
        /// <param name="lastDate">Last date to calculate with the first date specified.</param>
        public static int AmountOfDaysBetween( this DateTime firstDate, DateTime lastDate )
        {
            // Sign and whether partial days count are decided by
            // DateTimeHelper.AmountOfDaysBetween.
            return DateTimeHelper.AmountOfDaysBetween( firstDate, lastDate );
        }
        /// <summary>
        /// Gets the Date String in a short datetime format.
        /// </summary>
        /// <param name="datetime">Datetime to get the short date/time string from.</param>
        public static string ToShortDateTimeString( this DateTime datetime )
        {
            // Formatted by DateTimeHelper, which may not use DateTimeFormatString.ShortDateTime.
            return DateTimeHelper.ToShortDateTimeString( datetime );
        }
        /// <summary>
        /// Adds a week to the date.
        /// </summary>
        /// <param name="dateTime">Date to process</param>
        public static DateTime AddWeek( this DateTime dateTime )
        {
            // DateTime is immutable, so the caller must use the returned value.
            return DateTimeHelper.AddWeek( dateTime );
        }
        /// <summary>
        /// Converts the date to unix timestamp date.
        /// </summary>
        /// <param name="date">Date to convert.</param>
        public static long ToUnixTimestamp( this DateTime date )
        {
            // The offset from the Unix epoch (1970-01-01) and the unit are computed by
            // DateTimeHelper. How DateTime.Kind is handled is decided there.
            return DateTimeHelper.ToUnixTimestamp( date );
        }

        #endregion
    }
}
