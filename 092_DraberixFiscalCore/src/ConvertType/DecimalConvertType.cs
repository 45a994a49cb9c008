/*
 * Rounds or cuts a decimal to a given number of places, with the rule chosen by RoundingRule. The
 * truncate path goes through text: it cuts digits after a comma and parses the result back.
 */
using System;
using Draberix.Fiscal.Core.Enums;

namespace Draberix.Fiscal.Core.ConvertType
{
    public static class DecimalConvertType
    {
        public static decimal ToDecimal(decimal value, int decimals, RoundingRule mode)
        {
            // A mode outside the three cases leaves value unchanged.
            switch (mode)
            {
                case RoundingRule.Truncate:
                    value = Convert.ToDecimal(MathTruncate(value, decimals));
                    break;
                case RoundingRule.ToEven:
                    value = Math.Round(value, decimals, MidpointRounding.ToEven);
                    break;
                case RoundingRule.AwayFromZero:
                    value = Math.Round(value, decimals, MidpointRounding.AwayFromZero);
                    break;
            }

            return value;
        }

        public static decimal ToDecimal(this decimal value, int decimals)
        {
            // Half-to-even is the default: 2.345 to 2 places gives 2.34, where AwayFromZero gives
            // 2.35.
            return ToDecimal(value, decimals, RoundingRule.ToEven);
        }

        public static string MathTruncate(object value, int decimals)
        {
            var initialValue = value.ToString();
            var valueSplited = initialValue.Split(',');
            if (valueSplited.Length > 1)
            {
                // Keeps at most decimals characters after the first comma, so "12,3456" with 2
                // gives "12,34"; text with no comma comes back whole.
                valueSplited[1] = valueSplited[1].Length < decimals ? valueSplited[1] : valueSplited[1].Substring(0, decimals);
                return valueSplited[0] + "," + valueSplited[1];
            }

            return valueSplited[0];
        }
    }
}
