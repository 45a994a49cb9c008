/*
 * Strips diacritics by decomposing the text to FormD, dropping the combining marks and recomposing
 * to FormC; the second method then keeps only letters, digits and whitespace, and both return null
 * or empty input unchanged.
 */
using System.Globalization;
using System.Linq;
using System.Text;

namespace Draberix.Solus.Pdv.Core.Helpers
{
    public class StringHelper : IStringHelper
    {
        public string NormalizeAccentedChars(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            var decomposed = value.Normalize(NormalizationForm.FormD);
            return new string(decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray())
                .Normalize(NormalizationForm.FormC);
        }

        public string NormalizeAccentedAndSpecialChars(string value)
        {
            var plain = NormalizeAccentedChars(value);
            // Example: "Pão-de-Açúcar!" becomes "Pao-de-Acucar!" and then "PaodeAcucar".
            return plain == null ? null : new string(plain.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)).ToArray());
        }
    }
}
