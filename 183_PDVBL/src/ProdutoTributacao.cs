/*
 * Holds further ICMS data for a product: the state owing retained ICMS-ST, the own-operation base
 * percentage, and retained and destination ST bases and values. It also holds the exemption
 * reason, the *Sn credit rate and value, and CstPartilha, all without defaults or checks.
 */
using System;

namespace PDV.BL
{
    public class ProdutoTributacao
    {
        public String UfDevidoIcmsRetidoSt { get; set; }

        public Decimal PercBcOperacaoPropria { get; set; }

        public Decimal VlrBcIcmsstRetidoUfRemetente { get; set; }

        public Decimal VlrIcmsstRetidoUfRemetente { get; set; }

        public Int32 MotivoDesoneracaoIcms { get; set; }

        public Decimal VlrBcIcmsstUfDestino { get; set; }

        public Decimal VlrIcmsStUfDestino { get; set; }

        public Decimal AliquotaCreditoIcmsSn { get; set; }

        public Decimal VlrCreditoIcmsSn { get; set; }

        public Int32 CstPartilha { get; set; }
    }
}
