/*
 * Formats a decimal with group separators and four, three or two fixed decimal places; any other
 * decimalUnits value uses two.
 */
namespace System
{
    public static class DecimalExtension
    {

        public static string ToString(this decimal element, int decimalUnits)
        {
            string strReturn = string.Empty;

            switch (decimalUnits)
            {
                case 4:
                    // The comma only turns on the culture's grouping, so 1234.5 gives 1,234.5000
                    // under invariant culture despite the extra # signs.
                    strReturn = element.ToString("#,####0.0000");
                    break;
                case 3:
                    strReturn = element.ToString("#,###0.000");
                    break;
                case 2:
                default:
                    strReturn = element.ToString("#,##0.00");
                    break;
            }
            return strReturn;
        }
    }
}
