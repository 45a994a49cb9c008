/*
 * Result of an Nfce cancellation: access key, three XML strings, a message, a Sucesso flag, and a
 * nullable CancelledDate with digest value and authorization protocol.
 */
using System;

namespace Draberix.Fiscal.Application.Model
{
    public class FiscalCancelNfceReturn
    {
        public string ChaveAcesso { get; set; }

        public string XMLEnvio { get; set; }

        public string XMLRetorno { get; set; }

        public string XMLErro { get; set; }

        public string MensagemRetorno { get; set; }

        public bool Sucesso { get; set; }

        public DateTime? CancelledDate { get; set; }

        public string CancelledDigestValue { get; set; }

        public string CancelledAuthorizationProtocol { get; set; }
    }     
}
