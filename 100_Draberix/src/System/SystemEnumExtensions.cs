using Draberix.Framework.Core;

namespace System
{
    /// <summary>
    /// Extension class for the System.Enum inherited
    /// classes, this adds many more methods to it and
    /// leaves it ready to use in any type of application.
    /// </summary>
    public static class SystemEnumExtensions
    {
        /// <summary>
        /// Converts the enumeration value to a string of text.
        /// </summary>
        /// <param name="value">The enumeration value to convert.</param>
        public static string AsString( this Enum value )
        {
            // Named AsString because an instance method always wins over an extension. An
            // extension called ToString would never be chosen.
            return ConvertType.ToString( value );
        }
    }
}
