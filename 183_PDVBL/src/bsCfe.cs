using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Draberix.Automacao.SAT.Estrutura;

namespace PDV.BL
{
    /// <summary>
    /// Reads back the CF-e XML file the SAT returned (saved by GravaArquivoBackup).
    /// </summary>
    public class bsCfe
    {
        public CFe CFe { get; private set; }

        /// <summary>
        /// Validates the file against the XSD (when present), adding each fault to erros, and loads
        /// it into CFe. An unreadable file leaves CFe null and its fault in erros.
        /// </summary>
        public bsCfe getDadosFromFile(string caminhoXml, string caminhoXsd, ref List<string> erros)
        {
            List<string> falhas = erros;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                if (File.Exists(caminhoXsd))
                {
                    settings.Schemas.Add(null, caminhoXsd);
                    settings.ValidationType = ValidationType.Schema;
                    settings.ValidationEventHandler += (s, e) => falhas.Add(e.Message);
                }
                using (XmlReader reader = XmlReader.Create(caminhoXml, settings))
                {
                    CFe = (CFe)new XmlSerializer(typeof(CFe)).Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                falhas.Add(e.Message);
            }
            return this;
        }

        /// <summary>
        /// Writes each item's value back with its share of the sale's accrual:
        /// vItem = vProd - vDesc + vOutro - vRatDesc + vRatAcr, for the items that carry vRatAcr.
        /// </summary>
        public static void AtualizaValoresItensAoXMLCFe(string caminhoXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(caminhoXml);
            foreach (XmlNode prod in doc.GetElementsByTagName("prod"))
            {
                if (prod["vRatAcr"] == null || prod["vItem"] == null)
                    continue;
                decimal vItem = Valor(prod, "vProd") - Valor(prod, "vDesc") + Valor(prod, "vOutro") - Valor(prod, "vRatDesc") + Valor(prod, "vRatAcr");
                prod["vItem"].InnerText = vItem.ToString("0.00", CultureInfo.InvariantCulture);
            }
            doc.Save(caminhoXml);
        }

        private static decimal Valor(XmlNode prod, string campo)
        {
            return prod[campo] == null ? 0 : decimal.Parse(prod[campo].InnerText, CultureInfo.InvariantCulture);
        }
    }
}
