using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// Extension class for the System.Single class that adds many
    /// more methods to it and leaves it ready to use in any type
    /// of application.
    /// </summary>
    public static class SystemSingleExtensions
    {
        #region Class convert

        /// <summary>
        /// Converts the float into a boolean.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static bool ToBool( this float value )
        {
            // Every float conversion here delegates to ConvertType. NaN and infinity handling is
            // decided there.
            return ConvertType.ToBool( value );
        }
        /// <summary>
        /// Converts the float into a char.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static char ToChar( this float value )
        {
            // A float-to-char mapping is defined by ConvertType.ToChar.
            return ConvertType.ToChar( value );
        }
        /// <summary>
        /// Converts the float into a DateTime.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static DateTime ToDateTime( this float value )
        {
            // How a float becomes a date is defined by ConvertType.ToDateTime.
            return ConvertType.ToDateTime( value );
        }
        /// <summary>
        /// Converts the float into a decimal.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static decimal ToDecimal( this float value )
        {
            // Without a decimals argument no explicit rounding is requested.
            return ConvertType.ToDecimal( value );
        }
        /// <summary>
        /// Converts the float into a decimal.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="decimals">Decimals to round to.</param>
        public static decimal ToDecimal( this float value, int decimals )
        {
            // decimals is the number of fractional digits kept. The rounding rule is ConvertType's
            // default.
            return ConvertType.ToDecimal( value, decimals );
        }
        /// <summary>
        /// Converts the float into a decimal.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="decimals">Decimals to round to.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static decimal ToDecimal( this float value, int decimals, RoundingRule mode )
        {
            // mode selects the RoundingRule. For example, 2.345f with 2 decimals can become 2.34
            // or 2.35 depending on the rule.
            return ConvertType.ToDecimal( value, decimals, mode );
        }
        /// <summary>
        /// Converts the float into a double.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static double ToDouble( this float value )
        {
            // Widening float to double can expose binary noise, for example 0.1f becomes about
            // 0.100000001.
            return ConvertType.ToDouble( value );
        }
        /// <summary>
        /// Converts the float into a double.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="decimals">Decimals to round to.</param>
        public static double ToDouble( this float value, int decimals )
        {
            // Rounding after widening hides the noise from the float-to-double conversion.
            return ConvertType.ToDouble( value, decimals );
        }
        /// <summary>
        /// Converts the float into a double.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="decimals">Decimals to round to.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static double ToDouble( this float value, int decimals, RoundingRule mode )
        {
            // Same as above, with an explicit RoundingRule.
            return ConvertType.ToDouble( value, decimals, mode );
        }
        /// <summary>
        /// Converts the float into a short.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static short ToInt16( this float value )
        {
            // Values outside the short range are handled by ConvertType.
            return ConvertType.ToInt16( value );
        }
        /// <summary>
        /// Converts the float into a short.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static short ToInt16( this float value, RoundingRule mode )
        {
            // mode decides how fractions such as 2.5f become an integer, for example 2 or 3.
            return ConvertType.ToInt16( value, mode );
        }
        /// <summary>
        /// Converts the float into a int.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static int ToInt32( this float value )
        {
            // Range and rounding behaviour come from ConvertType.ToInt32.
            return ConvertType.ToInt32( value );
        }
        /// <summary>
        /// Converts the float into a int.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static int ToInt32( this float value, RoundingRule mode )
        {
            // As with ToInt16, mode controls how the fractional part is resolved.
            return ConvertType.ToInt32( value, mode );
        }
        /// <summary>
        /// Converts the float into a long.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static long ToInt64( this float value )
        {
            // Range and rounding behaviour come from ConvertType.ToInt64.
            return ConvertType.ToInt64( value );
        }
        /// <summary>
        /// Converts the float into a long.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static long ToInt64( this float value, RoundingRule mode )
        {
            // mode decides how the fractional part is resolved.
            return ConvertType.ToInt64( value, mode );
        }
        /// <summary>
        /// Converts the float into a string.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static string AsString( this float value )
        {
            // Named AsString because an instance ToString always takes precedence over an
            // extension.
            return ConvertType.ToString( value );
        }
        /// <summary>
        /// Converts the float into a single.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static float ToSingle( this float value )
        {
            // float to float. The value is still routed through ConvertType for consistency.
            return ConvertType.ToSingle( value );
        }

        #endregion

        #region Class convert or default

        /// <summary>
        /// Converts the float into a boolean.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static bool ToBooleanOrDefault( this float value, bool defaultValue )
        {
            // The OrDefault variants return defaultValue instead of failing when ConvertType
            // cannot convert.
            return ConvertType.ToBoolOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float into a char.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static char ToCharOrDefault( this float value, char defaultValue )
        {
            // defaultValue is returned when the float has no char mapping.
            return ConvertType.ToCharOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float into a DateTime.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static DateTime ToDateTimeOrDefault( this float value, DateTime defaultValue )
        {
            // defaultValue is returned when the float cannot become a date.
            return ConvertType.ToDateTimeOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float into a decimal.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static decimal ToDecimalOrDefault( this float value, decimal defaultValue )
        {
            // defaultValue is returned if the conversion to decimal fails, for example for NaN or
            // infinity, as decided by ConvertType.
            return ConvertType.ToDecimalOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float into a decimal.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="decimals">Decimals to round to.</param>
        public static decimal ToDecimalOrDefault( this float value, int decimals, decimal defaultValue )
        {
            // defaultValue comes last, after the rounding arguments, in every OrDefault overload.
            return ConvertType.ToDecimalOrDefault( value, decimals, defaultValue );
        }
        /// <summary>
        /// Converts the float into a decimal.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="decimals">Decimals to round to.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static decimal ToDecimalOrDefault( this float value, int decimals, RoundingRule mode, decimal defaultValue )
        {
            // The argument order is value, decimals, mode, defaultValue, matching
            // ConvertType.ToDecimalOrDefault.
            return ConvertType.ToDecimalOrDefault( value, decimals, mode, defaultValue );
        }
        /// <summary>
        /// Converts the float into a double.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static double ToDoubleOrDefault( this float value, double defaultValue )
        {
            // defaultValue is returned when ConvertType cannot convert.
            return ConvertType.ToDoubleOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float into a double.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="decimals">Decimals to round to.</param>
        public static double ToDoubleOrDefault( this float value, int decimals, double defaultValue )
        {
            // decimals applies only when the conversion succeeds. Otherwise defaultValue is
            // returned as given, unrounded.
            return ConvertType.ToDoubleOrDefault( value, decimals, defaultValue );
        }
        /// <summary>
        /// Converts the float into a double.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="decimals">Decimals to round to.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static double ToDoubleOrDefault( this float value, int decimals, RoundingRule mode, double defaultValue )
        {
            // Same argument order as the decimal variant.
            return ConvertType.ToDoubleOrDefault( value, decimals, mode, defaultValue );
        }
        /// <summary>
        /// Converts the float into a short.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static short ToInt16OrDefault( this float value, short defaultValue )
        {
            // defaultValue covers values ConvertType cannot fit into a short.
            return ConvertType.ToInt16OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float into a short.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static short ToInt16OrDefault( this float value, RoundingRule mode, short defaultValue )
        {
            // mode applies to values that convert. defaultValue covers the rest.
            return ConvertType.ToInt16OrDefault( value, mode, defaultValue );
        }
        /// <summary>
        /// Converts the float into a int.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static int ToInt32OrDefault( this float value, int defaultValue )
        {
            // defaultValue covers values ConvertType cannot fit into an int.
            return ConvertType.ToInt32OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float into a int.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static int ToInt32OrDefault( this float value, RoundingRule mode, int defaultValue )
        {
            // mode applies to values that convert. defaultValue covers the rest.
            return ConvertType.ToInt32OrDefault( value, mode, defaultValue );
        }
        /// <summary>
        /// Converts the float into a long.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        public static long ToInt64OrDefault( this float value, long defaultValue )
        {
            // defaultValue covers values ConvertType cannot fit into a long.
            return ConvertType.ToInt64OrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the float into a long.
        /// </summary>
        /// <param name="value">Float to convert.</param>
        /// <param name="mode">Rounding mode to use.</param>
        public static long ToInt64OrDefault( this float value, RoundingRule mode, long defaultValue )
        {
            // mode applies to values that convert. defaultValue covers the rest.
            return ConvertType.ToInt64OrDefault( value, mode, defaultValue );
        }

        #endregion
    }
}
