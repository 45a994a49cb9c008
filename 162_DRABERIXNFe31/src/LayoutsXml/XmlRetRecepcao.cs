using DRABERIX.NFe31.Classes;
using DRABERIX.NFe31.Classes.Enumerados;

namespace DRABERIX.NFe31.LayoutsXml
{
    /// <summary>
    /// Builds the receipt-status query. Replies are read under retConsReciNFe.
    /// </summary>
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
                // Any environment other than production maps to "2".
                Ambiente = cfg.Ambiente == TipoAmbiente.producao ? "1" : "2";
                NrRecibo = aNrRecibo;
            }
            public string Versao { get; set; }
            public string Ambiente { get; set; }
            public string NrRecibo { get; set; }
        }
    }
}
