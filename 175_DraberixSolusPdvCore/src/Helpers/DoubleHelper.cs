using System;

namespace Draberix.Solus.Pdv.Core.Helpers
{
    public class DoubleHelper : IDoubleHelper
    {
        public double SignificantTruncate(double num, int significantDigits)
        {
            double power = Math.Pow(10, significantDigits);
            return Math.Truncate(num * power) / power;
        }
    }
}
