/*
 * Contract that returns a MessageModel; its three parameters are passed by ref, so an
 * implementation can replace the caller's barcode, description and unit values.
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IBarcodeDescripitionUnitValidator
    {
        MessageModel BarcodeDescriptionUnitValidation(ref string barcode, ref string description, ref string unit);
    }
}
