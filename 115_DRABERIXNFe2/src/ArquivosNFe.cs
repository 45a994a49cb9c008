/*
 * Keeps a list of file entries, each pairing a file type with an XSD path and a template path, and
 * loads or stores that list through the Srl serializer at PathCfg. PathCfg must be set before Open
 * or Save, and getArquivo then finds entries by type.
 */
using System.Collections.Generic;
using Draberix.Serialization;

namespace DRABERIX.NFe2
{
    #region Arquivo NFE
    //Classe que encapsula a classe do arquivo de configuração gerado pela NFE
    public class ArquivosNFE
    {
         /// <summary>
         /// Starts with an empty path and an empty list, so getArquivo can run before Open without
         /// hitting a null list.
         /// </summary>
         public ArquivosNFE()
        {
            this.PathCfg = "";
            this.Arquivos = new List<ArqvNFE>();
        }

        public List<ArqvNFE> Arquivos { get; set; }
        public string PathCfg { get; set; }

        /// <summary>
        /// Scans in list order and returns the first entry whose TipoArquivo matches, so later
        /// duplicates are never returned; with no match it returns a new ArqvNFE rather than null,
        /// and callers must check its fields.
        /// </summary>
        public ArqvNFE getArquivo(EnmTipoArquivo tipo)
        {
            for (int i = 0; i < this.Arquivos.Count; i++)
            {
                if (Arquivos[i].TipoArquivo == tipo)
                {
                    return Arquivos[i];
                }
            }

            return new ArqvNFE();//Retorna um arquivo nulo caso não encontre 
        }

        public void Open()
        {
            try
            {
                // Only the list is taken from the deserialized object, so PathCfg keeps its
                // current value; any failure is swallowed and leaves the current list as it was.
                ArquivosNFE tt = (ArquivosNFE)Srl.Deserialize(PathCfg, typeof(ArquivosNFE));
                this.Arquivos = tt.Arquivos;
            }
            catch
            {
                //nothing
            }
        }

        public void Save()
        {
            Srl.Serialize(PathCfg, this);
        }
    }

    public class ArqvNFE
    {
        /// <summary>
        /// Copies all three properties from a into this instance; a must not be null.
        /// </summary>
        public void Assign(ArqvNFE a)
        {
            this.TipoArquivo = a.TipoArquivo;
            this.ArquivoXSD = a.ArquivoXSD;
            this.ArquivoTemplate = a.ArquivoTemplate;
        }
        public EnmTipoArquivo TipoArquivo { get; set; }
        public string ArquivoXSD { get; set; }
        public string ArquivoTemplate { get; set; }
    }
    #endregion
}
