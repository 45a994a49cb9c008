using System.Xml.Serialization;
using DRABERIX.NFe40.Classes.Enumerados;
using System.Xml.Schema;

using Classes = DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe31
{
    ///<summary>
    ////Classe que representa o Arquivo de Configuração
    ///</summary>
    public class ArqvNFE
    {
        /// <summary>
        /// Metodo de atribuicao
        /// </summary>
       /// <param name="a"></param>
        public void Assign(ArqvNFE a)
        {
            // Copies all three properties. An ArqvNFE made with new, as getArquivo returns when no
            // type matches, has null file names and the default TipoArquivo.
            this.TipoArquivo = a.TipoArquivo;
            this.ArquivoXSD = a.ArquivoXSD;
            this.ArquivoTemplate = a.ArquivoTemplate;
        }
        /// <summary>
        /// Descrição do Arquivo de Configuração
        /// </summary>
        public TipoArquivo TipoArquivo { get; set; }

        /// <summary>
        /// Arquivo Esquema XSD
        /// </summary>
        public string ArquivoXSD { get; set; }

        /// <summary>
        /// Arquivo Template XML
        /// </summary>
        public string ArquivoTemplate { get; set; }
    }
}
