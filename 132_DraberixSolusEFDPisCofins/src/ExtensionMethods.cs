using Draberix.Class;

namespace Draberix.Solus.EFD.PisCofins
{
    /// <summary>The ConvertValue conversions the generator calls as extension methods (nullable fields, flags, presence).</summary>
    public static class ExtensionMethods
    {
        public static decimal ToDecimal(this decimal? value) { return ConvertValue.ToDecimal(value); }
        public static bool ToBool(this string value) { return ConvertValue.ToBool(value); }
        public static bool IsNotNull(this object value) { return value != null; }
    }
}
