/*
 * Holds the fields of a request to mark a range of numbers as unusable. Every field is a string.
 * The constructor fills only the environment, the version and the service name.
 */
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.Enumerados;
using Newtonsoft.Json;

namespace DRABERIX.NFe40.Classes
{
    public class InutilizacaoNFe
    {
        public InutilizacaoNFe(ConfigXml cfg)
        {
            // Yields "1" only when the configured environment is producao. Any other value gives
            // "2".
            Ambiente = cfg.Ambiente == DRABERIX.NFe40.Classes.Enumerados.TipoAmbiente.producao ? "1" : "2";
            Versao = cfg.VersaoDados;
            // Fixed for every instance. UF, Ano, CNPJ, the numbers and the remaining fields stay
            // null until the caller assigns them.
            Servico = "INUTILIZAR";
        }

        public string Versao { get; set; }
        public string Id { get; set; }
        public string Ambiente { get; set; }
        public string Servico { get; set; }
        public string UF { get; set; }
        public string Ano { get; set; }
        public string CNPJ { get; set; }
        public string ModeloNFe { get; set; }
        public string SerieNFe { get; set; }
        public string NrInicial { get; set; }
        public string NrFinal { get; set; }
        public string Justificativa { get; set; }
    }
}
