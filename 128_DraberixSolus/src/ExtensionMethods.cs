/*
 * Wraps each ConvertValue conversion as an extension method, so a field can be read straight from
 * a DataSet (as "CODPROD".ToInt(ds)) and a value converted or rounded in place. Every method only
 * forwards its arguments, so the result on null, a missing field or bad text is whatever
 * ConvertValue gives.
 */
using System.Data;
using Draberix.Class;

namespace Draberix.Solus
{
    /// <summary>The ConvertValue conversions called as extension methods (field name over a DataSet, plain values).</summary>
    public static class ExtensionMethods
    {
        public static int ToInt(this string field, DataSet d) { return ConvertValue.ToInt(field, d); }
        /// <summary>
        /// The DataSet argument keeps this from clashing with string's own ToString overloads,
        /// since none of them takes a DataSet, so the call binds to this extension.
        /// </summary>
        public static string ToString(this string field, DataSet d) { return ConvertValue.ToString(field, d); }
        public static decimal ToDecimal(this string field, DataSet d) { return ConvertValue.ToDecimal(field, d); }
        public static int ToInt(this object value) { return ConvertValue.ToInt(value); }
        public static decimal ToDecimal(this double value) { return ConvertValue.ToDecimal(value); }
        public static decimal ToDecimal(this double value, enmCalcType aCalcType, int aDigits) { return ConvertValue.ToDecimal(value, aCalcType, aDigits); }
        public static decimal ToDecimal(this decimal value, enmCalcType aCalcType, int aDigits) { return ConvertValue.ToDecimal(value, aCalcType, aDigits); }
        public static decimal Trunc(this decimal value, int digits) { return ConvertValue.Trunc(value, digits); }
    }
}
