/*
 * Stores the NFC-e authorisation data of a sale and, in a separate class, the issuer's details.
 * Both carry IdPDVVendaCF as a long to tie them to the sale, and Emitente is null until assigned.
 */
using System;

namespace PDV.BL.Classes
{
    public class ArqPdvCfNFCe
    {
        public long IdPDVVendaCF { get; set; }
        public int Numero { get; set; }
        public int Serie { get; set; }
        public string ChaveAcesso { get; set; }
        public string ProtocoloAutorizacao { get; set; }
        public DateTime DataHoraAutorizacao { get; set; }
        public int Ambiente { get; set; }
        public string VersaoAplicSefaz { get; set; }
        public int QtdeItens { get; set; }
        public decimal VlrBaseIcms { get; set; }
        public decimal VlrIcmsDeson { get; set; }
        public decimal VlrBaseIcmsSt { get; set; }
        public decimal VlrIcmsSt { get; set; }
        public string EnderecoDestinatario { get; set; }
        public ArqPdvCfNFCeEmitente Emitente { get; set; }
        /// <summary>
        /// A char, so an unset Status is '\0'; the class defines no allowed values.
        /// </summary>
        public char Status { get; set; }
    }

    public class ArqPdvCfNFCeEmitente
    {
        public long IdPDVVendaCF { get; set; }
        public string RazaoSocial { get; set; }
        public string Cnpj { get; set; }
        public string Ie { get; set; }
        public string EnderecoCompleto { get; set; }
    }
}
