using System;
using Draberix.OrderCheck.Core.Helper;

namespace Draberix.Installer.Infrastructure
{
    /// <summary>Decodes the values the installer stores encoded (company id), with the OrderCheck Utility.</summary>
    public static class UtilityService
    {
        public static string DecodeText(string encodedText)
        {
            return new Utility().DecodeText(encodedText);
        }
    }

    public static class StringExtensions
    {
        public static int ToInt(this string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        public static Guid ToGuid(this string value)
        {
            return Guid.Parse(value);
        }
    }
}
