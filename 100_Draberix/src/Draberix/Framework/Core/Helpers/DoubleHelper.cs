/*
 * Double helpers that route arithmetic through decimal, so results avoid binary floating-point
 * drift. Sorting goes to GenericHelper, truncation to StringHelper and percentage math to
 * DecimalHelper.
 */
using System;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    [DraberixTestClass]
    public class DoubleHelper
    {
        [DraberixTestMethod]
        public static double[] BubbleSort(double[] source)
        {
            // Sorts the caller's array in place and returns that same array.
            return GenericHelper.BubbleSort<double>(source);
        }

        [DraberixTestMethod]
        public static bool IsInRange(double value, double minValue, double maxValue)
        {
            // Both bounds are inclusive. If minValue exceeds maxValue the result is false with no
            // exception, unlike the integer IsWithin helpers.
            return value >= minValue && value <= maxValue;
        }

        [DraberixTestMethod]
        public static double SubstractDecimalPart(double value)
        {
            // The sign is kept: -4.5 truncates to -4 and yields -0.5. Convert.ToDecimal throws
            // OverflowException for NaN, infinities or magnitudes beyond decimal's range.
            Decimal valueDec = Convert.ToDecimal(value); //4.5
            Decimal days = Decimal.Truncate(valueDec); //4
            Decimal pctDec = (valueDec - days); //0.5
            Double pctDou = Convert.ToDouble(pctDec); //0.5
            return pctDou;
        }

        [DraberixTestMethod]
        public static double Truncate(double value, int decimals)
        {
            Object valueObj = value;
            return Convert.ToDouble(StringHelper.Truncate(valueObj, decimals));
        }

        public static double CalcValue(double aPercent, double aFinalValue)
        {
            // The default overload uses zero decimals and RoundingRule.ToEven.
            return CalcValue(aPercent, aFinalValue, 0, RoundingRule.ToEven);
        }
        public static double CalcValue(double aPercent, double aFinalValue, int decimals, RoundingRule rule)
        {
            // Both inputs go through decimal, so NaN or infinite doubles throw here before
            // DecimalHelper runs.
            Decimal aPercentDec = Convert.ToDecimal(aPercent);
            Decimal aFinalValueDec = Convert.ToDecimal(aFinalValue);
            Decimal valueDec = DecimalHelper.CalcValue(aPercentDec, aFinalValueDec, decimals, rule);
            Double value = Convert.ToDouble(valueDec);
            return value;
        }
        public static double CalcPercent(double aValue, double aFinalValue)
        {
            Decimal aValueDec = Convert.ToDecimal(aValue);
            Decimal aFinalValueDec = Convert.ToDecimal(aFinalValue);
            Decimal percentDec = DecimalHelper.CalcPercent(aValueDec, aFinalValueDec);
            Double percent = Convert.ToDouble(percentDec);
            return percent;
        }
    }
}
