/*
 * Holds the folders, configuration file paths, data version (default "2.00") and environment that
 * XmlBase reads and extends when it builds messages.
 */
namespace DRABERIX.NFe2
{
    public class ConfigXml
    {
        public ConfigXml()
        {
            VersaoDados = "2.00";
        }
        public string DirectoryXsd { get; set; }
        public string DirectoryTemplates { get; set; }
        public string PathConfigWS { get; set; }
        public string PathCfgArquivosNFE { get; set; }
        public string VersaoDados { get; set; }
        public EnmTipoAmbiente Ambiente { get; set; }
        public string ArquivosNFe { get; set; }
        public string PathReports { get; set; }
    }
}
