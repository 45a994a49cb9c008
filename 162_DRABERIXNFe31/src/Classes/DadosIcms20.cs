/*
 * ICMS fields with a base reduction: the reduction percentage, base, rate and value, plus the
 * desonerated value and a nullable MotivoDesoneracaoIcms that stays null unless a reason is
 * assigned.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms20
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public int modalidadeBaseCalculo;
        public string pctReducaoBC;
        public string vlrBaseCalculo;
        public string aliquotaImposto;
        public string vlrIcms;
        public string vlrIcmsDesonerado;
        public MotivoDesoneracaoIcms? motivoDesoneracaoIcms;
        public int icmsId;
    }
}
