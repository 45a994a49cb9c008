/*
 * Builds the nfeCabecMsg header message. cabecMsg takes the data version from the configuration
 * and a UF, and AddCabecalho adds it as a row to the XmlBase data set.
 */
namespace DRABERIX.NFe2
{
    public class XmlCabecalho : XmlBase
    {
        #region Class...
        public class cabecMsg
        {
            public cabecMsg(ConfigXml cfg)
            {
                VersaoDados = cfg.VersaoDados;
            }
            #region Getters/Setters...
            public string VersaoDados { get; set; }
            public string UF { get; set; }
            #endregion
        }
        #endregion

        #region Construtores...
        public XmlCabecalho(ConfigXml cfg)
            : base(cfg, EnmTipoArquivo.Cabecalho)
        {
            // Empty because a header has no reply element for Retorno to read.
            ReturnTable = "";
        }
        #endregion

        #region Public...
        public void AddCabecalho(XmlCabecalho.cabecMsg cab)
        {
            base.Add("nfeCabecMsg", cab);
        } 
        #endregion
    }
}
