/*
 * Combines an own block (modality, base reduction, base, rate and value) with an ST block
 * (modality, margin, reduction, base, rate and value), then adds the desonerated value and a
 * nullable reason.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms70
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string pctReducaoBC;
        public string vlrBaseCalculo;
        public string aliqImposto;
        public string vlrIcms;
        public int modalidadeBaseCalculoSubTrib;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string vlrICMSDesonerado;
        public MotivoDesoneracaoIcms? motivoDesoneracaoICMS;
        public int icmsId;
    }
}
