/*
 * Nfce result carried in FiscalResult.NfceReturn and accepted by every IFiscalFileService.SaveXml
 * overload. It holds the access key, ProtocoloAut and DataHoraAut, the digest, query URL and QR
 * code, three xml strings and a message. It also has Sucesso, Denegado and Contingencia flags, tax
 * totals, and the receipt number and series.
 */
using System;

namespace Draberix.Fiscal.Application.Model
{
    public class FiscalNfceReturn
    {
        public string ChaveAcesso { get; set; }

        public string ProtocoloAut { get; set; }

        public string DataHoraAut { get; set; }
        public string VerAplicacaoSefaz { get; set; }
        public string DigestValue { get; set; }
        public string UrlConsultaNFCe { get; set; }
        public string QrCode { get; set; }

        public string xmlEnvio { get; set; }

        public string xmlRetorno { get; set; }

        public string xmlErro { get; set; }

        public string MensagemRetorno { get; set; }

        public bool Sucesso { get; set; }

        public bool Denegado { get; set; }

        public bool Contingencia { get; set; }

        public decimal VlrTotalTributos { get; set; }
        public decimal IcmsValue { get; set; }
        public decimal PisValue { get; set; }

        public decimal CofinsValue { get; set; }
        public int NfceReceiptNumber { get; set; }

        public string NfceReceiptSeries { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue, unlike the nullable CancelledDate
        /// below.
        /// </summary>
        public DateTime EmissionDate { get; set; }

        public DateTime? CancelledDate { get; set; }

        public string CancelledDigestValue { get; set; }

        public string CancelledAuthorizationProtocol { get; set; }
    }    
}
