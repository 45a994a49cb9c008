/*
 * Reads values out of a reply XML document. XmlRetorno locates a named element and keeps its child
 * nodes; getValue then returns one child's content wrapped in ConvertValue, or an empty value when
 * the child is absent. SitRetorno carries the outcome built from such values: the success flag,
 * status code, text, transaction type and note id.
 */
using System.Xml;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    public class XmlRetorno
    {
        #region Construtores...
        /// <summary>
        /// Looks only at the document's top-level children; with no match, nodes stays null and
        /// getValue throws.
        /// </summary>
        public XmlRetorno(XmlDocument docXml, string NodePrincipal)
        {
            CarregaNodes(docXml, NodePrincipal);
        }
        public XmlRetorno(XmlNodeList xmlNode, string NodeParaEncontrar)
        {
            CarregaNodes(xmlNode, NodeParaEncontrar);
        }
        #endregion

        #region Propriedades...
        private XmlNodeList nodes { get; set; }
        #endregion

        #region Métodos...
        private void CarregaNodes(XmlDocument xml, string NodePrincipal)
        {
            for (int a=0; a < xml.ChildNodes.Count; a++)
            {
                if (xml.ChildNodes[a].Name == NodePrincipal)
                {
                    nodes = xml.ChildNodes[a].ChildNodes;
                }
            }
        }
        /// <summary>
        /// Searches depth-first, visiting children before the node itself. A return only ends the
        /// current level, so a match found later in the walk overwrites an earlier one, and a
        /// matching node overrides matches found inside it.
        /// </summary>
        private void CarregaNodes(XmlNodeList xmlNode, string NodeParaEncontrar)
        {
            for (int a = 0; a < xmlNode.Count; a++)
            {
                if (xmlNode[a].ChildNodes.Count > 0)
                {
                    this.CarregaNodes(xmlNode[a].ChildNodes, NodeParaEncontrar);
                }
                if (xmlNode[a].Name == NodeParaEncontrar)
                {
                    nodes = xmlNode[a].ChildNodes;
                    return;
                }
            }
        }
        #endregion

        #region Public...
        /// <summary>
        /// Uses the first child with that name and its InnerXml, so any nested markup is kept in
        /// the value.
        /// </summary>
        public ConvertValue getValue(string NodeName)
        {
            for (int a = 0; a < nodes.Count; a++)
            {
                if (nodes[a].Name == NodeName)
                {
                    return new ConvertValue(nodes[a].InnerXml);
                }
            }
            return new ConvertValue("");
        } 
        #endregion
    }

    public class SitRetorno
    {
        #region Construtores...
        public SitRetorno(bool Trans, int Cod, string Text, EnmTipoArquivo TipoTransacao, int IdNota)
        {
            Transacao = Trans;
            CodRetorno = Cod;
            Descricao = Text;
            this.TipoTransacao = TipoTransacao;
            this.IdNota = IdNota;
        } 
        #endregion

        #region Propriedades...
        public bool Transacao { get; set; }
        public int CodRetorno { get; set; }
        public string Descricao { get; set; }
        public int IdNota { get; set; }
        public EnmTipoArquivo TipoTransacao { get; set; }
        #endregion
    }
}
