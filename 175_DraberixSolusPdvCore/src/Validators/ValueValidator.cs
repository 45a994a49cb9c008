/*
 * Reads a price embedded in a barcode and checks that a unit value lies within (0, 9999999999].
 */
using System;
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class ValueValidator : IValueValidator
    {
        public double FillProductValue(string barcode)
        {
            try
            {
                // Valida Padrão EAN13
                var eanValue = barcode.Length < 13 ? barcode.PadLeft(13, '0') : barcode;
                var integer = eanValue.Substring(7, 3);
                var decimalValue = eanValue.Substring(10, 2);
                return (Convert.ToDouble(integer + "," + decimalValue));
            }
            catch
            {
                // A null, too-short or non-numeric barcode gives 0, which ValueValidation then
                // rejects with 47.
                return 0;
            }
        }

        public MessageModel ValueValidation(double unitaryValue)
        {            
            var message = MessageResult.ReturnMessage(1);
            if (unitaryValue <= 0.00 || unitaryValue > 9999999999)
            {
                message = MessageResult.ReturnMessage(47);
            }
            return message;
        }
    }
}
