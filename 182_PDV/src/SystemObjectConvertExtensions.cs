using Draberix.Framework.Core;

namespace System
{
    /// <summary>The framework conversions of a column value (object), as the screens call them.</summary>
    public static class SystemObjectConvertExtensions
    {
        public static int ToInt32(this object value) { return ConvertType.ToInt32(value); }
        public static decimal ToDecimal(this object value) { return ConvertType.ToDecimal(value); }
        public static DateTime ToDateTime(this object value) { return ConvertType.ToDateTime(value); }
        public static bool ToBool(this object value) { return ConvertType.ToBool(value); }
    }
}
