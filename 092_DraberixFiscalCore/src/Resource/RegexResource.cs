/*
 * Holds negated character classes, each matching one character outside the listed ASCII letters or
 * digits.
 */
namespace Draberix.Fiscal.Core.Resource
{
    public static class RegexResource
    {
        public const string AlphaPattern = "[^a-zA-Z]";
        public const string AlphaNumericPattern = "[^a-zA-Z0-9]";
    }
}
