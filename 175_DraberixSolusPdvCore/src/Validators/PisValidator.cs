/*
 * Checks a PIS CST code. When both a rate and a sale price are given, it also checks the length of
 * a formatted amount chosen by the CST group. A blank CST always ends as 64: directly when a value
 * is missing, or through the final else branch otherwise. Without a rate or a price, a non-blank
 * CST is not compared with any list.
 */
using Draberix.Solus.Pdv.Core.Messages;
using System;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class PisValidator : IPisValidator
    {
        public MessageModel PisValidation(bool simpleNational, string cstPisCode, double? pisAliquot, double? sellPrice)
        {
            var message = MessageResult.ReturnMessage(1);
            var cstNumber = cstPisCode?.Trim();
            
            if (string.IsNullOrEmpty(cstNumber))
            {
                message = MessageResult.ReturnMessage(64);
            }

            if(pisAliquot.HasValue && sellPrice.HasValue)
            {
                string pisBaseValue, pisValue;
                var roundedSellPrice = Math.Round((decimal)sellPrice, 2);
                // "N2" follows the current culture, so group separators count toward the length.
                // In en-US, 1234.5 becomes "1,234.50".
                pisBaseValue = roundedSellPrice.ToString("N2");
                // Example: price 10 and rate 1.65 give 0.165, which is formatted as "0.1650" (6
                // characters) and falls within 5 to 15.
                var result = (sellPrice * (pisAliquot / 100));
                var resultado = Math.Round((decimal)result, 4);
                pisValue = resultado.ToString("N4");

                // CST 01, 02 and 05 check the base length, 03 checks the tax value length, and the
                // listed codes pass unchecked.
                if (cstNumber == "01" || cstNumber == "02" || cstNumber == "05")
                {   
                    if (pisBaseValue.Length >= 3 && pisBaseValue.Length <= 15)
                    {
                        message = MessageResult.ReturnMessage(1);
                    }
                    else
                    {
                        message = MessageResult.ReturnMessage(82);
                    }
                }
                else if (cstNumber == "03")
                {
                    if (pisValue.Length >= 5 && pisValue.Length <= 15)
                    {
                        message = MessageResult.ReturnMessage(1);
                    }
                    else
                    {
                        message = MessageResult.ReturnMessage(81);
                    }
                }
                else if (cstNumber == "04" || cstNumber == "06" || cstNumber == "07" || cstNumber == "08" || cstNumber == "09" || cstNumber == "49" || cstNumber == "99")
                {
                    message = MessageResult.ReturnMessage(1);
                }
                else
                {
                    // This branch also handles a blank or null CST, keeping code 64.
                    message = MessageResult.ReturnMessage(64);
                }
            }
            return message;
        }
    }
}
