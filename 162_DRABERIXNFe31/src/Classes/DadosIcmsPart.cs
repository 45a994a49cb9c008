/*
 * Has the own and ST blocks of DadosIcms90, each with its own modality int, but no desoneration
 * fields. It adds pctDeterminacaoVlrBC and ufST as strings, and its code field is the singular
 * codigoTributacaoICMS.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcmsPart
    {
        public OrigemMercadoria origemMercadoria;
        public string codigoTributacaoICMS;
        public int modalidadeBaseCalculo;
        public string vlrBaseCalculo;
        public string pctReducaoBC;
        public string aliqImposto;
        public string vlrIcms;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string pctDeterminacaoVlrBC;
        public string ufST;
        public int icmsId;
    }
}
