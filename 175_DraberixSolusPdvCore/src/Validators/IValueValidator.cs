/*
 * Contract that pairs a MessageModel check of a unitary value with a method that returns a double
 * for a barcode.
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IValueValidator
    {
        MessageModel ValueValidation(double unitaryValue);
        double FillProductValue(string barcode);
    }
}
