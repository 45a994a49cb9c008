/*
 * Formats a date as day, month and four-digit year, with no time part.
 */
namespace System
{
    public static class DateTimeExtension
    {
        public static string ToDateString(this DateTime element)
        {
            return element.ToString("dd/MM/yyyy");
        }
    }
}
