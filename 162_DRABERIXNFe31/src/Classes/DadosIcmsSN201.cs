/*
 * Combines an ST block (modality, margin, reduction, base, rate and value) with the credit rate
 * and credit value of DadosIcmsSN101, here named aliqCalculoCreditoSimplesNacinal and
 * vlrCreditoIcmsSimplesNacional.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcmsSN201
    {
        public OrigemMercadoria origemMercadoria;
        public string codigoSituacaoOperacaoSimplesNacional;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string aliqCalculoCreditoSimplesNacinal;
        public string vlrCreditoIcmsSimplesNacional;
        public int icmsId;
    }
}
