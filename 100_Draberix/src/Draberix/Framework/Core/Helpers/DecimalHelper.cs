/*
 * Decimal arithmetic helpers for truncation, range tests and percentages, with the percentage
 * value rounded through ConvertType.
 */
using System;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    [DraberixTestClass]
    public class DecimalHelper
    {
        [DraberixTestMethod]
        public static decimal[] BubbleSort(decimal[] source)
        {
            return GenericHelper.BubbleSort<decimal>(source);
        }

        [DraberixTestMethod]
        public static bool IsInRange(decimal value, decimal minValue, decimal maxValue)
        {
            return value >= minValue && value <= maxValue;
        }

        [DraberixTestMethod]
        public static decimal SubstractDecimalPart(decimal value)
        {
            // Keeps the fractional part: 3.75 gives 0.75 and -3.75 gives -0.75.
            return value - Decimal.Truncate(value);
        }

        [DraberixTestMethod]
        public static decimal Truncate(decimal value, int decimals)
        {
            // With decimals 2 the factor is 100: 3.14159 becomes 314.159, truncates toward zero to
            // 314, then 3.14; a large value times the factor can overflow decimal.
            decimal factor = (decimal)Math.Pow(10, decimals);
            return Decimal.Truncate(value * factor) / factor;
        }

        public static decimal CalcValue(decimal aPercent, decimal aFinalValue)
        {
            // Rounds to whole numbers with ToEven, fixed here rather than taken from a setting.
            return CalcValue(aPercent, aFinalValue, 0, RoundingRule.ToEven);
        }

        public static decimal CalcValue(decimal aPercent, decimal aFinalValue, int decimals, RoundingRule rule)
        {
            return ConvertType.ToDecimal(aFinalValue * aPercent / 100, decimals, rule);
        }

        public static decimal CalcPercent(decimal aValue, decimal aFinalValue)
        {
            // An aFinalValue of zero throws DivideByZeroException; 30 of 200 gives 15.
            return aValue * 100 / aFinalValue;
        }
    }
}
