using Draberix.Framework.Core;

namespace System
{
    /// <summary>
    /// Reads a database cell (row["col"]) through ConvertType, as the import/export code calls it.
    /// </summary>
    internal static class SystemObjectConvertExtensions
    {
        public static int ToInt32(this object value) { return ConvertType.ToInt32(value); }
        public static decimal ToDecimal(this object value) { return ConvertType.ToDecimal(value); }
        public static DateTime ToDateTime(this object value) { return ConvertType.ToDateTime(value); }
        public static bool ToBool(this object value) { return ConvertType.ToBool(value); }
    }
}
