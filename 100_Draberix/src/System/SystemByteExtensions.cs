using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;
using System.Drawing;

namespace System
{
    /// <summary>
    /// Extension class for the System.Byte class that adds many
    /// more methods to it and leaves it ready to use in any type
    /// of application.
    /// </summary>
    public static class SystemByteExtensions
    {
        #region Class convert

        /// <summary>
        /// Converts the byte into a boolean.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static bool ToBool( this byte value )
        {
            // All conversions in this class widen the byte and hand it to ConvertType. Range and
            // failure rules live there.
            return ConvertType.ToBool( value );
        }
        /// <summary>
        /// Converts the byte into a char.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static char ToChar( this byte value )
        {
            return ConvertType.ToChar( value );
        }
        /// <summary>
        /// Converts the byte into a DateTime.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static DateTime ToDateTime( this byte value )
        {
            // What a small number like 0 to 255 means as a date is defined by
            // ConvertType.ToDateTime.
            return ConvertType.ToDateTime( value );
        }
        /// <summary>
        /// Converts the byte into a decimal.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static decimal ToDecimal( this byte value )
        {
            return ConvertType.ToDecimal( value );
        }
        /// <summary>
        /// Converts the byte into a double.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static double ToDouble( this byte value )
        {
            return ConvertType.ToDouble( value );
        }
        /// <summary>
        /// Converts the byte into a short.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static short ToInt16( this byte value )
        {
            return ConvertType.ToInt16( value );
        }
        /// <summary>
        /// Converts the byte into a int.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static int ToInt32( this byte value )
        {
            return ConvertType.ToInt32( value );
        }
        /// <summary>
        /// Converts the byte into a long.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static long ToInt64( this byte value )
        {
            return ConvertType.ToInt64( value );
        }
        /// <summary>
        /// Converts the byte into a single.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static float ToSingle( this byte value )
        {
            return ConvertType.ToSingle( value );
        }
        /// <summary>
        /// Converts the byte into a string.
        /// </summary>
        /// <param name="value">Byte to convert.</param>
        public static string AsString( this byte value )
        {
            // AsString avoids the name ToString, which the instance method would always shadow.
            return ConvertType.ToString( value );
        }

        #endregion

        #region Class convert or default

        /// <summary>
        /// Converts the byte into a boolean.
        /// </summary>
        /// <param name="value">Byte to convert</param>
        public static bool ToBooleanOrDefault( this byte value, bool defaultValue )
        {
            // The method name says Boolean but it calls ToBoolOrDefault. defaultValue is returned
            // when ConvertType cannot convert.
            return ConvertType.ToBoolOrDefault( value, defaultValue );
        }
        /// <summary>
        /// Converts the byte into a char.
        /// </summary>
        /// <param name="value">Byte to convert</param>
        public static char ToCharOrDefault( this byte value, char defaultValue )
        {
            return ConvertType.ToCharOrDefault( value, defaultValue );
        }

        #endregion

        #region System.Drawing conversion support

        /// <summary>
        /// Converts the array of bytes into an image.
        /// </summary>
        /// <param name="bytes">Bytes to convert.</param>
        public static Image ToImage( this byte[] bytes )
        {
            // This extends byte[], not byte, so it appears on arrays only.
            return ImageHelper.ToImage( bytes );
        }

        #endregion

        #region Draberix Framework conversion support

        /// <summary>
        /// Converts the byte array into an undefined object.
        /// </summary>
        /// <param name="value">Bytes to convert.</param>
        public static object ToObject( this byte[] value )
        {
            // Extends byte[]. The result is untyped, and callers cast it to the expected type.
            return ObjectHelper.ToObject( value );
        }

        #endregion
    }
}
