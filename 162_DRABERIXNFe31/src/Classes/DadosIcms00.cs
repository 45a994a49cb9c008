/*
 * ICMS 00 fields: origin as OrigemMercadoria, the base modality as an int, and the base, rate and
 * value as strings, plus icmsId.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms00
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoICMS;
        public int modalidadeBaseCalculo;
        public string vlrBaseCalculo;
        public string aliqImposto;
        public string vlrIcms;
        public int icmsId;
    }
}
