/*
 * Builds the service status query: the base constructor loads the StatusServico schema and
 * template, and AddStatus fills the consStatServ table, whose response is read from
 * retConsStatServ.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe40
{
    public class XmlStatus : XmlBase
    {
        public XmlStatus(ConfigXml cfg)
            : base(cfg, TipoArquivo.StatusServico)
        {
            ReturnTable = "retConsStatServ";
        }

        public void AddStatus(consStatServ sts)
        {
            Add("consStatServ", sts);
        }

        public class consStatServ
        {
            public consStatServ(ConfigXml cfg, string aUF)
            {
                // Production maps to "1"; any other environment maps to "2".
                Ambiente = cfg.Ambiente == TipoAmbiente.producao ?  "1" : "2";
                UF = aUF;
                // Read when constructed, so create after XmlStatus, whose base constructor may set
                // the version from the schema name.
                Versao = cfg.VersaoDados;
                Servico = "STATUS";
            }
            
            public string Ambiente { get; set; }

            public string UF { get; set; }

            public string Servico { get; set; }

            public string Versao { get; set; }
        }
    }
}
