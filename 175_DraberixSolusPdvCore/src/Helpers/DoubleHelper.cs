/*
 * Cuts a double to the given number of decimal places without rounding: 2.789 with 2 gives 2.78,
 * and -2.789 gives -2.78.
 */
using System;

namespace Draberix.Solus.Pdv.Core.Helpers
{
    public class DoubleHelper : IDoubleHelper
    {
        public double SignificantTruncate(double num, int significantDigits)
        {
            double power = Math.Pow(10, significantDigits);
            // Infinity and NaN (a share of a zero total) have no decimal form; they pass as before.
            if (double.IsInfinity(num) || double.IsNaN(num)) return num;
            decimal decimalPower = (decimal)power;
            // A num outside decimal's range throws OverflowException when it is cast.
            return (double)(Math.Truncate((decimal)num * decimalPower) / decimalPower);
        }
    }
}
