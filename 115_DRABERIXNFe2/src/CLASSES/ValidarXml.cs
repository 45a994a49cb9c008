/*
 * Reads an XSD schema, writes a description of its top-level simple types, elements and complex
 * types into erros, and then validates the XML against it, appending each validation message to
 * the same list. The XML is parsed first, and nothing here catches exceptions, so malformed input
 * or an unreadable schema throws to the caller. The content is written to a fixed file and read
 * back through an XmlReader set up for schema validation. erros ends up holding the schema
 * listing, then a "Validando o XML" marker, then the validation messages in reading order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace DRABERIX.NFe2.CLASSES
{
    public class ValidarXml
    {
        public List<string> erros = new List<string>();
        XmlDocument docXML = new XmlDocument();
        public ValidarXml()
        {
            erros.Clear();
            docXML = new XmlDocument();
        }

        public void validaXML(string conteudoXmlArquivo, string _schema)
        {

            XmlDocument docXML = new XmlDocument();
            docXML.XmlResolver = null;
            docXML.InnerXml = conteudoXmlArquivo;
            XmlNodeList nodesNcm = docXML.GetElementsByTagName("NCM");

            // With a null handler, errors in the schema throw instead of being reported.
            XmlSchema schema = XmlSchema.Read(new XmlTextReader(_schema), null);
            XmlQualifiedName[] namespaces = schema.Namespaces.ToArray();

            string[] dados = null;
            foreach (var item in schema.Items)
            {
                // A fresh three-slot array for each item feeds the format placeholders; a slot
                // left null prints as empty, as the type slot of a complex type does.
                dados = new string[3];
                if (item is XmlSchemaSimpleType)
                {
                    XmlSchemaSimpleType xsd = item as XmlSchemaSimpleType;

                    dados[0] = xsd.Name;
                    dados[1] = "SimpleType";

                    XmlSchemaSimpleTypeRestriction restricao = xsd.Content as XmlSchemaSimpleTypeRestriction;
                    if (restricao != null)
                    {
                        foreach (XmlSchemaObject s in restricao.Facets)
                        {
                            XmlSchemaFacet xmlName = (XmlSchemaFacet)s;
                            // Each facet value is followed by a comma, so enumeration values 1 and
                            // 2 give "1,2,".
                            dados[2] += xmlName.Value + ",";
                        }
                    }

                    erros.Add(string.Format("Nome: {0} Tipo: {1} Restrição:{2} ", dados));
                }
                else if (item is XmlSchemaElement)
                {
                    XmlSchemaElement you = item as XmlSchemaElement;

                    dados[0] = you.Name;
                    dados[1] = you.SchemaTypeName.Name;
                    dados[2] = "Não Tem";

                    erros.Add(string.Format("Nome: {0} Tipo: {1} Restrição:{2} ", dados));
                }
                else if (item is XmlSchemaComplexType)
                {
                    XmlSchemaComplexType kaka = item as XmlSchemaComplexType;

                    dados[0] = kaka.Name;
                    dados[2] = "Não Tem";

                    erros.Add(string.Format("Nome: {0} Tipo: {1} Restrição:{2} ", dados));
                    // Complex types also get the names of their sequence's child elements listed
                    // after their own line.
                    WriteItens(kaka);
                }
            }
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.ValidationEventHandler += new ValidationEventHandler(validatingReader_ValidationEventHandler);
            readerSettings.ValidationType = ValidationType.Schema;
            readerSettings.Schemas.Add(schema);
            string nomeArquivo = @"C:\DARUMA\TESTE.XML";

            // The content goes to a fixed path on drive C and is validated from there, so that
            // folder must exist and each call overwrites the previous file.
            System.IO.File.WriteAllText(nomeArquivo, conteudoXmlArquivo);
            using (XmlReader leitor = XmlReader.Create(nomeArquivo, readerSettings))
            {
                erros.Add("Validando o XML");
                // Validation happens as the reader advances; the loop only drains it.
                while (leitor.Read())
                {
                    string teste = leitor.Name;
                }
            }
        }

        /// <summary>
        /// Lists the names of a complex type's child elements when its content is a sequence; any
        /// other content model adds nothing.
        /// </summary>
        void WriteItens(XmlSchemaComplexType element)
        {
            XmlSchemaSequence seq = element.Particle as XmlSchemaSequence;
            if (seq == null) return;
            erros.Add("Linhas do tipo complexo");
            foreach (XmlSchemaObject o in seq.Items)
            {
                // Anything other than an element in the sequence, such as a nested choice or any,
                // is skipped.
                XmlSchemaElement el = o as XmlSchemaElement;
                if (el == null) continue;
                erros.Add(string.Format("Nome: {0}", el.Name));
            }
        }

        /// <summary>
        /// Does the same listing for an element declared with an inline complex type, returning
        /// early when the type, the complex type or the sequence is absent.
        /// </summary>
        void WriteItens(XmlSchemaElement element)
        {
            XmlSchemaType st = element.SchemaType;
            if (st == null) return;
            XmlSchemaComplexType ct = st as XmlSchemaComplexType;
            if (ct == null) return;
            XmlSchemaSequence seq = ct.Particle as XmlSchemaSequence;
            if (seq == null) return;
            erros.Add("Linhas do tipo complexo");
            foreach (XmlSchemaObject o in seq.Items)
            {
                XmlSchemaElement el = (XmlSchemaElement)o;
                erros.Add(string.Format("Nome: {0}", el.Name));
            }
        }

        /// <summary>
        /// Keeps only the message text, with no line, column or path.
        /// </summary>
        void validatingReader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            XmlReader cu = (XmlReader)sender;
            XmlNodeList nodes = docXML.GetElementsByTagName(cu.LocalName);
            erros.Add(e.Message);
        }
    }
}
