using System.Collections.Generic;
using System.Xml.Serialization;
using DRABERIX.NFe40.Classes.Enumerados;
using System.Xml;
using Draberix.Serialization;

using Classes = DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe31
{
    /// <summary>
    /// Classe que gerencio os arquivos de Esquemas e Templates XML para o bom funcionamento do componente NFe31
    /// </summary>
    public class ArquivosNFE
    {
        public ArquivosNFE()
        {
            this.PathCfg = "";
            this.Arquivos = new List<ArqvNFE>();
        }
        /// <summary>
        /// Caminho do arquivo de configurações ConfigFiles.xml
        /// </summary>
        public string PathCfg { get; set; }

        /// <summary>
        /// Lista de arquivos
        /// </summary>
        public List<ArqvNFE> Arquivos { get; set; }

        /// <summary>
        /// Retorna o esquema de um arquivo pelo seu tipo
        /// </summary>
        /// <param name="tipo"></param>
        /// <returns></returns>
        public ArqvNFE getArquivo(TipoArquivo tipo)
        {
            // Linear scan. If types repeat, the first matching entry wins. With no match, an empty
            // ArqvNFE is returned, never null.
            for (int i = 0; i < this.Arquivos.Count; i = i + 1)
            {
                if (this.Arquivos[i].TipoArquivo == tipo)
                {
                    return this.Arquivos[i];
                }
            }

            //Retorna vazio caso não exist.
            return new ArqvNFE();
        }

       /// <summary>
        /// Abrir dados do arquivo
       /// </summary>
        public void Open()
        {
            // Any read or parse failure is swallowed and leaves Arquivos as it was. This includes
            // a file that does not deserialize to ArquivosNFE.
            try
            {
                // Only Arquivos is taken from the file. PathCfg keeps its current value.
                ArquivosNFE nfe = Srl.Deserialize(this.PathCfg, typeof(ArquivosNFE)) as ArquivosNFE;
                this.Arquivos = nfe.Arquivos;
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Salvar dados no Xml
        /// </summary>
        public void Save()
        {
            // Writes this object to the file named by PathCfg. Unlike Open, exceptions are not
            // caught here.
            Srl.Serialize(this.PathCfg, this);
        }
    }
}
