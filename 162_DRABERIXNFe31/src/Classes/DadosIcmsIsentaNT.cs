using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    /// <summary>
    /// Dados do Grupo - Tributação do ICMS Isenta / Não tributada / Suspensão
    /// </summary>
    public class DadosIcmsIsentaNT
    {
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoIcms;
        public string vlrIcms;
        /// <summary>
        /// One class fills the icms40_41_50 slot and is always written as ICMS40.
        /// </summary>
        public MotivoDesoneracaoIcms? motivoDesoneracao;
        public int icmsId;
    }
}
