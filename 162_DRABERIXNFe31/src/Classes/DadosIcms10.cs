/*
 * Pairs the own base, rate and value fields of DadosIcms00 with a separate ST set: its own
 * modality int, the added-value margin, the ST base reduction, and the ST base, rate and value.
 * Every amount is a string.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms10
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string vlrBaseCalculo;
        public string aliqImposto;
        public string vlrICMS;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliquotaST;
        public string vlrST;
        public int icmsId;
    }
}
