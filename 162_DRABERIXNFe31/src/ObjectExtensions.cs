using System;

namespace DRABERIX.NFe31
{
    /// <summary>
    /// Reads a database result as an int, as DbNfekcms does with ExecuteNonQuery(...).ToInt32().
    /// </summary>
    internal static class ObjectExtensions
    {
        public static int ToInt32(this object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
