/*
 * Formats a decimal after half-to-even rounding with exactly decimals fixed places, so 3.145 with
 * 2 gives "3.14".
 */
using Draberix.Fiscal.Core.ConvertType;

namespace Draberix.Fiscal.Core.Extensions
{
    public static class DecimalExtension
    {
        public static string ToDecimalFormat(this decimal value, int decimals)
        {
            var dec = DecimalConvertType.ToDecimal(value, decimals);
            // "0." padded with zeros to 2 + decimals characters, e.g. "0.00" for 2.
            var format = "0.".FillToRight('0', 2 + decimals);
            var str = dec.ToString(format);
            return str;
        }
    }
}
