    /*
     * Configures the base builder for the NF-e sending file with an empty return table and exposes
     * the configured data version.
     */
    using DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe40.LayoutsXml
{
    public class XmlEnviNFe : XmlBase
    {
        #region Construtores

        public XmlEnviNFe(ConfigXml cfg)
            : base(cfg, Classes.Enumerados.TipoArquivo.EnviNFe)
        {
            ReturnTable = "";
        }

        #endregion
        public string getVersao()
        {
            return Config.VersaoDados;
        }
        
    }
}
