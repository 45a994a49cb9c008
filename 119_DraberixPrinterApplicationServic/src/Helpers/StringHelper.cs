using System.Collections.Generic;

namespace Draberix.Printer.Core.Helpers
{
    /// <summary>
    /// Text helpers of the receipt layouts: the framework's FillRL centring and accent folding,
    /// kept here because the printer parts also run on the mobile POS (netstandard2.0).
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Centres the text in totalWidth columns with spaces; longer text is cut on the right.
        /// </summary>
        public static string FillRl(string value, int totalWidth)
        {
            if (value == null) value = string.Empty;
            value = value.TrimStart();
            if (totalWidth < 0) totalWidth = 0;
            if (value.Length > totalWidth)
                return value.Substring(0, totalWidth);
            return value.PadLeft((totalWidth + value.Length) / 2).PadRight(totalWidth);
        }

        /// <summary>
        /// Sub-title of a kitchen slip: the package type, the POS and who sent it.
        /// </summary>
        public static string PackageSubTitleDescription(string packageType, string posCode, string createdBy)
        {
            return $"{packageType} - POS: {posCode} - {createdBy}";
        }

        public static string NormalizeAccentedChars(this string value)
        {
            string strTxt = value;
            if (strTxt != null)
            {
                Dictionary<char, char[]> accentedChars = new Dictionary<char, char[]>();
                accentedChars.Add('a', new char[] { '\x00E0', '\x00E1', '\x00E4', '\x00E2', '\x00e3' });
                accentedChars.Add('A', new char[] { '\x00C0', '\x00C1', '\x00C4', '\x00C2', '\x00C3' });
                accentedChars.Add('c', new char[] { '\x00E7' });
                accentedChars.Add('C', new char[] { '\x00C7' });
                accentedChars.Add('e', new char[] { '\x00E8', '\x00E9', '\x00EB', '\x00EA' });
                accentedChars.Add('E', new char[] { '\x00C8', '\x00C9', '\x00CB', '\x00CA' });
                accentedChars.Add('i', new char[] { '\x00EC', '\x00ED', '\x00EF', '\x00EE' });
                accentedChars.Add('I', new char[] { '\x00CC', '\x00CD', '\x00CF', '\x00CE' });
                accentedChars.Add('o', new char[] { '\x00F2', '\x00F3', '\x00F6', '\x00F4', '\x00F5' });
                accentedChars.Add('O', new char[] { '\x00D2', '\x00D3', '\x00D6', '\x00D4', '\x00D5' });
                accentedChars.Add('u', new char[] { '\x00F9', '\x00FA', '\x00FC', '\x00FB' });
                accentedChars.Add('U', new char[] { '\x00D9', '\x00DA', '\x00DC', '\x00DB' });

                foreach (char key in accentedChars.Keys)
                {
                    foreach (char accentedChar in accentedChars[key])
                    {
                        strTxt = strTxt.Replace(accentedChar, key);
                    }
                }
            }
            return strTxt;
        }
    }
}
