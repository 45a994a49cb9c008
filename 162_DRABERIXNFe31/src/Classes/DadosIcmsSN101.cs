/*
 * Simples Nacional 101 fields: the origin, the operation code, and the credit rate and credit
 * value as strings, plus icmsId.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcmsSN101
    {
        public OrigemMercadoria origemMercadoria;
        public string codigoSituacaoOperacaoSimplesNacional;
        public string aliqCalculoCreditoSimplesNacional;
        public string vlrCreditoSimplesNacional;
        public int icmsId;
    }
}
