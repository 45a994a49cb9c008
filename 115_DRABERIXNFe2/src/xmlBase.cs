/*
 * Base for the message builders. The constructor loads the file list for the message type,
 * resolves the XSD and template paths, builds an empty DataSet from the XSD and prepares a
 * preencheNFE filler. Subclasses add rows through Add; getXml turns the DataSet into an
 * XmlDocument and removes its outer wrapper; Retorno reads cStat and xMotivo from a reply into a
 * SitRetorno. The ConfigXml is changed in place: file names are appended to both folders and
 * VersaoDados may be overwritten, so a ConfigXml passed to a second builder already carries the
 * first builder's file names.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Xml;
using System.IO;
using Draberix.Serialization;

using System.Xml.Serialization;
using Draberix.Class;

using Draberix.Functions;

namespace DRABERIX.NFe2
{
    public abstract class XmlBase
    {
        public XmlBase(ConfigXml cfg, EnmTipoArquivo TipoArq)
        {
            this.Config = cfg;
            this.docXml = new XmlDocument();

            arqvsNFE = new ArquivosNFE();
            arqvsNFE.PathCfg = cfg.PathCfgArquivosNFE;
            arqvsNFE.Open();
            ArqvNFE arq = arqvsNFE.getArquivo(TipoArq);

            // Adds a trailing backslash before the file name; an empty DirectoryXsd makes
            // Substring throw here.
            string opc = Config.DirectoryXsd.Substring(Config.DirectoryXsd.Length - 1, 1);
            if (opc != "\\")
            {
                Config.DirectoryXsd = Config.DirectoryXsd + "\\";
            }
            Config.DirectoryXsd = Config.DirectoryXsd + arq.ArquivoXSD;

            opc = Config.DirectoryTemplates.Substring(Config.DirectoryTemplates.Length - 1, 1);
            if (opc != "\\")
            {
                Config.DirectoryTemplates = Config.DirectoryTemplates + "\\";
            }
            Config.DirectoryTemplates = Config.DirectoryTemplates + arq.ArquivoTemplate;
            try
            {
                // Reads four characters after the first underscore in the file name, skipping one, e.g.
                // "consStatServ_v2.00.xsd" gives "2.00"; names without that pattern keep the
                // previous version.
                Config.VersaoDados = Path.GetFileName(Config.DirectoryXsd).Split('_')[1].Substring(1, 4);
            }
            catch { }

            dst = new DataSet();
            // Loads only the schema, so the data set starts with the tables and columns the XSD
            // defines and no rows.
            dst.ReadXmlSchema(XmlReader.Create(Config.DirectoryXsd));

            Preenche = new preencheNFE(Config.DirectoryTemplates);
        }
        private preencheNFE Preenche { get; set; }
        private DataSet dst { get; set; }
        public XmlDocument docXml { get; set; }
        private ArquivosNFE arqvsNFE { get; set; }
        protected ConfigXml Config { get; set; }
        protected string ReturnTable { get; set; }

        #region Protected...
        /// <summary>
        /// Constraints are off, so rows that are incomplete against the schema are still accepted;
        /// any failure is swallowed and the data set keeps its earlier rows.
        /// </summary>
        protected void Add(string Table, object obj)
        {
            try
            {
                DataSet ds = dst;
                ds.EnforceConstraints = false;
                Preenche.AddRow(ds, Table, obj);
                dst = ds;
            }
            catch { }
        }
        #endregion

        #region Public...
        public virtual XmlDocument getXml()
        {
            return getXml(false);
        }
        /// <summary>
        /// Builds from a copy of the data set; if conversion fails, xmlRet stays empty and the
        /// wrapper removal below also fails silently, returning an empty document.
        /// </summary>
        public virtual XmlDocument getXml(bool Canc_Inut_CCorr)
        {
            XmlDocument xmlRet = new XmlDocument();
            try
            {
                dst.EnforceConstraints = false;
                DataSet ds = dst.Copy();

                XmlDataDocument xmlDataDoc = new XmlDataDocument(ds);
                xmlRet.LoadXml(xmlDataDoc.InnerXml.ToString());
            }
            catch { }
            if(Canc_Inut_CCorr)
            {
                return RemoveNodeOneCanc_Inut(xmlRet);
            }
            else
                return RemoveNodeOne(xmlRet);
        }
        /// <summary>
        /// Removes the outer element that the DataSet adds around its tables and appends that
        /// element's children directly to the document; any exception is swallowed and the document
        /// is returned as it stands.
        /// </summary>
        private XmlDocument RemoveNodeOne(XmlDocument xmlDoc)
        {
            try
            {
                XmlNodeList XmlModificado = xmlDoc.FirstChild.ChildNodes;
                xmlDoc.RemoveChild(xmlDoc.FirstChild);
                for (int p = 0; p < XmlModificado.Count; p++)
                {
                    xmlDoc.AppendChild(XmlModificado[p]);
                }
            }
            catch { }
            return xmlDoc;
        }
        /// <summary>
        /// Copies the children into a List first, because moving nodes would otherwise change the
        /// list being read. The first child becomes the new root and the rest go inside it; for
        /// example, a wrapper holding A, B and C gives A containing B and C.
        /// </summary>
        private XmlDocument RemoveNodeOneCanc_Inut(XmlDocument xmlDoc)
        {
            try
            {
                XmlNodeList XmlModificado = xmlDoc.FirstChild.ChildNodes;
                List<XmlNode> lstXmlModff = new List<XmlNode>();
                foreach (XmlNode node in XmlModificado)
                {
                    lstXmlModff.Add(node);
                }
                xmlDoc.RemoveChild(xmlDoc.FirstChild);
                for (int p = 0; p < lstXmlModff.Count; p++)
                {
                    if (p > 0 && xmlDoc.DocumentElement != null)
                    {
                        xmlDoc.DocumentElement.AppendChild(lstXmlModff[p]);
                    }
                    else
                        xmlDoc.AppendChild(lstXmlModff[p]);
                }
            }
            catch { }
            return xmlDoc;
        }

        /// <summary>
        /// Counts as confirmed when the code is 100 to 112 inclusive; for example, 107 gives true
        /// and 204 gives false. Any exception is recorded in Erros and returns false with code 0.
        /// </summary>
        public virtual SitRetorno Retorno(XmlDocument xml, EnmTipoArquivo tipoTransacao, int idnota)
        {
            try
            {
                XmlRetorno xmlMenu = new XmlRetorno(xml, ReturnTable);
                int opc = xmlMenu.getValue("cStat").ToInt();

                int opcCabec = opc;
                string menCabec = xmlMenu.getValue("xMotivo").ToString();
                // When the batch reply is 104 for a receipt query, the code and text shown come
                // from infProt, and confirmation rests on that inner code.
                if (opc == 104 && tipoTransacao == EnmTipoArquivo.RetRecepcao)
                {
                    XmlRetorno xmlMenu1 = new XmlRetorno(xml.ChildNodes, "infProt");
                    opcCabec = xmlMenu1.getValue("cStat").ToInt();
                    menCabec = xmlMenu1.getValue("xMotivo").ToString();
                }

                bool Confirmado = ((opcCabec >= 100) && (opcCabec <= 112));
                return new SitRetorno(Confirmado, opcCabec, menCabec, tipoTransacao, idnota);
            }
            catch (Exception er)
            {
                Erros.Add("Erro na função de retorno de status do xml base. " + er.Message);
                return new SitRetorno(false, 0, "Erro na função de retorno de status do xml base. " + er.Message, tipoTransacao, idnota);
            }
        } 
        #endregion
    }
}
