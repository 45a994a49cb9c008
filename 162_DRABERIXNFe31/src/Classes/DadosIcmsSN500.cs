/*
 * The origin, the operation code, and the retained ST base and value as strings, plus icmsId, in
 * the same shape as DadosIcms60.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcmsSN500
    {
        public OrigemMercadoria origemMercadoria;
        public string codSituacaoOperacaoSimplesNacional;
        public string vlrBCSTRetido;
        public string vlrSTRetido;
        public int icmsId;
    }
}
