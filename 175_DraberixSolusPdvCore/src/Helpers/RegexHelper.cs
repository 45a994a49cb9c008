/*
 * Whole-string checks against ASCII patterns: digits only, letters and digits, letters only, and a
 * comma-decimal amount. Each call builds its own Regex, and an empty string always fails because
 * every pattern needs at least one character.
 */
namespace Draberix.Solus.Pdv.Core.Helpers
{
    using System.Text.RegularExpressions;

    public static class RegexHelper
    {
        public static bool OnlyNumber(string value)
        {
            var re = new Regex("^[0-9]+$");
            return re.IsMatch(value);
        }
        public static bool AlphaNumeric(string value)
        {
            var re = new Regex("^[A-Za-z0-9]+$");
            return re.IsMatch(value);
        }
        public static bool OnlyLetters(string value)
        {
            var re = new Regex("^[A-Za-z]+$");
            return re.IsMatch(value);
        }
        public static bool Monetary(string value)
        {
            // Accepts "12" and "12,50" but rejects "12.50" and "12,".
            var re = new Regex(@"^[0-9]+(\,[0-9]+)?$");
            return re.IsMatch(value);
        }
    }
}
