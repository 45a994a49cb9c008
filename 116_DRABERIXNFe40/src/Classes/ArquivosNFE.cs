/*
 * Keeps a list of ArqvNFE entries, each pairing a file type with a schema path and a template
 * path. Open and Save read and write the whole object at PathCfg through Srl. getArquivo looks an
 * entry up by type.
 */
using System.Collections.Generic;
using Draberix.Serialization;

namespace DRABERIX.NFe40.Classes
{
    public class ArquivosNFE
    {
        public ArquivosNFE()
        {
            PathCfg = "";
            Arquivos = new List<ArqvNFE>();
        }

        public List<ArqvNFE> Arquivos { get; set; }
        public string PathCfg { get; set; }

        /// <summary>
        /// Scans in list order and returns the first entry whose TipoArquivo matches. With no match
        /// it returns a new empty ArqvNFE rather than null: both paths are null and TipoArquivo has
        /// the enum's default value.
        /// </summary>
        public ArqvNFE getArquivo(Enumerados.TipoArquivo tipo)
        {
            for (int i = 0; i < Arquivos.Count; i++)
            {
                if (Arquivos[i].TipoArquivo == tipo)
                {
                    return Arquivos[i];
                }
            }
            return new ArqvNFE();
        }

        /// <summary>
        /// Only Arquivos is taken from the file; PathCfg keeps its current value.
        /// </summary>
        public void Open()
        {
            // Any failure is swallowed, so a missing or unreadable file leaves the current list
            // unchanged.
            try
            {
                ArquivosNFE arqs = (ArquivosNFE)Srl.Deserialize(PathCfg, typeof(ArquivosNFE));
                Arquivos = arqs.Arquivos;
            }
            catch
            {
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
        /// Copies the three values one by one, so this instance keeps its own identity.
        /// </summary>
        public void Assign(ArqvNFE a)
        {
            TipoArquivo = a.TipoArquivo;
            ArquivoXSD = a.ArquivoXSD;
            ArquivoTemplate = a.ArquivoTemplate;

        }

        public Enumerados.TipoArquivo TipoArquivo { get; set; }
        public string ArquivoXSD { get; set; }
        public string ArquivoTemplate { get; set; }
    }
}
