/*
 * Contract that returns a MessageModel from a CST code, a nullable aliquot, an origin code and a
 * flag; the origin is an int here but a string in NcmCfopCestValidation.
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IIcmsValidator
    {
        MessageModel IcmsValidation(string cstIcmsCode, double? icmsAliquot,  int originCstIcmsCode, bool simpleNational);
    }
}
