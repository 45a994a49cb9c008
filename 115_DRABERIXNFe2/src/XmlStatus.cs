/*
 * Builds the consStatServ service status query on XmlBase, and reads the reply from the
 * retConsStatServ element. Each query takes its environment and version from the configuration,
 * and the service is always STATUS.
 */
namespace DRABERIX.NFe2
{
    public class XmlStatus : XmlBase
    {
        #region Class...
        public class consStatServ
        {
            public consStatServ(ConfigXml cfg, string aUF)
            {
                // PRODUCAO becomes "1"; any other environment becomes "2".
                Ambiente = (cfg.Ambiente == EnmTipoAmbiente.PRODUCAO ? "1" : "2");
                UF = aUF;
                Versao = cfg.VersaoDados;
                Servico = "STATUS";
            }
            #region Getters/Setters...
            public string Ambiente { get; set; }
            public string UF { get; set; }
            public string Servico { get; set; }
            public string Versao { get; set; }
            #endregion
        }
        #endregion

        #region Construtores...
        public XmlStatus(ConfigXml cfg)
            : base(cfg, EnmTipoArquivo.StatusServico)
        {
            ReturnTable = "retConsStatServ";
        }
        #endregion

        #region Public...
        public void AddStatus(XmlStatus.consStatServ sts)
        {
            base.Add("consStatServ", sts);
        } 

        #endregion
    }
}
