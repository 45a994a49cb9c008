/*
 * The ST block of DadosIcmsSN201 without the credit fields. Here the modality is named
 * modalidadeBCST and the margin pctMargemVlrAdicionado.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcmsSNSubsTrib
    {
        public OrigemMercadoria origemMercadoria;
        public string codigoSituacaoOperacaoSimplesNacional;
        public int modalidadeBCST;
        public string pctMargemVlrAdicionado;
        public string pctReducaoBCST;
        public string vlrBCST;
        public string aliqST;
        public string vlrST;
        public int icmsId;
    }
}
