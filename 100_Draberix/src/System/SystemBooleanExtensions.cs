using Draberix.Framework.Core;

namespace System
{
    /// <summary>
    /// Extension class for the System.Boolean class that adds many
    /// more methods to it and leaves it ready to use in any type
    /// of application.
    /// </summary>
    public static class SystemBooleanExtensions
    {
        #region Class convert

        /// <summary>
        /// Converts the boolean value to char.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static char ToChar( this bool value )
        {
            // The character chosen for true and for false is defined by ConvertType.
            return ConvertType.ToChar( value );
        }
        /// <summary>
        /// Converts the boolean value to DateTime.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static DateTime ToDateTime( this bool value )
        {
            // The dates used for true and false come from ConvertType.ToDateTime.
            return ConvertType.ToDateTime( value );
        }
        /// <summary>
        /// Converts the boolean value to decimal.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static decimal ToDecimal( this bool value )
        {
            // The numeric values used for true and false are defined by ConvertType.
            return ConvertType.ToDecimal( value );
        }
        /// <summary>
        /// Converts the boolean value to double.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static double ToDouble( this bool value )
        {
            // As with decimal, the numeric values for true and false come from ConvertType.
            return ConvertType.ToDouble( value );
        }
        /// <summary>
        /// Converts the boolean value to short.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static short ToInt16( this bool value )
        {
            // ConvertType defines the short value for each boolean.
            return ConvertType.ToInt16( value );
        }
        /// <summary>
        /// Converts the boolean value to int.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static int ToInt32( this bool value )
        {
            // ConvertType defines the int value for each boolean.
            return ConvertType.ToInt32( value );
        }
        /// <summary>
        /// Converts the boolean value to long.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static long ToInt64( this bool value )
        {
            // ConvertType defines the long value for each boolean.
            return ConvertType.ToInt64( value );
        }
        /// <summary>
        /// Converts the boolean value to single.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static float ToSingle( this bool value )
        {
            // ConvertType defines the float value for each boolean.
            return ConvertType.ToSingle( value );
        }
        /// <summary>
        /// Converts the boolean value to string.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static string AsString( this bool value )
        {
            // Named AsString because bool.ToString would always shadow an extension of that name.
            return ConvertType.ToString( value );
        }

        #endregion

        #region Class convert or default

        /// <summary>
        /// Converts the boolean value to char.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static char ToCharOrDefault( this bool value, char defaultValue )
        {
            // defaultValue is returned when ConvertType cannot map the boolean to a char.
            return ConvertType.ToCharOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the boolean value to DateTime.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static DateTime ToDateTimeOrDefault( this bool value, DateTime defaultValue )
        {
            // defaultValue is returned when ConvertType cannot map the boolean to a date.
            return ConvertType.ToDateTimeOrDefault( value, defaultValue );
        }

        #endregion
    }
}
