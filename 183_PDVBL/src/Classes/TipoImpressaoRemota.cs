/*
 * Holds two print-type settings and saves or loads them through XML helper calls on one fixed
 * file.
 */
using Draberix.Framework.IO;

namespace PDV.BL.Classes
{
    public class TipoImpressaoRemota
    {
        public string TipoImpressaoLista { get; set; }
        public string TipoImpressaoTransferencia { get; set; }

        /// <summary>
        /// The file name is appended directly to the returned path, so that path must already end
        /// with a separator.
        /// </summary>
        string filename = DirectoryHelper.GetCurrentDirectoryPath() + "TipoImpressao.xml";
        public TipoImpressaoRemota()
        {
            TipoImpressaoLista = string.Empty;
            TipoImpressaoTransferencia = string.Empty;
        }

        public void Salvar()
        {
             XmlFileHelper.TrySerialize(this.filename, this);
        }

        /// <summary>
        /// On a null result the current values, empty after construction, are kept; otherwise both
        /// settings are copied into this instance.
        /// </summary>
        public void Carregar()
        {
            TipoImpressaoRemota lista = XmlFileHelper.TryDeserialize<TipoImpressaoRemota>(this.filename);
            if (lista != null)
            {
                this.TipoImpressaoLista = lista.TipoImpressaoLista;
                this.TipoImpressaoTransferencia = lista.TipoImpressaoTransferencia;
            }
          
        }
    }
}
