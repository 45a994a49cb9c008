using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.Enumerados;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace DRABERIX.NFe40
{
    /// <summary>
    /// Classe base para geração do xml que será enviado para sefaz referente o envio da nfe
    /// </summary>
    public abstract class XmlBase
    {
        /// <summary>
        /// Armazena os dados referente os arquivos da nfe.
        /// </summary>
        private ArquivosNFE arqvsNFE { get; set; }

        /// <summary>
        /// Armazena os dados para geração do xml
        /// </summary>
        private DataSet dst { get; set; }

        /// <summary>
        /// Classe que preenche o xml de retorno
        /// </summary>
        private preencheNFE Preenche { get; set; }

        /// <summary>
        /// Armazena o XmlBase
        /// </summary>
        public XmlDocument docXml { get; set; }

        /// <summary>
        /// Configurações gerenciáveis na classe NFe
        /// </summary>
        protected ConfigXml Config { get; set; }

        /// <summary>
        /// Tabela que será utilizada para retornar o xml
        /// </summary>
        protected string ReturnTable { get; set; }

        /// <summary>
        /// Classe base para geração do xml retornado pela sefaz referente a uma ação passada pelo xml de envio
        /// </summary>
        /// <param name="cfg">Configurações gerenciáveis na classe NFe</param>
        /// <param name="TipoArq">Variavel utilizada para consultar o xml utilizado para gerar a estrutura abstrata do xml</param>
        public XmlBase(ConfigXml cfg, TipoArquivo TipoArq)
        {
            Config = cfg;
            docXml = new XmlDocument();

            arqvsNFE = new ArquivosNFE();

            arqvsNFE.PathCfg = cfg.PathCfgArquivosNFE;
            arqvsNFE.Open();
            var arqNFEAtual = arqvsNFE.getArquivo(TipoArq);

            // A file name left in the shared Config by an earlier XmlBase is cut off, so the file
            // names below are appended to the directory again.
            if (Config.DirectoryXsd.EndsWith(".xsd"))
                Config.DirectoryXsd = Config.DirectoryXsd.Substring(0, Config.DirectoryXsd.LastIndexOf('\\') + 1);
            if (Config.DirectoryTemplates.EndsWith(".xml"))
                Config.DirectoryTemplates = Config.DirectoryTemplates.Substring(0, Config.DirectoryTemplates.LastIndexOf('\\') + 1);

            // The directory must not be empty: Substring on a zero-length string throws, and a
            // null path throws before that.
            var strBarra = Config.DirectoryXsd.Substring(Config.DirectoryXsd.Length - 1, 1);
            if (strBarra != "\\")
                Config.DirectoryXsd += "\\";

            // Config is shared, not copied, so this appends to the caller's object, which reads
            // the schema path from it after building (RecepcaoNFe validates against it).
            Config.DirectoryXsd += arqNFEAtual.ArquivoXSD;

            strBarra = Config.DirectoryTemplates.Substring(Config.DirectoryTemplates.Length - 1, 1);
            if (strBarra != "\\")
                Config.DirectoryTemplates += "\\";

            Config.DirectoryTemplates += arqNFEAtual.ArquivoTemplate;

            // Takes four characters after the first character following the first underscore of the
            // schema's file name, e.g.
            // a schema named "consStatServ_v4.00.xsd" gives "4.00". With no underscore or too
            // short a tail the exception is swallowed and the previous version is kept.
            try { Config.VersaoDados = arqNFEAtual.ArquivoXSD.Split('_')[1].Substring(1, 4); } catch { }

            dst = new DataSet();
            // The schema alone defines the DataSet tables; Add can only fill tables declared here.
            dst.ReadXmlSchema(System.Xml.XmlReader.Create(Config.DirectoryXsd));

            // Uses the template path after the file name has been appended above, so this line
            // must stay after that step.
            Preenche = new preencheNFE(Config.DirectoryTemplates);
        }

        /// <summary>
        /// Método responsável por popular as tabelas referente os dados do xml
        /// </summary>
        /// <param name="Table">Tabela xml que será preenchida</param>
        /// <param name="obj">Objeto onde conterá o valor responsável por realizar o preenchimento</param>
        protected void Add(string Table, object obj)
        {
            try
            {
                DataSet _dst = dst;
                // Constraints are off so rows can be added in any order without parent rows
                // existing first. Any failure in AddRow is swallowed and the row is simply
                // missing.
                _dst.EnforceConstraints = false;

                Preenche.AddRow(_dst, Table, obj);

                dst = _dst;
            }
            catch { }
        }

        /// <summary>
        /// Método para criar o xml de envio para sefaz.
        /// </summary>
        public virtual XmlDocument getXml() { return getXml(false); }
        /// <summary>
        /// Pass true for cancel, inutilisation and correction-letter messages, whose children must
        /// sit under one root rather than at document level.
        /// </summary>
        public virtual XmlDocument getXml(bool Canc_Inut_CCorr)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                dst.EnforceConstraints = false;
                // Serialises a copy so later Add calls do not change an already built document. On
                // error an empty document is returned.
                var newdst = dst.Copy();

                var xdoc = new XmlDataDocument(newdst);
                doc.LoadXml(xdoc.InnerXml);
            }
            catch { }

            if (Canc_Inut_CCorr)
                return RemoveNodeOneCanc_Inut(doc);

            return RemoveNodeOne(doc);
        }

        private XmlDocument RemoveNodeOne(XmlDocument xmlDoc)
        {
            try
            {
                // Drops the DataSet's wrapping element and lifts its children to document level. A
                // document allows one root, so with several children the append throws and the
                // rest are silently lost.
                XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;
                xmlDoc.RemoveChild(xmlDoc.FirstChild);

                for (int i = 0; i < nodeList.Count; i++)
                {
                    xmlDoc.AppendChild(nodeList[i]);
                }
            }
            catch (Exception)
            {

            }
            

            return xmlDoc;
        }

        private XmlDocument RemoveNodeOneCanc_Inut(XmlDocument xmlDoc)
        {
            try
            {
                XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;

                // Children are copied to a list first because the live XmlNodeList would shrink as
                // nodes are moved.
                List<XmlNode> nodes = new List<XmlNode>();
                foreach (XmlNode item in nodeList)
                    nodes.Add(item);

                xmlDoc.RemoveChild(xmlDoc.FirstChild);

                for (int i = 0; i < nodes.Count; i++)
                {
                    // The first child becomes the root; all later children go inside it.
                    if (i > 0 && xmlDoc.DocumentElement != null)
                        xmlDoc.DocumentElement.AppendChild(nodes[i]);
                    else
                        xmlDoc.AppendChild(nodes[i]);
                }
            }
            catch { }

            return xmlDoc;
        }

        public SitRetorno Retorno(XmlDocument xml, TipoArquivo tipoTransacao, int idnota)
        {
            try
            {
                XmlRetorno stt = new XmlRetorno(xml, ReturnTable);
                // A missing cStat gives an empty string; if ToInt32 throws, the catch returns a
                // failed result with code 0.
                int cStat = stt.getValue("cStat").ToInt32();

                int _cStat = cStat;
                string xMotivo = stt.getValue("xMotivo").ToString();

                string descricao = string.Format("{0} - {1}", cStat, xMotivo);

                // 104 means a batch was processed; the real outcome of the note is in infProt, so
                // its code replaces the returned one.
                if (cStat == 104 && (tipoTransacao == TipoArquivo.RetRecepcao || tipoTransacao == TipoArquivo.Recepcao))
                {
                    _cStat = new XmlRetorno(xml.ChildNodes, "infProt").getValue("cStat").ToInt32();
                    string _xMotivo = new XmlRetorno(xml.ChildNodes, "infProt").getValue("xMotivo").ToString();
                    descricao += string.Format("{0}{1} - {2}", Environment.NewLine, _cStat, _xMotivo);
                }

                // Success needs the outer code within 100–112 and the protocol code not 696; in
                // all other cases CodRetorno carries the protocol code.
                bool retorno = cStat >= 100 && cStat <= 112 && _cStat != 696;

                return new SitRetorno(retorno, _cStat, descricao, tipoTransacao, idnota);
            }
            catch
            {
                Erros.Add("Erro na função de retorno de status");
                return new SitRetorno(false, 0, "Erro na função de retorno de status", tipoTransacao, idnota);
            }            
        }
        
    }

}
