/*
 * Builds the request that asks for the result of a submission by receipt number. consReciNFe takes
 * the data version from cfg, maps the environment to "1" for producao and "2" for anything else,
 * and keeps the receipt. AddStatus passes it to the inherited Add under the consReciNFe tag, and
 * ReturnTable is set to retConsReciNFe.
 */
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.Classes.Enumerados;

using DRABERIX.NFe40;
using Classes = DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe31.LayoutsXml
{
    public class XmlRetRecepcao : XmlBase
    {
        public XmlRetRecepcao(ConfigXml cfg)
            : base(cfg, TipoArquivo.RetRecepcao)
        {
            this.ReturnTable = "retConsReciNFe";
        }

        public void AddStatus(consReciNFe ret)
        {
            this.Add("consReciNFe", ret);
        }
        public class consReciNFe
        {
            public consReciNFe(ConfigXml cfg, string aNrRecibo)
            {
                Versao = cfg.VersaoDados;
                Ambiente = cfg.Ambiente == TipoAmbiente.producao ? "1" : "2";
                NrRecibo = aNrRecibo;
            }
            public string Versao { get; set; }
            public string Ambiente { get; set; }
            public string NrRecibo { get; set; }
        }
    }
}
