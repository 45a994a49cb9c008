using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;

namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Validates XML against a schema in the fiscal namespace and collects readable errors with
    /// element paths.
    /// </summary>
    public class ValidaXml
    {
        /// <summary>
        /// Errors build up across calls; create a new instance for each validation.
        /// </summary>
        public List<string> erros = new List<string>();

        private XmlDocument docXML = new XmlDocument();

        public ValidaXml()
        {
            erros.Clear();
            docXML = new XmlDocument();
        }

        /// <summary>
        /// Parse, schema and read errors are added to erros with their description.
        /// </summary>
        public void validaXML(string conteudoXmlArquivo, string _schema)
        {
            try
            {
                // Keeps a copy in docXML so the error handler can rebuild element paths.
                docXML.InnerXml = conteudoXmlArquivo;

                // ASCII encoding turns accented characters into '?', so reported columns and
                // content can differ from the source.
                MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes(conteudoXmlArquivo));

                //Criar objeto para leitura dos dados do arquivo XML
                XmlValidatingReader reader = new XmlValidatingReader(new XmlTextReader(stream));

                //Não resolver entidades externas (a resolver that may open nothing: Mono's reader skips the schemas when it has none)
                reader.XmlResolver = new XmlSecureResolver(new XmlUrlResolver(), new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None));

                //Criamos as Schemas
                XmlSchemaCollection myschema = new XmlSchemaCollection();

                //Adicionar na coleção de Schemas, a qual será validada
                //Neste caso, só validaremos os elementos da Schema do WebService
                myschema.Add("http://www.portalfiscal.inf.br/nfe", _schema.Replace('\\', Path.DirectorySeparatorChar));   // read as a URI, where a Windows separator stays part of the name

                //Adiciona a(s) Schema(s) de validação ao XML
                reader.Schemas.Add(myschema);

                //Função para tratamento de erro
                reader.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);

                //Aqui começa a leitura do Xml usando a instância reader como parâmetro
                while (reader.Read())
                {
                    string conteudo = reader.Name;
                }
            }
            catch (Exception ex)
            {
                erros.Add(string.Format("\rDescrição do erro: {0}\r", ex.Message));
            }
        }

        /// <summary>
        /// Validates a file; docXML is never loaded here, so error paths fall back to the plain
        /// element name.
        /// </summary>
        public void validaArquivoXML(string caminho, string _schema)
        {
            try
            {
                XmlValidatingReader reader = new XmlValidatingReader(new XmlTextReader(new StreamReader(caminho)));

                //Não resolver entidades externas
                reader.XmlResolver = null;

                //Criamos as Schemas
                XmlSchemaCollection myschema = new XmlSchemaCollection();

                //Adicionar na coleção de Schemas, a qual será validada
                //Neste caso, só validaremos os elementos da Schema do WebService
                myschema.Add("http://www.portalfiscal.inf.br/nfe", _schema);

                //Adiciona a(s) Schema(s) de validação ao XML
                reader.Schemas.Add(myschema);

                //Função para tratamento de erro
                reader.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);

                //Aqui começa a leitura do Xml usando a instância reader como parâmetro
                while (reader.Read())
                {
                    string conteudo = reader.Name;
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                erros.Add(string.Format("\rDescrição do erro: {0}\r", ex.Message));
            }
        }

        /// <summary>
        /// Adds two entries per error: the location and then the description.
        /// </summary>
        public void reader_ValidationEventHandler(Object sender, ValidationEventArgs e)
        {
            XmlReader reader = (XmlReader)sender;

            string caminho = FindCaminho(docXML.InnerXml, e.Exception, reader);

            if (!string.IsNullOrEmpty(caminho))
            {
                erros.Add(string.Format("Campo com erro no xml: {0}          (Linha {1} Coluna {2})\r",
                                        caminho,
                                        e.Exception.LineNumber,
                                        e.Exception.LinePosition));
            }
            else
            {
                erros.Add(string.Format("Campo com erro no xml: {0}          (Linha {1} Coluna {2})\r",
                                        reader.Name,
                                        e.Exception.LineNumber,
                                        e.Exception.LinePosition));
            }

            erros.Add(string.Format("\rDescrição do erro: {0}\r", e.Message));
        }

        /// <summary>
        /// Builds a path from the failing element up to the root, numbering det or prod ancestors,
        /// using the reader's element name and the error column; returns "" when nothing matches.
        /// </summary>
        private string FindCaminho(string conteudoArquivo, XmlSchemaException e, XmlReader read)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.InnerXml = conteudoArquivo;
                XmlNodeList nodes = doc.GetElementsByTagName(read.Name);
                XmlNode badNode;
                string conteudo = conteudoArquivo;
                string caminhoCampoComErro = null;

                // busca as posições no xml do elemento desejado
                List<int> listaPosicoes = new List<int>();
                // Only finds opening tags written without attributes, as <name>.
                int index = conteudo.IndexOf("<" + read.Name + ">");

                while (index != -1)
                {
                    listaPosicoes.Add(index);
                    int indexAux = (index + 1);

                    if (indexAux < conteudoArquivo.Length)
                    {
                        conteudo = conteudoArquivo.Substring(indexAux);
                        indexAux = conteudo.IndexOf("<" + read.Name + ">");
                        if (indexAux != -1)
                        {
                            index += indexAux + 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                //linha do erro
                int linhaErro = -1;
                // With a single occurrence that one is assumed to be the failing element.
                if (listaPosicoes.Count == 1)
                {
                    linhaErro = 0;
                }

                // The column is used as a character offset, which only holds when the XML is on
                // one line.
                int numeroLinhaErro = e.LinePosition - 1;

                for (int i = 0; i < listaPosicoes.Count; i++)
                {
                    int j = listaPosicoes[i];
                    // For the last occurrence the next position equals the current one, so only
                    // the later else branch can match it.
                    int proxNumeroLinha = i == listaPosicoes.Count - 1 ? listaPosicoes[i] : listaPosicoes[(i + 1)];

                    if (j < numeroLinhaErro && numeroLinhaErro < proxNumeroLinha)
                    {
                        linhaErro = i;
                        break;
                    }
                    else if (i == listaPosicoes.Count - 1 && j < numeroLinhaErro)
                    {
                        linhaErro = i;
                        break;
                    }
                }

                if (linhaErro != -1)
                {
                    // montar caminho
                    badNode = nodes[linhaErro];
                    caminhoCampoComErro = badNode.Name;
                    for (XmlNode nodeaux = badNode.ParentNode; nodeaux != null; nodeaux = nodeaux.ParentNode)
                    {
                        if (nodeaux.Name == "det")
                        {
                            XmlNodeList nodesProdutosDet = doc.GetElementsByTagName("det");
                            int contProduto = -1;
                            for (int i = 0; i < nodesProdutosDet.Count; i++)
                            {
                                if (nodesProdutosDet[i].Equals(nodeaux))
                                {
                                    contProduto = i + 1;
                                }
                            }

                            // testando se o elemento atual é <det> para poder referenciar qual produto no loop de <det>
                            if (contProduto >= 0)
                            {
                                caminhoCampoComErro += "/" + nodeaux.Name + "[" + contProduto.ToString() + "]";
                            }
                        }
                        else
                        {
                            caminhoCampoComErro += "/" + nodeaux.Name;
                        }
                    }
                }
                else
                {
                    // Não encontrou a linha exata do elemento que está com erro
                    // teste com elemento mais proximo
                    int contProdutos = System.Text.RegularExpressions.Regex.Matches(conteudoArquivo, "<prod>").Count;

                    // Fallback: walks the same-named elements, cutting consumed text from conteudo
                    // and shifting the target offset until an element's end offset matches.
                    foreach (XmlNode nodeBase in nodes)
                    {
                        string inicioXml = "<" + nodeBase.Name;
                        int positionFound = conteudo.IndexOf(inicioXml);
                        int tamanhoCampo = string.IsNullOrEmpty(nodeBase.InnerText) ? 1 : nodeBase.InnerText.Length + 1;
                        positionFound += tamanhoCampo;
                        // Matching against the error column assumes the XML is on one line.
                        if (positionFound == numeroLinhaErro)
                        {
                            // montar caminho
                            badNode = nodeBase;
                            caminhoCampoComErro = nodeBase.Name;

                            for (XmlNode nodeaux = badNode.ParentNode; nodeaux != null; nodeaux = nodeaux.ParentNode)
                            {
                                if (nodeaux.Name == "prod")
                                {
                                    XmlNodeList nodesProdutosProds = doc.GetElementsByTagName("prod");
                                    int contProduto = -1;
                                    for (int i = 0; i < nodesProdutosProds.Count; i++)
                                    {
                                        if (nodesProdutosProds[i].Equals(nodeaux))
                                        {
                                            contProduto = i + 1;
                                        }
                                    }

                                    // testando se o elemento atual é <prod> para poder referenciar qual produto no loop de <prod>
                                    if (contProduto >= 0)
                                    {
                                        caminhoCampoComErro += "/" + nodeaux.Name + "[" + contProduto.ToString() + "]";
                                    }
                                }
                                else
                                {
                                    caminhoCampoComErro += "/" + nodeaux.Name;
                                }
                            }

                            break;
                        }
                        else
                        {
                            // se chegou aqui é pq o valor do campo comparado é diferente do valor informado no
                            // numero da linha do arquivo no objeto de erro.
                            // Então será removido o campo e fica sendo comparado com o proximo de valor igual.

                            string fimXml = "</" + nodeBase.Name + ">";
                            int posicaoFimCampo = conteudo.IndexOf(fimXml);

                            if (posicaoFimCampo != -1)
                            {
                                conteudo = conteudo.Remove(posicaoFimCampo, fimXml.Length);
                                numeroLinhaErro -= fimXml.Length;
                            }

                            int tamanhoInicioXml = positionFound + nodeBase.Name.Length;
                            conteudo = conteudo.Substring(tamanhoInicioXml);
                            numeroLinhaErro -= tamanhoInicioXml + nodeBase.InnerText.Length;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(caminhoCampoComErro))
                {
                    // The path is built from child to root, so it is reversed here into
                    // root-to-child order, e.g. "NFe/infNFe/det[2]/prod/cProd".
                    caminhoCampoComErro = caminhoCampoComErro.Replace("/#document", "");
                    string[] caminhoSplit = caminhoCampoComErro.Split('/');
                    string caminhoPraCampoErro = null;

                    for (int i = caminhoSplit.Length - 1; i >= 0; i--)
                    {
                        caminhoPraCampoErro += caminhoSplit[i] + "/";
                    }

                    if (!string.IsNullOrEmpty(caminhoPraCampoErro))
                    {
                        caminhoPraCampoErro = caminhoPraCampoErro.Substring(0,
                                                                            caminhoPraCampoErro.Length - 1);
                    }

                    return caminhoPraCampoErro;
                }

                return "";
            }
            catch
            {
                return "";
            }
        }
    }
}
