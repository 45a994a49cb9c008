/*
 * Contract with the same parameter shape as ConfinsValidation, returning a MessageModel.
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IPisValidator
    {
        MessageModel PisValidation(bool simpleNational, string cstPisCode, double? pisAliquot, double? sellPrice);
    }
}
