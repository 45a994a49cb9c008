/*
 * Finds a set of XML child nodes once, in the constructor, and then answers queries against that
 * set. Either constructor stores the ChildNodes of a matching element in the private nodes
 * property, and getChildList reads the inner XML of the children of elements with a given name. If
 * nothing matches, nodes stays null and getChildList fails on nodes.Count.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Draberix.ElsaVo.Business
{
    class XmlRetorno
    {
        public XmlRetorno(XmlDocument docXml, string NodePrincipal)
        {
            CarregaNodes(docXml, NodePrincipal);
        }

        public XmlRetorno(XmlNodeList xmlNode, string NodeParaEncontrar)
        {
            CarregaNodes(xmlNode, NodeParaEncontrar);
        }

        private XmlNodeList nodes { get; set;}

        /// <summary>
        /// Looks only at the document's direct children, so only the root element's name can match;
        /// there is no break, so the last match wins.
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
        /// Depth-first: it recurses into the children before testing the node itself, and return
        /// ends only the current level, so later matches overwrite earlier ones. For
        /// &lt;a&gt;&lt;b/&gt;&lt;/a&gt; searching "b", the recursion sets nodes to b's children,
        /// and the loop over a continues.
        /// </summary>
        private void CarregaNodes(XmlNodeList xmlNode, string NodeParaEncontrar)
        {
            for (int i = 0; i < xmlNode.Count; i++)
            {
                if (xmlNode[i].ChildNodes.Count > 0)
                {
                    CarregaNodes(xmlNode[i].ChildNodes, NodeParaEncontrar);
                }
                if (xmlNode[i].Name == NodeParaEncontrar)
                {
                    nodes = xmlNode[i].ChildNodes;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns an empty list when no element is named pai; children of several matching
        /// elements are appended in document order, as InnerXml, so nested markup is kept.
        /// </summary>
        public List<String> getChildList(String pai)
        {
            List<String> retorno = new List<string>();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Name == pai)
                {
                    XmlNodeList xmlFilho = nodes[i].ChildNodes;
                    for (int j = 0; j < xmlFilho.Count; j++)
                    {
                        retorno.Add(xmlFilho[j].InnerXml.ToString());
                    }
                }

            }
            return retorno;
        }

    }
}
