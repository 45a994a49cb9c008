/*
 * Validates an XML document against an XSD schema and collects readable messages in the public
 * erros list. Both validation methods build an XmlValidatingReader with the schema registered
 * under the fixed NFe namespace, attach reader_ValidationEventHandler and read to the end, so each
 * schema violation calls the handler as the reader passes it. The handler asks FindCaminho for a
 * slash path from the root to the failing element, with det or prod ancestors numbered by
 * position, and uses the reader's current name when no path comes back. Only validaXML loads the
 * shared docXML that FindCaminho re-parses. Messages from successive calls accumulate in erros
 * until a new instance is made.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace DRABERIX.NFe2.CLASSES
{
    public class ValidaXml
    {
        /// <summary>
        /// Each schema violation adds two entries here, a location line and a description line, and
        /// each caught exception adds one; only the constructor clears the list.
        /// </summary>
        public List<string> erros = new List<string>();
        /// <summary>
        /// Filled only by validaXML; the validation handler passes its InnerXml to FindCaminho for
        /// both validation methods.
        /// </summary>
        XmlDocument docXML = new XmlDocument();
        public ValidaXml()
        {
            erros.Clear();
            docXML = new XmlDocument();
        }

        /// <summary>
        /// A parse or schema load failure is recorded in erros with its description, so the
        /// caller does not see an empty list.
        /// </summary>
        public void validaXML(string conteudoXmlArquivo, string _schema)
        {
            try
            {
                docXML.XmlResolver = null;
                // Parsing here fills docXML for the handler, and it throws on malformed XML before
                // any schema check, so that failure lands in the catch below.
                docXML.InnerXml = conteudoXmlArquivo;
                //Monta um stream de memoria para ser validado
                MemoryStream ms = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(conteudoXmlArquivo));
                // With a handler attached, the reader reports each violation and keeps reading, so
                // one pass collects every error rather than stopping at the first.
                XmlValidatingReader reader = new XmlValidatingReader(new XmlTextReader(ms));
                reader.XmlResolver = null;
                //Define o Schema do XML será carregado do arquivo informado no caminho
                XmlSchemaCollection xmlSchemaCollection = new XmlSchemaCollection();

                // Loads the schema file at _schema under the NFe target namespace; a missing or
                // invalid file throws into the catch.
                xmlSchemaCollection.Add("http://www.portalfiscal.inf.br/nfe", _schema);
                reader.Schemas.Add(xmlSchemaCollection);
                //Define o ValidationEventHandle para capturar os erros de validação
                reader.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);
                // Reading to the end is what drives validation; the loop body does nothing with
                // the name.
                while (reader.Read())
                { string teste = reader.Name; }
            }
            catch (Exception ex)
            {
                erros.Add(String.Format("\rDescrição do erro: {0}\r", ex.Message));
            }
        }

        /// <summary>
        /// Same flow as validaXML, but it reads the XML directly from the file at caminho and never
        /// loads docXML, so the handler's path lookup works on whatever docXML already holds.
        /// </summary>
        public void validaArquivoXML(string caminho, string _schema)
        {
            try
            {
                XmlValidatingReader reader = new XmlValidatingReader(new XmlTextReader(new StreamReader(caminho)));
                reader.XmlResolver = null;
                XmlSchemaCollection xmlSchemaCollection = new XmlSchemaCollection();

                xmlSchemaCollection.Add("http://www.portalfiscal.inf.br/nfe", _schema);
                reader.Schemas.Add(xmlSchemaCollection);
                //Define o ValidationEventHandle para capturar os erros de validação
                reader.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);
                while (reader.Read())
                {
                    string teste = reader.Name;
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                erros.Add(String.Format("\rDescrição do erro: {0}\r", ex.Message));
            }
        }


        /// <summary>
        /// The sender is the validating reader, so its Name is the node being read when the error
        /// fired. The path from FindCaminho is used when it is non-empty, otherwise that plain
        /// name; line and column come from the schema exception.
        /// </summary>
        public void reader_ValidationEventHandler(Object sender, ValidationEventArgs e)
        {
            XmlReader read = (XmlReader)sender;

            string caminhoErro = FindCaminho(docXML.InnerXml, e.Exception, read);
            if (!String.IsNullOrEmpty(caminhoErro))
                erros.Add(string.Format("Campo com erro no xml: {0}          (Linha {1} Coluna {2})\r",
                    caminhoErro, e.Exception.LineNumber, e.Exception.LinePosition));
            else erros.Add(string.Format("Campo com erro no xml: {0}          (Linha {1} Coluna {2})\r",
            read.Name, e.Exception.LineNumber, e.Exception.LinePosition));

            erros.Add(String.Format("\rDescrição do erro: {0}\r", e.Message));
        }

        /// <summary>
        /// Finds the failing element in the text and returns its path from the root. It treats the
        /// error column as an offset into the whole string, so it only matches when the XML sits on
        /// a single line. Any exception returns an empty string, which makes the handler fall back
        /// to the reader's name.
        /// </summary>
        private string FindCaminho(string conteudoArquivo, XmlSchemaException e, XmlReader read)
        {
            try
            {
                XmlDocument docXML = new XmlDocument();
                docXML.XmlResolver = null;
                docXML.InnerXml = conteudoArquivo;
                XmlNodeList nodes = docXML.GetElementsByTagName(read.Name);
                XmlNode errorNode = null;
                string conteudoPesquisa = conteudoArquivo;
                string Caminho = null;
                Int32 posErroNode = -1;
                // Converts the one-based column to a zero-based offset, e.g. column 61 becomes 60.
                Int32 linePos = e.LinePosition - 1;

                //Procura a posições no Conteudo do Tags com atributo da do nó que apresentou erro.
                List<int> posicoesTagNode = new List<int>();
                // Collects the offset of every occurrence of "<" plus the name. Each round
                // searches from one character past the last hit and adds the relative index back,
                // so the list is in ascending order.
                Int32 X = conteudoPesquisa.IndexOf("<" + read.Name);
                while (X != -1)
                {
                    posicoesTagNode.Add(X);
                    Int32 newLength = X + 1;
                    if (newLength < conteudoArquivo.Length)
                    {
                        conteudoPesquisa = conteudoArquivo.Substring(newLength);
                        newLength = conteudoPesquisa.IndexOf("<" + read.Name);
                        if (newLength != -1)
                            X += newLength + 1;
                        else break;
                    }
                    else break;
                }

                // With exactly one occurrence it is chosen even when the column lies before it.
                if (posicoesTagNode.Count == 1) posErroNode = 0;
                // Picks the occurrence whose span, from its offset to the next occurrence,
                // contains the column, or the last one when the column lies past it. Example:
                // offsets 10, 50 and 90 with column offset 60 pick index 1, 95 picks index 2, and
                // 5 picks none, which sends control to the fallback below.
                for (int i = 0; i < posicoesTagNode.Count; i++)
                {
                    int posIni = posicoesTagNode[i];
                    int posFin = (i == (posicoesTagNode.Count - 1)) ? posicoesTagNode[i] : posicoesTagNode[i + 1];
                    if (posIni < linePos && linePos < posFin)
                    {
                        posErroNode = i;
                        break;
                    }
                    else if (i == (posicoesTagNode.Count - 1) && posIni < linePos)
                    {
                        posErroNode = i;
                    }
                }

                if (posErroNode != -1)
                {
                    // Assumes the i-th text match is the i-th element that GetElementsByTagName
                    // returns in document order.
                    errorNode = nodes[posErroNode];
                    Caminho = errorNode.Name;

                    // Walks up to the document node and appends each ancestor's name, so the path
                    // is built leaf first. A det ancestor gets its one-based position among all
                    // det elements, e.g. det[2] for the second.
                    for (XmlNode result = errorNode.ParentNode; result != null; result = result.ParentNode)
                    {
                        if (result.Name == "det")
                        {
                            XmlNodeList fff = docXML.GetElementsByTagName("det");
                            Int32 posErroNodeDet = -1;
                            for (int i = 0; i < fff.Count; i++)
                            {
                                if (fff[i].Equals(result))
                                {
                                    posErroNodeDet = (i + 1);
                                }
                            }
                            if (posErroNodeDet >= 0)
                                Caminho = Caminho + "/" + result.Name + "[" + posErroNodeDet + "]";
                        }
                        else
                            Caminho = Caminho + "/" + result.Name;
                    }
                }
                else
                {
                    Int32 count = System.Text.RegularExpressions.Regex.Matches(conteudoArquivo, "<prod>").Count;
                    // Fallback when no offset range matched. For each element with that name, in
                    // order, the end of its text is estimated as the opening tag's index in the
                    // remaining text plus the inner text length plus one, and the element whose
                    // estimate equals the column is taken. Its path is built as above, but prod
                    // ancestors are numbered instead of det.
                    foreach (XmlNode node in nodes)
                    {
                        string tagInicial = "<" + node.Name;
                        Int32 X2 = conteudoPesquisa.IndexOf(tagInicial);
                        Int32 smartInnerLength = String.IsNullOrEmpty(node.InnerText) ? 1 : (node.InnerText.Length + 1);
                        X2 = X2 + smartInnerLength;
                        if (X2 == linePos)
                        {
                            errorNode = node;
                            Caminho = node.Name;
                            for (XmlNode result = node.ParentNode; result != null; result = result.ParentNode)
                            {
                                if (result.Name == "prod")
                                {
                                    XmlNodeList fff = docXML.GetElementsByTagName("prod");
                                    Int32 posErroNodeDet = -1;
                                    for (int i2 = 0; i2 < fff.Count; i2++)
                                    {
                                        if (fff[i2].Equals(result))
                                        {
                                            posErroNodeDet = (i2 + 1);
                                        }
                                    }
                                    if (posErroNodeDet >= 0)
                                        Caminho = Caminho + "/" + result.Name + "[" + posErroNodeDet + "]";
                                }
                                else
                                    Caminho = Caminho + "/" + result.Name;
                            }
                            break;
                        }

                        // Before the next element is tried, the closing tag is cut from the
                        // remaining text and the column moves back by its length. The text is then
                        // cut past the opening tag, and the column is reduced by that amount and
                        // by the inner text length, so the next element is measured against the
                        // shorter text.
                        string tagFinal = "</" + node.Name + ">";
                        Int32 tagLenght = conteudoPesquisa.IndexOf(tagFinal);
                        if (tagLenght != -1)
                        {
                            conteudoPesquisa = conteudoPesquisa.Remove(tagLenght, tagFinal.Length);
                            linePos -= tagFinal.Length;
                        }
                        Int32 newLinePos = X2 + node.Name.Length;
                        conteudoPesquisa = conteudoPesquisa.Substring(newLinePos);
                        linePos -= (newLinePos);
                        linePos -= node.InnerText.Length;
                    }
                }

                if (!String.IsNullOrEmpty(Caminho))
                {
                    // Removes the document node's segment, then reverses the segments so the path
                    // reads from the root. Example: "vProd/prod/det[2]/infNFe/NFe" becomes
                    // "NFe/infNFe/det[2]/prod/vProd".
                    Caminho = Caminho.Replace("/#document", "");
                    string[] SplitCaminho = Caminho.Split('/');
                    string testeResult = null;
                    for (int i = (SplitCaminho.Length - 1); i >= 0; i--)
                    {
                        testeResult += SplitCaminho[i] + "/";
                    }
                    if (!String.IsNullOrEmpty(testeResult))
                        testeResult = testeResult.Substring(0, testeResult.Length - 1);
                    return testeResult;
                }
                else return "";

            }
            catch (Exception ee)
            {
                return "";
            }
        }
    }

}
