/*
 * Contract that returns a MessageModel from the simpleNational flag, a CST code, and an aliquot
 * and sell price that are both nullable.
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IConfinsValidator
    {
        MessageModel ConfinsValidation(bool simpleNational, string cstCofinsCode, double? cofinsAliquot, double? sellPrice);
    }
}
