/*
 * Holds only the origin, the Simples Nacional operation code and icmsId.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcmsSNSemCredNTImune
    {
        public OrigemMercadoria origemMercadoria;
        public string codigoSituacaoOperacaoSimplesNacional;
        public int icmsId;
    }
}
