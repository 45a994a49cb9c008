/*
 * Holds the values of a cancellation request for one NF-e, filled once from a ConfigXml and the
 * caller's protocol, justification and access key; XmlCancelamento.AddCancelamento registers an
 * instance under both cancNFe and infCanc.
 */
namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Classe do serviço de cancelamento nf-e
    /// </summary>
    public class CancelamentoNFe
    {
        public CancelamentoNFe(ConfigXml cfg, string aProtocolo, string aJustificativa, string chaveAcesso)
        {
            Versao = cfg.VersaoDados;
            // producao maps to "1"; every other environment is sent as "2".
            Ambiente = cfg.Ambiente == Enumerados.TipoAmbiente.producao ? "1" : "2";
            Servico = "CANCELAR";
            Protocolo = aProtocolo;
            Justificativa = aJustificativa;
            ChaveNFe = chaveAcesso;
            // Id is built from the key only here, so changing ChaveNFe later leaves Id as it was;
            // a null key gives just "ID".
            Id = "ID" + ChaveNFe;
        }

        #region Propriedades
        public string Id { get; set; }
        public string Versao { get; set; }
        public string Ambiente { get; set; }
        public string Servico { get; set; }
        public string ChaveNFe { get; set; }
        public string Protocolo { get; set; }
        public string Justificativa { get; set; }
        #endregion
    }
}
