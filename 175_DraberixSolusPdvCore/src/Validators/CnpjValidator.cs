/*
 * Keeps only the digits of the input and rejects anything that is not 14 long or is one repeated
 * digit. It then recomputes both check digits with weighted sums modulo 11; the second sum also
 * covers the first check digit.
 */
using System;
using System.Linq;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class CnpjValidator : ICnpjValidator
    {
        /// <summary>
        /// Checks the two check digits of a CNPJ (14 digits; dots, slash and dash are ignored).
        /// </summary>
        public bool Validate(string cnpj)
        {
            var digits = new string((cnpj ?? string.Empty).Where(char.IsDigit).ToArray());
            if (digits.Length != 14 || digits.Distinct().Count() == 1)
                return false;

            int[] multiplicador1 = { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            return digits[12] - '0' == CheckDigit(digits, multiplicador1) && digits[13] - '0' == CheckDigit(digits, multiplicador2);
        }

        private static int CheckDigit(string digits, int[] multiplicador)
        {
            var resto = multiplicador.Select((m, i) => (digits[i] - '0') * m).Sum() % 11;
            // A remainder of 0 or 1 gives check digit 0, otherwise 11 minus the remainder, so a
            // remainder of 3 gives 8.
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
