using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe40
{
    /// <summary>
    /// Configurações genéricas para acessar os métodos das classes de serviços
    /// </summary>    
    public class ConfigXml
    {
        /// <summary>
        /// Only VersaoDados gets a default; every path property must be set before an XmlBase is
        /// built, or its constructor fails on a null path.
        /// </summary>
        public ConfigXml()
        {
            // Default used until XmlBase reads the version from the schema file name; if that
            // parse fails this value stays.
            VersaoDados = "4.00";
        }

        /// <summary>
        /// Nome do certificado que sera utilizado, salvo dentro do repositorio local DRABERIX dentro da pasta de certificados
        /// </summary>
        public string NomeCertificado { get; set; }

        /// <summary>
        /// Diretorio onde estão localizados os arquivos xsd
        /// Projeto: DRABERIX.NFe4.0
        /// Arquivos: todos os *.xsd dentro da pasta schemas
        /// </summary>
        public string DirectoryXsd { get; set; }

        /// <summary>
        /// Diretorio onde estão localizados os templates necessários para geração do xml
        /// Projeto: DRABERIX.NFe4.0
        /// Arquivos: todos os *.XML dentro da pasta templates
        /// </summary>
        public string DirectoryTemplates { get; set; }

        /// <summary>
        /// Diretorio do arquivo de configurações dos ws
        /// Projeto: DRABERIX.NFe4.0
        /// Arquivos: ws_ProducaoXml.xsd
        /// </summary>
        public string PathConfigWS { get; set; }

        /// <summary>
        /// Diretorio do arquivo de configurações da nfe para os modelos de xml
        /// Projeto: DRABERIX.NFe4.0
        /// Arquivos: ArquivosNFe.xml
        /// </summary>
        public string PathCfgArquivosNFE { get; set; }

        /// <summary>
        /// Versao atual da NFe, preenchida de acordo com os xsd
        /// </summary>
        public string VersaoDados { get; set; }

        /// <summary>
        /// Tipo de ambiente que será emitida a NFe
        /// </summary>
        public TipoAmbiente Ambiente { get; set; }

        /// <summary>
        /// Not read by any of the classes shown here.
        /// </summary>
        public string ArquivosNFe { get; set; }

        public string PathReports { get; set; }

    }
}
