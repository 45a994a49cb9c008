using System.Globalization;

namespace Draberix.Solus.Pdv.Application
{
    public static class StringExtensions
    {
        /// <summary>
        /// Typed value as a number; text that is not a number gives 0.
        /// </summary>
        public static double ToDouble(this string value)
            => double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out var result) ? result : 0;
    }
}
