/*
 * Reads results out of a SEFAZ response: XmlRetorno finds one node and returns its children's
 * contents by name, and XmlBase.Retorno turns those values into a SitRetorno.
 */
using DRABERIX.NFe40.Classes.Enumerados;
using System.Xml;
using System.Xml.Serialization;

namespace DRABERIX.NFe40
{
    public class XmlRetorno
    {
        #region Instancias
        private XmlNodeList nodes { get; set; }
        #endregion

        #region Construtores
        public XmlRetorno(XmlDocument docXml, string NodePrincipal)
        {
            CarregaNodes(docXml, NodePrincipal);
        }

        public XmlRetorno(XmlNodeList xmlNode, string NodeParaEncontrar)
        {
            CarregaNodes(xmlNode, NodeParaEncontrar);
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// Looks only at the document's direct children; if several match, the last one wins, and
        /// with no match nodes stays null.
        /// </summary>
        private void CarregaNodes(XmlDocument xml, string NodePrincipal)
        {
            for (int i = 0; i < xml.ChildNodes.Count; i++)
            {
                if (xml.ChildNodes[i].Name == NodePrincipal)
                {
                    nodes = xml.ChildNodes[i].ChildNodes;
                }
            }
        }

        /// <summary>
        /// Depth-first: children are searched before the node itself, and the return ends only the
        /// current level, so outer loops keep scanning and a later match replaces nodes.
        /// </summary>
        private void CarregaNodes(XmlNodeList xmlNode, string NodeParaEncontrar)
        {
            for (int i = 0; i < xmlNode.Count; i++)
            {
                if (xmlNode[i].ChildNodes.Count > 0)
                    CarregaNodes(xmlNode[i].ChildNodes, NodeParaEncontrar);
                
                if (xmlNode[i].Name == NodeParaEncontrar)
                {
                    nodes = xmlNode[i].ChildNodes;
                    return;
                }
            }
        }
        #endregion

        #region Metodos Públicos
        /// <summary>
        /// Returns InnerXml of the first child with that name, so nested markup comes along; when
        /// nodes is null, i &lt; null is false, the loop never runs, and "" is returned, as for a
        /// missing name.
        /// </summary>
        public string getValue(string NodeName)
        {
            for (int i = 0; i < nodes?.Count; i++)
            {
                if (nodes[i].Name == NodeName)
                {
                    return nodes[i].InnerXml;
                }
            }

            return "";
        }
        #endregion
    }

    /// <summary>
    /// Transacao is true for cStat 100 to 112 unless the protocol code is 696; for a 104 reception
    /// answer CodRetorno holds the infProt code.
    /// </summary>
    public class SitRetorno
    {
        public SitRetorno(bool Trans, int Cod, string Text, TipoArquivo TipoTransacao, int IdNota)
        {
            this.Transacao = Trans;
            CodRetorno = Cod;
            Descricao = Text;
            this.TipoTransacao = TipoTransacao;
            this.IdNota = IdNota;
        }

        public bool Transacao { get; set; }

        public int CodRetorno { get; set; }

        public string Descricao { get; set; }

        public int IdNota { get; set; }

        public TipoArquivo TipoTransacao { get; set; }
    }
}
