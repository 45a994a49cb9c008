/*
 * Validates a product's barcode, description and unit, and normalizes the last two through ref
 * parameters. The description is cut to 120 characters and the unit to 2, while a bad barcode is
 * only reported and left unchanged. All three checks always run, so when several fail, the one
 * checked last wins (45 over 44 over 43).
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    using System.Text.RegularExpressions;

    public class BarcodeDescriptionUnitValidator : IBarcodeDescripitionUnitValidator
    {
        public MessageModel BarcodeDescriptionUnitValidation(ref string barcode, ref string description, ref string unit)
        {
            var message = MessageResult.ReturnMessage(1);
            try
            {
                // Barcode	
                if (string.IsNullOrEmpty(barcode))
                {
                    message = MessageResult.ReturnMessage(43);
                }
                else
                {
                    var regex = new Regex("[^a-zA-Z0-9]");
                    // The pattern matches any character outside ASCII letters and digits. For
                    // example, "789-12" fails, and so does any barcode longer than 60 characters.
                    if (regex.IsMatch(barcode) || barcode.Length > 60)
                    {
                        message = MessageResult.ReturnMessage(43);
                    }
                }

                // Description
                if (string.IsNullOrEmpty(description))
                {
                    message = MessageResult.ReturnMessage(44);
                }
                else if (description.Length > 120)
                {
                    // The cut text reaches the caller through ref, and the result still counts as
                    // success.
                    description = description.Substring(0, 120);
                }

                // Unit
                if (string.IsNullOrEmpty(unit))
                {
                    message = MessageResult.ReturnMessage(45);
                }
                else if (unit.Length > 2)
                {
                    // For example, "UNID" becomes "UN" for the caller.
                    unit = unit.Substring(0, 2);
                }
            }
            catch
            {
                // Any unexpected exception turns into code 0 and replaces any earlier failure
                // code.
                message = MessageResult.ReturnMessage(0);
            }

            return message;
        }
    }
}
