/*
 * Accepts a GTIN only if it has 8, 12, 13 or 14 characters, starts with 789 or 790, and its last
 * digit matches the computed check digit. The method returns the barcode itself when it passes and
 * null otherwise.
 */
using System;

namespace Draberix.Fiscal.Core.Validators
{
    public static class GtinValidator
    {
        public static string GtinValidation(string barcode)
        {
            if (barcode.Length == 8 || barcode.Length == 12 || barcode.Length == 13 || barcode.Length == 14)
            {
                var gs1 = barcode.Substring(0, 3);
                if (gs1 == "789" || gs1 == "790")
                {
                    if (VerificationDigitValidation(barcode))
                    {
                        return barcode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 8, 12, 13 and 14 character codes set weights; other lengths leave them zero, so the
        /// computed digit is always 0.
        /// </summary>
        public static bool VerificationDigitValidation(string barcode)
        {
            if (string.IsNullOrEmpty(barcode))
            {
                return false;
            }

            // The last character is the check digit; the rest is the payload that gets weighted.
            var value = barcode.Substring(0, barcode.Length - 1);
            var checkDigit = barcode.Substring(barcode.Length - 1, 1);


            var qtdCar = 0;
            var mfat = 0;
            var mmfat = 0;
            var mult = 0;
            var soma = 0;

            // Payloads of 7, 11 or 13 digits weight even positions by 3 and odd ones by 1, while
            // 12-digit payloads reverse the weights. For example, "7891234" gives
            // 3×(7+9+2+4)+(8+1+3)=78, so the digit is 10−8=2 and "78912342" passes.
            switch (value.Length)
            {
                case 7:
                case 11:
                case 13:
                    qtdCar = value.Length;
                    mfat = 3;
                    mmfat = 1;
                    break;
                case 12:
                    qtdCar = 12;
                    mfat = 1;
                    mmfat = 3;
                    break;
            }

            for (var i = 0; i <= qtdCar - 1; i++)
            {
                // A non-digit character makes Convert.ToInt32 throw FormatException.
                var valor = Convert.ToInt32(value.Substring(i, 1));
                if (i % 2 == 0)
                {
                    soma += valor;
                }
                else
                {
                    mult += valor;
                }
            }

            var sTemp = Convert.ToString(soma * mfat + mult * mmfat);
            // Only the last digit of the weighted sum is used; the subtraction turns 0 into 10,
            // which is then mapped to "0".
            var digito = Convert.ToInt32(sTemp.Substring(sTemp.Length - 1, 1));

            var res = Convert.ToString(10 - digito);
            if (res == "10")
            {
                res = "0";
            }

            // The comparison is on strings, so the check character must be that exact digit.
            return res == checkDigit;
        }
    }
}
