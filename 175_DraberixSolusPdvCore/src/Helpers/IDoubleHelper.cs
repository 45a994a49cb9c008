/*
 * Contract with one method that takes a double and a digit count and returns a double.
 */
namespace Draberix.Solus.Pdv.Core.Helpers
{
    public interface IDoubleHelper
    {
        double SignificantTruncate(double num, int significantDigits);
    }
}
