/*
 * Holds only the origin, the code, and the retained ST base and value as strings, plus icmsId.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms60
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public string vlrBaseCalculoSTRetido;
        public string vlrSTRetido;
        public int icmsId;
    }
}
