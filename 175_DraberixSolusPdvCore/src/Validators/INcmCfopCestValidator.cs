/*
 * Contract that returns a MessageModel from NCM, CFOP, origin and CEST strings plus the isNfce
 * flag.
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface INcmCfopCestValidator
    {
        MessageModel NcmCfopCestValidation(string ncm, string cfop, string originCstIcmsCode, string cestCode, bool isNfce);
    }
}
