/*
 * Carries the data of a cancellation request. The constructor takes the data version from cfg and
 * maps the environment to "1" for producao or "2" for any other value. It fixes Servico to
 * "CANCELAR" and builds Id as "ID" plus the access key.
 */
namespace DRABERIX.NFe31.Classes
{
    public class CancelamentoNFe
    {
        public CancelamentoNFe(ConfigXml cfg, string aProtocolo, string aJustificativa, string chaveAcesso)
        {
            Versao = cfg.VersaoDados;
            Ambiente = cfg.Ambiente == Enumerados.TipoAmbiente.producao ? "1" : "2";
            Servico = "CANCELAR";

            Protocolo = aProtocolo;
            Justificativa = aJustificativa;
            ChaveNFe = chaveAcesso;

            Id = "ID" + ChaveNFe;
        }
        public string Id { get; set; }
        public string Versao { get; set; }
        public string Ambiente { get; set; }
        public string Servico { get; set; }
        public string ChaveNFe { get; set; }
        public string Protocolo { get; set; }
        public string Justificativa { get; set; }
    }
}
