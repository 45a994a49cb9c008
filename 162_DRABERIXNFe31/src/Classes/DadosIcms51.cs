/*
 * ICMS fields with deferral: the reduction, base, rate, the operation's ICMS value, the deferral
 * percentage and value, and a separate vlrICMS, all as strings.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms51
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoICMS;
        public int modalidadeBaseCalculo;
        public string pctReducaoBC;
        public string vlrBaseCalculo;
        public string aliqImposto;
        public string vlrICMSDaOperacao;
        public string percDiferimento;
        public string vlrDiferimento;
        public string vlrICMS;
        public int icmsId;
    }
}
