/*
 * Sends one NF-e for authorization and follows up on it through the state's SOAP services,
 * recording each step on the note in the company database. Config and the client fields must be
 * set, as Open does, before any call. RecepcaoNFe calls ComunicaWebService and RetRecepcao calls
 * RealizaAberturaWsSecretaria before touching them. RecepcaoNFe saves the note, builds, signs,
 * validates and sends its XML, then writes key, receipt, protocol, status and XML files back.
 * RetRecepcao asks for a lot's result by receipt and writes protocol and status the same way. Both
 * record every answer through GravaRetDB.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Draberix.Framework.Data;
using Draberix.Sql_Assistant;
using DRABERIX.NFe40.LayoutsXml;
using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS;
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.Classes.Enumerados;
using static DRABERIX.NFe40.Classes.clsAssinaturaDigital;
using DbNFe = DRABERIX.NFe40.Classes.CRUD.DbNFe;
using GlobalNfe = DRABERIX.NFe40.Classes.CRUD.GlobalNfe;
using DbNFekcms = DRABERIX.NFe40.Classes.CRUD.DbNFekcms;

namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// The SOAP clients of the state services, Open (which points them at the state's URLs and hands them the
    /// company certificate), the authorization send and the receipt query (after 162's NFC-e send).
    /// </summary>
    public partial class EnviaNFe
    {
        /// <summary>
        /// Configuration connection of the last Open; clsAssinaturaDigital logs certificate errors through it.
        /// </summary>
        public static DatabaseConnection dbGlobal;

        /// <summary>
        /// Written by funcaoRecursiva and funcaoAtributos while the note XML is rewritten.
        /// </summary>
        private XmlTextWriter gravador;
        private string tagInfAdicProd = null;

        /// <summary>
        /// Set by Open through getConfigXml and read by every send afterwards. Ambiente picks the
        /// environment's URLs, PathConfigWS names the file they come from, and DirectoryXsd locates
        /// the schemas used for validation.
        /// </summary>
        private ConfigXml Config { get; set; }
        /// <summary>
        /// Each Open creates these clients anew. A client gets a URL and the certificate only when
        /// the state entry lists one for it.
        /// </summary>
        private wsRecepcao.NFeAutorizacao4 autorizacao { get; set; }
        private wsRetRecepcao.NFeRetAutorizacao4 retAutorizacao { get; set; }
        private wsInutilizacao.NFeInutilizacao4 inutilizacao { get; set; }
        private wsConsulta.NFeConsultaProtocolo4 consulta { get; set; }
        private wsStatusServico.NFeStatusServico4 statusServico { get; set; }
        private wsConsultaCadastro.CadConsultaCadastro4 consultaCadastro { get; set; }
        private wsRecepcaoEvento.NFeRecepcaoEvento4 recepcaoEvento { get; set; }

        /// <summary>
        /// Builds the SOAP clients for the UF (or SVCAN/SVCRS) in the company's environment, with the URLs of the
        /// file at pathConfigWS. When the state is not found the SP entry is used. Only services with a URL get
        /// the URL and the certificate.
        /// </summary>
        public bool Open(string Uf, string autenticacao, DbNFekcms dbDraberix, out string msg)
        {
            msg = null;
            try
            {
                // dbGlobal is static, so every instance sees the connection of whichever Open ran
                // last.
                dbGlobal = dbDraberix.Db;
                Config = getConfigXml(autenticacao, dbDraberix);

                WebServicesNFe wsNfe = new WebServicesNFe();
                // The path from the company configuration is assigned before wsNfe.Open, so the
                // lookups below use that file's entries.
                wsNfe.PathCfg = Config.PathConfigWS;
                wsNfe.Open();
                WebServiceEstado wsEstado = wsNfe.getWebEstado(Uf, Config.Ambiente);
                // A state with no entry falls back to SP's URLs in the same environment, and Open
                // fails only when SP is missing too. For example, Uf "XX" with no entry but SP
                // present returns true with SP's addresses.
                if (wsEstado == null)
                    wsEstado = wsNfe.getWebEstado("SP", Config.Ambiente);
                if (wsEstado == null)
                {
                    msg = "Web services não configurados para o estado " + Uf;
                    return false;
                }

                // The certificate path and password come from the CDEMPRESAS row whose
                // AUTENTICACAO matches. Certificado.BuscaX509 turns them into the certificate
                // attached to each client.
                DataSet dt = dbDraberix.Db.GetDataSet("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
                X509Certificate2 certificado = Certificado.BuscaX509(dt.GetCell<string>("CAMINHO_CERTIFICADO"), dt.GetCell<string>("SENHA_CERTIFICADO"));

                // Creating fresh clients on every Open keeps certificates from an earlier call
                // from piling up in ClientCertificates.
                autorizacao = new wsRecepcao.NFeAutorizacao4();
                retAutorizacao = new wsRetRecepcao.NFeRetAutorizacao4();
                inutilizacao = new wsInutilizacao.NFeInutilizacao4();
                consulta = new wsConsulta.NFeConsultaProtocolo4();
                statusServico = new wsStatusServico.NFeStatusServico4();
                consultaCadastro = new wsConsultaCadastro.CadConsultaCadastro4();
                recepcaoEvento = new wsRecepcaoEvento.NFeRecepcaoEvento4();

                urlWebServices urls = wsEstado.WebServices;
                var clientes = new List<KeyValuePair<System.Web.Services.Protocols.SoapHttpClientProtocol, string>>
                {
                    new KeyValuePair<System.Web.Services.Protocols.SoapHttpClientProtocol, string>(autorizacao, urls.Recepcao),
                    new KeyValuePair<System.Web.Services.Protocols.SoapHttpClientProtocol, string>(retAutorizacao, urls.RetornoRecepcao),
                    new KeyValuePair<System.Web.Services.Protocols.SoapHttpClientProtocol, string>(inutilizacao, urls.Inutilizacao),
                    new KeyValuePair<System.Web.Services.Protocols.SoapHttpClientProtocol, string>(consulta, urls.Consulta),
                    new KeyValuePair<System.Web.Services.Protocols.SoapHttpClientProtocol, string>(statusServico, urls.StatusServico),
                    new KeyValuePair<System.Web.Services.Protocols.SoapHttpClientProtocol, string>(consultaCadastro, urls.ConsultaCadastro),
                    new KeyValuePair<System.Web.Services.Protocols.SoapHttpClientProtocol, string>(recepcaoEvento, urls.RecepcaoEvento)
                };
                foreach (var cliente in clientes)
                {
                    // An empty or null URL leaves that client as constructed, with no URL or
                    // certificate.
                    if (!String.IsNullOrEmpty(cliente.Value))
                    {
                        cliente.Key.Url = cliente.Value;
                        cliente.Key.ClientCertificates.Add(certificado);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged to the configuration database and reported through msg,
                // and the method returns false.
                msg = "Função Open - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbDraberix.Db, msg);
                return false;
            }
        }

        /// <summary>
        /// Stores the answer of a web service call in RETORNO_TRANSACAO.
        /// </summary>
        private bool GravaRetDB(SitRetorno ret, DbNFe db)
        {
            try
            {
                // The record uses the same adapter and assistant as the note's company database.
                // DTTRANSACAO is the local clock time of the write, not of the answer.
                NFe2.bsRETORNO_TRANSACAO bsRetorno = new NFe2.bsRETORNO_TRANSACAO(db.Adb, db.Sa);
                bsRetorno.Tab.CODTPTRANSACAO = (int)ret.TipoTransacao;
                bsRetorno.Tab.CODMOTIVO = ret.CodRetorno;
                bsRetorno.Tab.MOTIVO = ret.Descricao;
                bsRetorno.Tab.DTTRANSACAO = DateTime.Now;
                bsRetorno.Tab.IDNOTA = ret.IdNota;
                return bsRetorno.Save(enmCrud.Insert);
            }
            catch (Exception ex)
            {
                // Failures are logged and returned as false. Both callers shown ignore the result,
                // so a missing answer record shows only in the log.
                GlobalNfe.GravaLogDb(db.Db, "Função GravaRetDB - Exceção: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Saves the note (gravaDadosNota), builds its XML, signs infNFe, validates it against the schema and
        /// sends it for authorization (synchronous lot). The receipt, the protocol and the status are stored on
        /// the note. Returns the note status (7 authorized); msg carries the schema errors or the answer.
        /// </summary>
        public int RecepcaoNFe(string autenticacao, PacoteEnvio pct, out string[] msg, out string chaveAcesso)
        {
            // Every failure path returns 1, which is also the value status starts with, so callers
            // need msg to tell the two apart.
            msg = new string[0];
            chaveAcesso = null;
            DbNFekcms draberixDb = null;
            DbNFe db = null;
            try
            {
                draberixDb = new DbNFekcms(GlobalNfe.GetDbDraberix());
                db = new DbNFe(conectaBancoPorEmpresa(autenticacao, draberixDb));

                int idNota;
                // gravaDadosNota stores the note first and supplies idNota, which every later
                // write refers to.
                if (!gravaDadosNota(autenticacao, pct, out idNota, db, out msg))
                    return 1;

                string erro;
                if (!ComunicaWebService(pct.Nota.TipoEmissao, pct.Emitente.UF, autenticacao, draberixDb, out erro))
                {
                    msg = new string[] { erro };
                    return 1;
                }

                DadosEnviaNFe envi = preencheEstrutura(autenticacao, pct, idNota, Config, draberixDb, db);
                // Under the NF-e standard, the infNFe id is "NFe" followed by the 44-digit access
                // key, and Remove(0, 3) drops that prefix: "NFe3519..." becomes "3519...". The key
                // is written to the note before signing, so it is there even when validation
                // fails.
                chaveAcesso = envi.nfe.infNfe.id.Remove(0, 3);
                modificaNotaWeb(autenticacao, idNota.ToString(), chaveAcesso, TipoModificacaoNota.chaveDeAcesso, db);

                XmlRecepcao layout = new XmlRecepcao(Config);
                layout.AddNota(envi);

                StringWriter stringWriter = new StringWriter();
                // funcaoRecursiva writes through the gravador field, so gravador must point at
                // this StringWriter before the walk. xml is read only after the walk has finished.
                gravador = new XmlTextWriter(stringWriter);
                // docXml is reloaded from the layout's generated XML so that the walk runs over
                // that document.
                layout.docXml.LoadXml(layout.getXml().InnerXml);
                List<DadosImpostoIpiDevolucao> impostoDevolucao = new List<DadosImpostoIpiDevolucao>();
                funcaoRecursiva(layout.docXml.ChildNodes, db.Db, ref impostoDevolucao, false);
                string xml = stringWriter.ToString();

                DataSet dt = draberixDb.Db.GetDataSet("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
                X509Certificate2 cert = Certificado.BuscaX509(dt.GetCell<string>("CAMINHO_CERTIFICADO"), dt.GetCell<string>("SENHA_CERTIFICADO"));
                // AssinaXml leaves its result in Assinatura.XMLStringAssinado, which is read right
                // after. The signature covers the infNFe element and uses a certificate looked up
                // again by autenticacao, not the one Open attached to the clients.
                Assinatura.AssinaXml(xml, EnmNomesTabelas.infNFe.ToString(), cert);
                string innerXML = Assinatura.XMLStringAssinado;

                ValidaXml validaNFE = new ValidaXml();
                validaNFE.validaXML(innerXML, Config.DirectoryXsd);
                // Schema errors stop the send before anything reaches the state. Every error goes
                // back in msg, and the signed XML is stored as an error file.
                if (validaNFE.erros.Count > 0)
                {
                    msg = validaNFE.erros.ToArray();
                    gravaXmlErroNfe(autenticacao, innerXML, chaveAcesso, idNota.ToString(), draberixDb, db);
                    return 1;
                }
                gravaXmlEnvioNfe(autenticacao, innerXML, chaveAcesso, idNota.ToString(), draberixDb, db);

                // geraTagEnviNfe wraps the signed note in the lot envelope with envi.idLote. The
                // configuration is read again here instead of being taken from Config.
                string envio = geraTagEnviNfe(getConfigXml(autenticacao, draberixDb), envi.idLote, innerXML);
                XmlDocument xmlEnvio = new XmlDocument();
                xmlEnvio.LoadXml(envio);
                // The request node is cloned before the call. The answer comes back as an XmlNode,
                // and its OuterXml is parsed again into a separate document.
                string retStr = autorizacao.nfeAutorizacaoLote(xmlEnvio.CloneNode(true)).OuterXml;
                XmlDocument retorno = new XmlDocument();
                retorno.LoadXml(retStr);

                XmlRetorno retEnvi = new XmlRetorno(retorno, "retEnviNFe");
                // The receipt is stored whenever the answer carries nRec, before the protocol is
                // examined.
                string recibo = retorno.GetElementsByTagName("nRec").Count > 0 ? retorno.GetElementsByTagName("nRec")[0].InnerText : null;
                if (!String.IsNullOrEmpty(recibo))
                    modificaNotaWeb(autenticacao, idNota.ToString(), recibo, TipoModificacaoNota.recibo, db);

                int status = 1;
                XmlNodeList prot = retorno.GetElementsByTagName("infProt");
                // When infProt is present, its cStat goes through retornoStatusNFE to become the
                // note status, and its xMotivo replaces msg. The protocol is stored only when
                // nProt exists, but the status is always stored. The answer is kept as the return
                // file when authorized and as an error file otherwise.
                if (prot.Count > 0)
                {
                    XmlElement infProt = (XmlElement)prot[0];
                    string cStat = infProt["cStat"].InnerText;
                    msg = new string[] { infProt["xMotivo"].InnerText };
                    status = retornoStatusNFE(cStat, 1);
                    if (infProt["nProt"] != null)
                        modificaNotaWeb(autenticacao, idNota.ToString(), infProt["nProt"].InnerText, TipoModificacaoNota.protocolo, db);
                    modificaNotaWeb(autenticacao, idNota.ToString(), status.ToString(), TipoModificacaoNota.status, db);
                    if (status == (int)StatusNFE.Autorizado)
                        gravaXmlRetornoNfe(autenticacao, recibo, chaveAcesso, retStr, idNota.ToString(), false, draberixDb, db);
                    else
                        gravaXmlErroNfe(autenticacao, retStr, chaveAcesso, idNota.ToString(), draberixDb, db);
                }
                else
                {
                    // Without infProt, the lot answer's own xMotivo becomes the message. A receipt
                    // makes the result AguardandoRetorno, which RetRecepcao can follow up by
                    // receipt. This status is only returned, never written to the note.
                    msg = new string[] { retEnvi.getValue("xMotivo").ToString() };
                    if (!String.IsNullOrEmpty(recibo))
                        status = (int)StatusNFE.AguardandoRetorno;
                }
                // The answer is recorded whatever its outcome, after the note fields have been
                // updated.
                GravaRetDB(layout.Retorno(retorno, TipoArquivo.Recepcao, idNota), db);
                return status;
            }
            catch (Exception ex)
            {
                msg = new string[] { "Função RecepcaoNFe - Exceção: " + ex.Message };
                // draberixDb is null only when the first connection step threw, and in that case
                // nothing can be logged.
                if (draberixDb != null)
                    GlobalNfe.GravaLogDb(draberixDb.Db, msg[0]);
                return 1;
            }
        }

        /// <summary>
        /// Asks for the result of a lot by its receipt and stores protocol and status on the note. Returns the
        /// note status.
        /// </summary>
        private int RetRecepcao(string autenticacao, string recibo, string idNota, out string msg, out string chaveAcesso)
        {
            // This method has no catch, so connection, SOAP and parsing exceptions reach the
            // caller.
            msg = "";
            chaveAcesso = null;
            DbNFekcms draberixDb = new DbNFekcms(GlobalNfe.GetDbDraberix());
            DbNFe db = new DbNFe(conectaBancoPorEmpresa(autenticacao, draberixDb));

            // The clients and Config must be ready before the query. If opening fails, msg holds
            // the reason and 1 is returned.
            if (!RealizaAberturaWsSecretaria(autenticacao, draberixDb, out msg))
                return 1;

            XmlRetRecepcao xmlRet = new XmlRetRecepcao(Config);
            // consReciNFe carries the receipt from the earlier send. The envelope is serialized
            // and parsed again into xmlData for the call.
            xmlRet.AddStatus(new XmlRetRecepcao.consReciNFe(Config, recibo));
            XmlDocument doc = xmlRet.getXml();
            XmlDocument xmlData = new XmlDocument();
            xmlData.LoadXml(doc.InnerXml);
            string retStr = retAutorizacao.nfeRetAutorizacaoLote(xmlData.CloneNode(true)).OuterXml;
            XmlDocument retorno = new XmlDocument();
            retorno.LoadXml(retStr);

            int status = 1;
            XmlNodeList prot = retorno.GetElementsByTagName("infProt");
            if (prot.Count > 0)
            {
                XmlElement infProt = (XmlElement)prot[0];
                msg = infProt["xMotivo"].InnerText;
                // chNFe may be absent from the answer, in which case chaveAcesso stays null and is
                // passed on as null.
                chaveAcesso = infProt["chNFe"] != null ? infProt["chNFe"].InnerText : null;
                status = retornoStatusNFE(infProt["cStat"].InnerText, 1);
                if (infProt["nProt"] != null)
                    modificaNotaWeb(autenticacao, idNota, infProt["nProt"].InnerText, TipoModificacaoNota.protocolo, db);
                modificaNotaWeb(autenticacao, idNota, status.ToString(), TipoModificacaoNota.status, db);
                // Only an authorized result writes an XML file here. Other statuses are stored on
                // the note without an error file.
                if (status == (int)StatusNFE.Autorizado)
                    gravaXmlRetornoNfe(autenticacao, recibo, chaveAcesso, retStr, idNota, false, draberixDb, db);
            }
            else
            {
                // Without infProt the status stays 1, and the message comes from retConsReciNFe.
                msg = new XmlRetorno(retorno, "retConsReciNFe").getValue("xMotivo").ToString();
            }
            // idNota arrives as text and is converted with ToInt32 only here, for the answer
            // record.
            GravaRetDB(xmlRet.Retorno(retorno, TipoArquivo.RetRecepcao, idNota.ToInt32()), db);
            return status;
        }
    }
}
