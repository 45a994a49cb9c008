/*
 * Checks a COFINS CST code. When both a rate and a sale price are given, it also checks the length
 * of a formatted amount chosen by the CST group. A blank CST fails at once with 65. Without a rate
 * or a price, the CST is not compared with any list, so any non-blank code passes.
 */
using Draberix.Solus.Pdv.Core.Messages;
using System;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class ConfinsValidator : IConfinsValidator
    {
        public MessageModel ConfinsValidation(bool simpleNational, string cstCofinsCode, double? cofinsAliquot, double? sellPrice)
        {
            var message = MessageResult.ReturnMessage(1);
            // A null code becomes null here rather than throwing.
            var cstNumber = cstCofinsCode?.Trim();
            
            if (string.IsNullOrEmpty(cstNumber))
            {
                message = MessageResult.ReturnMessage(65);
                return message;
            }

            if (cofinsAliquot.HasValue && sellPrice.HasValue)
            {
                string cofinsBaseValue, cofinsValue;
                // "N2" formatting follows the current culture, group separators included. In
                // en-US, 1234.5 becomes "1,234.50", which is 8 characters.
                var roundedSellPrice = Math.Round((decimal)sellPrice, 2);
                cofinsBaseValue = roundedSellPrice.ToString("N2");
                // Example: price 10 and rate 7.6 give 0.76, which is formatted as "0.7600" (6
                // characters) and falls within 5 to 15.
                var result = (sellPrice * (cofinsAliquot / 100));
                var resultado = Math.Round((decimal)result, 4);
                cofinsValue = resultado.ToString("N4");

                // CST 01, 02 and 05 check the base value's length, 03 checks the tax value's
                // length, the listed exempt-style codes pass, and anything else fails with 65.
                if (cstNumber == "01" || cstNumber == "02" || cstNumber == "05")
                {   
                    // Three characters is the shortest form, "0.00"-style values excepted, so very
                    // large prices exceed 15 characters and fail with 85.
                    if (cofinsBaseValue.Length >= 3 && cofinsBaseValue.Length <= 15)
                    {
                        message = MessageResult.ReturnMessage(1);
                    }
                    else
                    {
                        message = MessageResult.ReturnMessage(85);
                    }
                }
                else if (cstNumber == "03")
                {
                    if (cofinsValue.Length >= 5 && cofinsValue.Length <= 15)
                    {
                        message = MessageResult.ReturnMessage(1);
                    }
                    else
                    {
                        message = MessageResult.ReturnMessage(84);
                    }
                }
                else if (cstNumber == "04" || cstNumber == "06" || cstNumber == "07" || cstNumber == "08" || cstNumber == "09" || cstNumber == "49" || cstNumber == "99")
                {
                    message = MessageResult.ReturnMessage(1);
                }
                else
                {
                    message = MessageResult.ReturnMessage(65);
                }
            }
            return message;
        }
    }
}
