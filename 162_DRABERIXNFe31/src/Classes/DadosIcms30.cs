/*
 * Has no own base, rate or ICMS value. It carries one modality, then the ST margin, reduction,
 * base, rate and value, plus the desonerated value and a nullable reason.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms30
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string pctMargemValorAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public string vlrICMSDesonerado;
        public MotivoDesoneracaoIcms? motivoDesoneracaoIcms;
        public int icmsId;
    }
}
