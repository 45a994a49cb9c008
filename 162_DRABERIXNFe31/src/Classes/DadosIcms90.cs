/*
 * Holds the same kinds of values as DadosIcms70, but several names are spelled differently
 * (aliquotaImposto, vlrICMS, vlrIcmsDesonerado, motivoDesoneracaoIcms). Code that copies between
 * the two must map these fields one by one.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms90
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string vlrBaseCalculo;
        public string pctReducaoBC;
        public string aliquotaImposto;
        public string vlrICMS;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string vlrIcmsDesonerado;    
        public MotivoDesoneracaoIcms? motivoDesoneracaoIcms;
        public int icmsId;
    }
}
