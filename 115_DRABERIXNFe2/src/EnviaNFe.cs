using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using DRABERIX.NFe2.wsRecepcao;
using DRABERIX.NFe2.wsRetRecepcao;
using DRABERIX.NFe2.wsConsulta;
using DRABERIX.NFe2.wsInutilizacao;
using DRABERIX.NFe2.wsStatusServico;
using DRABERIX.NFe2.LayoutsXml;
using Draberix.Database;
using System.Security.Cryptography.X509Certificates;
using Draberix.Class;
using DRABERIX.NFe2.wsConsultaCadastro;
using System.Security.Permissions;
using System.Security.Policy;
namespace DRABERIX.NFe2
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Sends one voiding request per Notas entry, always with start and end set to the same
        /// number. Each entry's Retorno_cod, Retorno_autorizado and, when accepted,
        /// Retorno_protocolo are written back through Notas[pointer]. msg and status collect one
        /// xMotivo and one cStat per entry, pipe-separated and in order. Returns false if no entry
        /// is accepted. Otherwise the result follows the most recently accepted entry, including
        /// its gravaNota result. Exceptions are only logged, and the partial msg/status are kept.
        /// </summary>
        public bool Inutilizacao(string autenticacao, ref ralmefenDadosInutilizacao[] Notas, out string msg, out string status)
        {
            bool retorno = false;
            msg = "";
            status = "";
            try
            {
                DbNFekcms dbSistema = new DbNFekcms(GlobalNfe.getDbDraberix());
                DbNFe dbase = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbSistema));

                ConfigXml cfg = getConfigXml(autenticacao, dbSistema);

                // Any message from opening the service lands in msg, so the per-entry texts
                // appended later follow it.
                RealizaAberturaWsSecretaria(autenticacao, dbSistema, out msg);

                XmlInutilizacao.inutNFe xml = new XmlInutilizacao.inutNFe(cfg);

                string codiBge = "";
                // Joins company to municipality to state to get the company CNPJ and state
                // acronym. The acronym is turned into the IBGE state code, which serves both as
                // the request UF and as the SOAP header's state.
                System.Data.DataSet DataSet = dbSistema.db.AsDataset(" SELECT E.CNPJ, T.SIGLA FROM CDEMPRESAS E " +
                                                         " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                                                         " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                                                         " WHERE E.AUTENTICACAO = " + dbSistema.dbu.QuotedStr(autenticacao));
                codiBge = dbSistema.getCodIBGE_Estado(ConvertValue.ToString("SIGLA", DataSet));

                // Two-digit year taken from the database server clock rather than the local
                // machine.
                xml.Ano = dbase.db.DateTimeServer().ToString("yy");
                xml.CNPJ = removeCaracteres(ConvertValue.ToString("CNPJ", DataSet));
                xml.UF = codiBge;
                // With an empty array, no request is sent, msg and status keep only the opening
                // result, and false is returned.
                if (Notas.Length > 0)
                {
                    // foreach gives no index, so pointer is advanced by hand to address the same
                    // element in Notas when writing results.
                    int pointer = -1;
                    foreach (ralmefenDadosInutilizacao d in Notas)
                    {
                        pointer++;
                        xml.ModeloNFe = d.modelo;
                        xml.SerieNFe = d.serie;
                        xml.Justificativa = d.justificativa;

                        xml.NrInicial = d.numero.ToString();
                        xml.NrFinal = d.numero.ToString();
                        // The Id is "ID" + UF + yy + CNPJ padded to 14 + model padded to 2 +
                        // series padded to 3 + the number padded to 9, twice (start and end). For
                        // example, series "1" becomes "001" and number 42 becomes "000000042" in
                        // both slots. That gives 2+2+2+14+2+3+9+9 = 43 characters before
                        // removeCaracteres runs on the whole string.
                        xml.Id = removeCaracteres("ID" + xml.UF + xml.Ano + ConvertValue.ToString(xml.CNPJ, 14, '0', HorizontalAlignment.Right) +
                                                   ConvertValue.ToString(xml.ModeloNFe, 2, '0', HorizontalAlignment.Right) + ConvertValue.ToString(xml.SerieNFe, 3, '0', HorizontalAlignment.Right) +
                                                   ConvertValue.ToString(d.numero.ToString(), 9, '0', HorizontalAlignment.Right) +
                                                   ConvertValue.ToString(d.numero.ToString(), 9, '0', HorizontalAlignment.Right));

                        // Config and certificate data are read again on every iteration, so each
                        // request uses the current company settings.
                        cfg = getConfigXml(autenticacao, dbSistema);
                        System.Data.DataSet t = dbSistema.db.AsDataset("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO, NOME_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbSistema.dbu.QuotedStr(autenticacao));
                        string nomeCertificado = ConvertValue.ToString("NOME_CERTIFICADO", t);
                        // With no stored certificate name, it is derived from the certificate path
                        // and password. A lookup error is only logged, and the request still goes
                        // out with whatever name came back.
                        if (nomeCertificado == null || nomeCertificado.Trim() == "")
                        {

                            string erroBuscaCert;
                            nomeCertificado = Certificado.BuscaNomeCertificado(ConvertValue.ToString("CAMINHO_CERTIFICADO", t), ConvertValue.ToString("SENHA_CERTIFICADO", t), out erroBuscaCert);
                            if (!string.IsNullOrEmpty(erroBuscaCert))
                            {
                                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, "Função Inutlização: " + erroBuscaCert);
                            }
                        }

                        XmlInutilizacao can = new XmlInutilizacao(cfg, nomeCertificado);

                        can.AddInutilizacao(xml);


                        XmlDocument xmldoc = can.getXml();


                        XmlDocument result = new XmlDocument();

                        // The built document is re-parsed into a new XmlDocument and deep-cloned,
                        // so the proxy receives a standalone XmlNode.
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xmldoc.OuterXml);
                        XmlNode nodoXML = doc.CloneNode(true);
                        // The header must be set on the shared inutilizacao proxy before the call.
                        // It carries the data version, state code and service type.
                        inutilizacao.nfeCabecMsgValue = (wsInutilizacao.nfeCabecMsg)geraCabecalho(cfg.VersaoDados, codiBge, enmTipoWebService.INUTILIZACAO);
                        //envia o XML E RESPOSTA A RESPOSTA NA VARIÁVEL
                        string strRetorno = inutilizacao.nfeInutilizacaoNF2(nodoXML).OuterXml;


                        result.LoadXml(strRetorno);
                        // cStat and xMotivo are both read from the infInut element of the reply.
                        int cod = new XmlRetorno(result.ChildNodes, "infInut").getValue("cStat").ToInt();
                        string retornoMsg = new XmlRetorno(result.ChildNodes, "infInut").getValue("xMotivo").ToString();
                        msg += retornoMsg + "|";
                        status += cod.ToString() + "|";

                        Notas[pointer].Retorno_cod = cod;
                        // Only cStat 102, 206 or 563 count as accepted for this entry. Any other
                        // code leads to the error-XML branch below.
                        Notas[pointer].Retorno_autorizado = cod == 102 || cod == 206 || cod == 563;

                        if (Notas[pointer].Retorno_autorizado)
                        {
                            retorno = true;

                            string protocolo = "";

                            try
                            {
                                // Reads nProt first. If it is empty, the protocol is cut from
                                // xMotivo between '[' and ']', starting 7 characters after '['.
                                // For "[nProt:12345]" that gives "12345". If the text is too
                                // short, Substring throws, the exception is swallowed, and
                                // protocolo stays empty.
                                protocolo = new XmlRetorno(result.ChildNodes, "infInut").getValue("nProt").ToString();
                                if (string.IsNullOrEmpty(protocolo))
                                {
                                    try
                                    {
                                        int ini = retornoMsg.IndexOf("[");
                                        int fim = retornoMsg.IndexOf("]");
                                        if (ini >= 0 && fim >= 0)
                                        {
                                            ini += 7;
                                            protocolo = retornoMsg.Substring(ini, fim - ini);
                                        }
                                    }
                                    catch { }
                                }
                            }
                            catch
                            {
                                //excessão que a notá teme nprot, mas é desnecessária 
                            }

                            // Builds the local NOTA row for a voided number with status 8. Server
                            // time fills emission, movement date and movement time, and AMBIENTE
                            // is the first character of the config's Ambiente text.
                            NOTA nota = new NOTA();
                            nota.CODSTATUSNFE = 8;
                            nota.DTEMISSAO = dbase.db.DateTimeServer();
                            nota.DTMOVTO = dbase.db.DateTimeServer();
                            nota.HRMOVTO = dbase.db.DateTimeServer();
                            nota.NRNOTA = ConvertValue.ToInt(d.numero);
                            nota.NRSERIE = ConvertValue.ToInt(d.serie);
                            nota.MODELO = d.modelo;
                            nota.AMBIENTE = cfg.Ambiente.ToString().Substring(0, 1);
                            nota.NRPROTOCOL = protocolo;
                            Notas[pointer].Retorno_protocolo = protocolo;

                            int idNfeTratado = 0;

                            // Existence is checked by number and series only; the model plays no
                            // part in the match.
                            if (dbase.db.SQL("SELECT COUNT(*) FROM NOTA WHERE NRNOTA = " + nota.NRNOTA.ToString() +
                                             " AND NRSERIE = " + nota.NRSERIE.ToString()).ToInt() == 0)
                            {
                                string msgGrava = "";
                                // ANDing means a failed insert turns retorno false, though a later
                                // accepted entry sets it true again. The insert also supplies the
                                // new IDNOTA.
                                retorno &= gravaNota(autenticacao, nota, out idNfeTratado, dbase, out msgGrava);

                                if (!retorno)
                                {
                                    // gravaNota's message is appended without a pipe, so it joins
                                    // the current entry's text rather than forming its own slot.
                                    msg += msgGrava;
                                }

                            }
                            else
                            {
                                //recupera valor do idnfetratado
                                idNfeTratado = dbase.db.SQL("SELECT IDNOTA FROM NOTA WHERE NRNOTA = " + nota.NRNOTA.ToString() +
                                                            " AND NRSERIE = " + nota.NRSERIE.ToString()).ToInt();

                                if (!string.IsNullOrEmpty(protocolo))
                                {
                                    modificaNotaWeb(autenticacao, idNfeTratado.ToString(), protocolo, enmTipoModificacaoNota.Protocolo, dbase);
                                    modificaNotaWeb(autenticacao, idNfeTratado.ToString(), "8", enmTipoModificacaoNota.Status, dbase);
                                }
                            }

                            //grava retorno em dlltransacao
                            GravaRetDB(can.Retorno(result, EnmTipoArquivo.Inutilizacao, idNfeTratado), dbase);

                            //grava log xml
                            gravaXmlRetornoInutilizacao(autenticacao, protocolo, result.OuterXml, idNfeTratado, dbSistema, dbase);
                        }
                        else
                        {
                            // Rejected entries keep the XML that was sent, keyed by the computed
                            // Id and the number, and no NOTA row is touched.
                            gravaXmlErroInutilizacao(autenticacao, nodoXML.OuterXml, xml.Id, d.numero.ToString(), dbSistema, dbase);
                        }
                    }

                    if (msg.Length > 0)
                    {
                        // Each entry appended "text|", so dropping the last character turns "A|B|"
                        // into "A|B".
                        msg = msg.Remove(msg.Length - 1, 1); //remove ultimo pipe
                    }

                    if (status.Length > 0)
                    {
                        status = status.Remove(status.Length - 1, 1);
                    }
                }
            }
            catch (Exception exce)
            {
                // The exception text is only logged; callers see it only through the false return
                // and partial msg/status.
                string erroMsg = "Função Inutilizacao - Exceção: " + exce.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erroMsg);
            }
            return retorno;
        }
        /// <summary>
        /// Queries the service by the access key stored in the NOTA row and returns the database
        /// status code that retornoStatusNFE maps the reply to. Returns 1 when no row exists or the
        /// reply's chNFe cannot be read. Returns the stored status unchanged when the reply is for
        /// another key. msg is replaced by the opening message, if any, and later by xMotivo.
        /// chaveAcesso is set only when the new status is 7.
        /// </summary>
        private int ConsultaStatus(string autenticacao, string nrnota, string serie, ref string msg, out string chaveAcesso)
        {
            chaveAcesso = null;

            DbNFekcms dbSistema = new DbNFekcms(GlobalNfe.getDbDraberix());
            DbNFe dbase = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbSistema));

            ConfigXml cfg = getConfigXml(autenticacao, dbSistema);

            //requisita pela conexão SOAP
            string msgAbertura;
            RealizaAberturaWsSecretaria(autenticacao, dbSistema, out msgAbertura);
            if (!string.IsNullOrEmpty(msgAbertura))
            {
                msg = msgAbertura;
            }
            // An empty series means 0. A non-numeric series throws here; only Consulta's catch
            // handles it.
            int serieInt = string.IsNullOrEmpty(serie) ? 0 : Convert.ToInt32(serie);
            System.Data.DataSet dados = dbase.db.AsDataset("SELECT * FROM NOTA WHERE NRNOTA = " + dbase.dbu.QuotedStr(nrnota) + " AND NRSERIE = '" + serieInt.ToString() + "'");
            if (dados.Tables.Count > 0 && dados.Tables[0].Rows.Count > 0)
            {
                string idnota = ConvertValue.ToString("IDNOTA", dados);
                int CODSTATUSNFE = ConvertValue.ToInt("CODSTATUSNFE", dados);
                string recibo = ConvertValue.ToString("RECIBO", dados);
                string chaveAcessoComparativa = ConvertValue.ToString("CHAVEACESSO", dados);

                #region comunicacaoNomeNota
                // One query supplies both the certificate fields and the state acronym needed for
                // the IBGE code.
                System.Data.DataSet DataSet = dbSistema.db.AsDataset(" SELECT E.CAMINHO_CERTIFICADO, E.SENHA_CERTIFICADO, E.NOME_CERTIFICADO, T.SIGLA FROM CDEMPRESAS E " +
                                                         " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                                                         " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                                                         " WHERE E.AUTENTICACAO = " + dbSistema.dbu.QuotedStr(autenticacao));
                string codiBge = dbSistema.getCodIBGE_Estado(ConvertValue.ToString("SIGLA", DataSet));

                string nomeCertificado = ConvertValue.ToString("NOME_CERTIFICADO", DataSet);
                if (nomeCertificado == null || nomeCertificado.Trim() == "")
                {
                    string erroBuscaCert;
                    nomeCertificado = Certificado.BuscaNomeCertificado(ConvertValue.ToString("CAMINHO_CERTIFICADO", DataSet), ConvertValue.ToString("SENHA_CERTIFICADO", DataSet), out erroBuscaCert);
                    if (!string.IsNullOrEmpty(erroBuscaCert))
                    {
                        GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, "Função ConsultaStatus: " + erroBuscaCert);
                    }
                }

                #endregion

                XmlConsulta can = new XmlConsulta(cfg, nomeCertificado);

                // The request is built from the stored CHAVEACESSO, which is later compared with
                // the reply's chNFe.
                can.AddStatus(new XmlConsulta.consSitNFe(cfg, chaveAcessoComparativa));

                XmlDocument xmldoc = can.getXml();

                XmlDocument result = new XmlDocument();

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmldoc.InnerXml);
                XmlNode nodoXML = doc.CloneNode(true);
                consulta.nfeCabecMsgValue = (wsConsulta.nfeCabecMsg)geraCabecalho(cfg.VersaoDados, codiBge, enmTipoWebService.CONSULTA);
                //envia o XML E RESPOSTA A RESPOSTA NA VARIÁVEL
                string strRetorno = consulta.nfeConsultaNF2(nodoXML).OuterXml;

                result.LoadXml(strRetorno);

                //benchmark - log envio
                if (!string.IsNullOrEmpty(nodoXML.InnerText))
                {
                    gravaXmlErroNfe(autenticacao, "Controle envio da consulta\r\n" + nodoXML.InnerText, nrnota + "_id=" + idnota + "_EnvioConsulta", idnota, dbSistema, dbase);
                }

                //benchmark - log retorno
                if (!string.IsNullOrEmpty(strRetorno))
                {
                    gravaXmlErroNfe(autenticacao, "Controle resposta da consulta\r\n" + strRetorno, nrnota + "_id=" + idnota + "_RespostaConsulta", idnota, dbSistema, dbase);
                }

                // CODSTATUS_RETORNO starts at 1, which is what gets returned when reading chNFe
                // throws.
                bool encontrouChave = true;
                string protocolo = "";
                string nProtCan = "";
                int CODSTATUS_RETORNO = 1;
                string returnStatus = null;

                //verifica se é o mesmo chNFe
                try
                {
                    // Only a reply whose chNFe equals the stored key is applied. A mismatch
                    // returns the stored status at once, appends an error text, and skips
                    // GravaRetDB.
                    returnStatus = new XmlRetorno(result, "retConsSitNFe").getValue("chNFe").ToString();
                    if (chaveAcessoComparativa == returnStatus)
                    {
                        msg = new XmlRetorno(result.ChildNodes, "retConsSitNFe").getValue("xMotivo").ToString();
                        // protocolo receives cStat here, not a protocol number; retornoStatusNFE
                        // later maps it to a database status.
                        protocolo = new XmlRetorno(result, "retConsSitNFe").getValue("cStat").ToString();
                        XmlDocument xmlCancel = new XmlDocument();
                        XmlDocument xmlPrinc = new XmlDocument();
                        // The protocol to store is tried in order: cancellation nProt from
                        // retCancNFe, then authorisation nProt from protNFe, and an empty string
                        // if neither parses.
                        try
                        {
                            string strXmlCacel = new XmlRetorno(result, "retConsSitNFe").getValue("retCancNFe").ToString();
                            xmlCancel.LoadXml(strXmlCacel);
                            nProtCan = new XmlRetorno(xmlCancel, "infCanc").getValue("nProt").ToString();
                        }
                        catch
                        {
                            try
                            {
                                string strXml = new XmlRetorno(result, "retConsSitNFe").getValue("protNFe").ToString();
                                xmlPrinc.LoadXml(strXml);
                                nProtCan = new XmlRetorno(xmlPrinc, "infProt").getValue("nProt").ToString();
                            }
                            catch
                            {
                                nProtCan = "";
                            }
                        }
                    }
                    else
                    {
                        encontrouChave = false;
                        msg += "Erro ao consultar nota. Chave de acesso retornada diferente da consultada.\n"; ;
                        return CODSTATUSNFE;
                    }
                }
                catch
                {
                    protocolo = "";
                    encontrouChave = false;
                }


                if (encontrouChave)
                {
                    // The current stored status is passed along with the reply code to
                    // retornoStatusNFE.
                    CODSTATUS_RETORNO = retornoStatusNFE(protocolo, CODSTATUSNFE); //converte codigo soap para codigo banco

                    // The protocol is written whenever one was found, even if the status does not
                    // change.
                    if (nProtCan != "")
                    {
                        modificaNotaWeb(autenticacao, idnota, nProtCan, enmTipoModificacaoNota.Protocolo, dbase);
                    }

                    // The status is rewritten when it changed, and also whenever the stored status
                    // is 7, even if unchanged.
                    if (CODSTATUSNFE != CODSTATUS_RETORNO || CODSTATUSNFE == 7)
                    {

                        modificaNotaWeb(autenticacao, idnota, CODSTATUS_RETORNO.ToString(), enmTipoModificacaoNota.Status, dbase);

                        // For a positive new status: 4 stores nothing more, 11 saves the reply
                        // with the flag true, and any other value saves it with false. Status 7
                        // then also sends the email. A zero or negative status removes the note's
                        // XML file.
                        if (CODSTATUS_RETORNO > 0)
                        {

                            if (CODSTATUS_RETORNO != 4)
                            {
                                if (CODSTATUS_RETORNO != 11)
                                {

                                    gravaXmlRetornoNfe(autenticacao, recibo, chaveAcessoComparativa, result.OuterXml, idnota, false, dbSistema, dbase);

                                    if (CODSTATUS_RETORNO == 7)
                                    {
                                        // The key is handed back only on the 7 path, together with
                                        // the email result appended to msg.
                                        chaveAcesso = chaveAcessoComparativa;

                                        string errorMsg = "";
                                        bool sucessoEnvio = EnviaEmailNFe(autenticacao, idnota, out errorMsg);

                                        if (sucessoEnvio)
                                        {
                                            msg += "\nEmail enviado com sucesso para o destinatário";
                                        }
                                        else
                                        {
                                            msg += "\nErro ao enviar email ao destinatário." + errorMsg;
                                        }

                                    }

                                }
                                else
                                {
                                    gravaXmlRetornoNfe(autenticacao, recibo, chaveAcessoComparativa, result.OuterXml, idnota, true, dbSistema, dbase);
                                }
                            }

                        }
                        else
                        {
                            removeArquivoXml(autenticacao, idnota, dbSistema, dbase);
                        }
                    }
                }


                // The reply is recorded for every matching or unreadable response, keyed by the
                // row's IDNOTA.
                bool OK = GravaRetDB(can.Retorno(result, EnmTipoArquivo.Consulta, ConvertValue.ToInt("IDNOTA", dados)), dbase);

                return CODSTATUS_RETORNO;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// Picks how to answer a status request from the stored CODSTATUSNFE. 8, 10 and 3 are
        /// returned without contacting any service. 4 is resolved by receipt (RetRecepcao) or by
        /// access key (ConsultaStatus), according to tipoConsulta. 7 returns the stored key. Any
        /// other value, including 4 with another tipoConsulta, is returned as stored. No row gives
        /// 1, and an exception gives 0 with "Erro: " plus the message.
        /// </summary>
        public int Consulta(string autenticacao, string nrnota, string serie, enmTipoConsulta tipoConsulta, out string msg, out string chaveAcesso)
        {
            chaveAcesso = null;
            try
            {
                DbNFekcms dbSistema = new DbNFekcms(GlobalNfe.getDbDraberix());
                DbNFe dbase = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbSistema));

                ConfigXml cfg = getConfigXml(autenticacao, dbSistema);

                int serieInt = string.IsNullOrEmpty(serie) ? 0 : Convert.ToInt32(serie);
                System.Data.DataSet dados = dbase.db.AsDataset("SELECT * FROM NOTA WHERE NRNOTA = " + dbase.dbu.QuotedStr(nrnota) + " AND NRSERIE = '" + serieInt.ToString() + "'");

                msg = "";
                // Read before the row check. When there is no row, the value is never used because
                // 1 is returned.
                int CODSTATUSNFE = ConvertValue.ToInt("CODSTATUSNFE", dados);
                if (dados.Tables.Count > 0 && dados.Tables[0].Rows.Count > 0)
                {
                    if (CODSTATUSNFE == 8 ||
                        CODSTATUSNFE == 10 ||
                        CODSTATUSNFE == 3)
                    {
                        return CODSTATUSNFE;
                    }
                    else if (CODSTATUSNFE == 4)
                    {
                        if (tipoConsulta == enmTipoConsulta.RECIBO)
                        {
                            return RetRecepcao(autenticacao, ConvertValue.ToString("RECIBO", dados), ConvertValue.ToString("IDNOTA", dados), out msg, out chaveAcesso);
                        }
                        else if (tipoConsulta == enmTipoConsulta.CHAVE_ACESSO)
                        {
                            return ConsultaStatus(autenticacao, nrnota, serie, ref msg, out chaveAcesso);
                        }
                    }

                    if (CODSTATUSNFE == 7)
                    {
                        chaveAcesso = ConvertValue.ToString("CHAVEACESSO", dados);
                        return 7;
                    }

                }
                else
                {
                    return 1;
                }

                return CODSTATUSNFE;
            }
            catch (Exception exce)
            {
                msg = "Erro: " + exce.Message;
                string erroMsg = "Função Consulta - Exceção: " + exce.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erroMsg);
                return 0;
            }
        }
        /// <summary>
        /// servicoOK reports what the service said (sRetorno.Transacao), while the return value
        /// reports whether GravaRetDB stored it. When GlobalNfe.consultarStatusServico is off,
        /// nothing is sent and both come back true. Open's msg is replaced by a fixed text when
        /// opening fails.
        /// </summary>
        public bool StatusServico(string autenticacao, out bool servicoOK, out string msg)
        {
            msg = null;
            if (GlobalNfe.consultarStatusServico)
            {
                try
                {
                    DbNFekcms dbSistema = new DbNFekcms(GlobalNfe.getDbDraberix());
                    DbNFe dbase = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbSistema));

                    // A scalar query returns only the state acronym. It drives both Open and the
                    // IBGE code used in the request body and header.
                    string estado = dbSistema.db.SQL(" SELECT T.SIGLA FROM CDEMPRESAS E " +
                                                      " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                                                      " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                                                      " WHERE E.AUTENTICACAO = " + dbSistema.dbu.QuotedStr(autenticacao)).ToString();

                    if (Open(estado, autenticacao, dbSistema, out msg))
                    {
                        string codiBge = dbSistema.getCodIBGE_Estado(estado);
                        ConfigXml cfg = getConfigXml(autenticacao, dbSistema);

                        XmlStatus can = new XmlStatus(cfg);
                        can.AddStatus(new XmlStatus.consStatServ(cfg, codiBge));
                        XmlDocument xmldoc = can.getXml();

                        XmlDocument result = new XmlDocument();

                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xmldoc.InnerXml);
                        XmlNode nodoXML = doc.CloneNode(true);
                        statusServico.nfeCabecMsgValue = (wsStatusServico.nfeCabecMsg)geraCabecalho(cfg.VersaoDados, codiBge, enmTipoWebService.STATUS);
                        //envia o XML E RESPOSTA A RESPOSTA NA VARIÁVEL
                        string strRetorno = statusServico.nfeStatusServicoNF2(nodoXML).OuterXml;

                        result.LoadXml(strRetorno);

                        // The id passed is 0 because this reply belongs to no note.
                        SitRetorno sRetorno = can.Retorno(result, EnmTipoArquivo.StatusServico,0);

                        servicoOK = sRetorno.Transacao;

                        return GravaRetDB(sRetorno, dbase);
                    }
                    else
                    {
                        msg = "Não foi possível realizar a abertura do WebService.";
                        servicoOK = false;
                        return false;
                    }
                }
                catch (Exception exce)
                {
                    msg = exce.Message;
                    servicoOK = false;
                    string erroMsg = "Função StatusServico - Exceção: " + exce.Message;
                    GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erroMsg);
                    return false;
                }
            }
            else
            {
                servicoOK = true;
                return true;
            }
        }
        /// <summary>
        /// Deletes a note and its child rows only when the CODSTATUSNFE of the note with this
        /// number is 3. The series is not part of the match. Every DELETE runs even after an
        /// earlier one fails, and the result is true only if all of them reported success. Child
        /// tables are cleared before the NOTA row they reference by IDNOTA.
        /// </summary>
        public bool RemoveNota(string autenticacao, string nrnota)
        {
            DbNFekcms dbSistema = new DbNFekcms(GlobalNfe.getDbDraberix());
            DbNFe dbase = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbSistema));

            if (dbase.db.SQL("SELECT CODSTATUSNFE FROM NOTA WHERE NRNOTA = " + dbase.dbu.QuotedStr(nrnota)).ToString() == "3")
            {
                Boolean excluiu;
                // The id is re-read with CODSTATUSNFE = 3 in the filter, so it belongs to a note
                // in that state.
                int idnota = dbase.db.SQL("SELECT IDNOTA FROM NOTA WHERE NRNOTA = " + dbase.dbu.QuotedStr(nrnota) + " AND CODSTATUSNFE = 3").ToInt();
                excluiu = dbase.db.ToModify("DELETE FROM TRIBUTACAO WHERE IDNOTA=" + idnota.ToString());//Exclui da Tabela Tributacao
                excluiu &= dbase.db.ToModify("DELETE FROM ITEM WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela de Item
                excluiu &= dbase.db.ToModify("DELETE FROM DESTINATARIO WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela Destinatario
                excluiu &= dbase.db.ToModify("DELETE FROM TRANSPORTADORA WHERE IDNOTA=" + idnota.ToString());
                excluiu &= dbase.db.ToModify("DELETE FROM FATURA WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela FATURA
                excluiu &= dbase.db.ToModify("DELETE FROM DUPLICATA WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela Duplicata
                excluiu &= dbase.db.ToModify("DELETE FROM TOTAL WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela Total
                excluiu &= dbase.db.ToModify("DELETE FROM RETIRADA WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela RETIRADA
                excluiu &= dbase.db.ToModify("DELETE FROM ENTREGA WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela ENTREGA
                excluiu &= dbase.db.ToModify("DELETE FROM REFNF WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela REFNF
                excluiu &= dbase.db.ToModify("DELETE FROM REFECF WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela REFECF
                excluiu &= dbase.db.ToModify("DELETE FROM NOTA WHERE IDNOTA=" + idnota.ToString());//Exlui da Tabela Nota
                return excluiu;
            }
            else return false;
        }
        /// <summary>
        /// Delegates to the system database, opening a new DbNFekcms on each call.
        /// </summary>
        public int getIdMunicipio(string Municipio, string UF)
        {
            DbNFekcms dbSistema = new DbNFekcms(GlobalNfe.getDbDraberix());
            return dbSistema.getIdMunicipio(Municipio, UF);
        }
        /// <summary>
        /// Same delegation as getIdMunicipio, keyed by state acronym only.
        /// </summary>
        public int getIdEstado(string UF)
        {
            DbNFekcms dbSistema = new DbNFekcms(GlobalNfe.getDbDraberix());
            return dbSistema.getIdEstado(UF);
        }
        /// <summary>
        /// cadastro is both input and output. Its CNPJ, CPF and IE are passed through
        /// removeCaracteres before the request, and on success preencheConsultaCadastro fills it
        /// from the reply. Returns the reply's Transacao. On failure, msg gets "code =&gt;
        /// description", or a fixed text when the service returns null or cannot be opened.
        /// Exceptions set msg to their message and are logged.
        /// </summary>
        public bool ConsultaCadastro(string autenticacao, out string msg, ref CLASSES.DADOSCADASTRO cadastro)
        {
            msg = "";
            try
            {
                DbNFekcms dbSistema = new DbNFekcms(GlobalNfe.getDbDraberix());
                DbNFe dbase = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbSistema));

                string estado = dbSistema.db.SQL(" SELECT T.SIGLA FROM CDEMPRESAS E " +
                                                  " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                                                  " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                                                  " WHERE E.AUTENTICACAO = " + dbSistema.dbu.QuotedStr(autenticacao)).ToString();
                if (Open(estado, autenticacao, dbSistema, out msg))
                {
                    System.Data.DataSet DataSet = dbSistema.db.AsDataset("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO, NOME_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbSistema.dbu.QuotedStr(autenticacao));

                    // Same certificate fallback as in Inutilizacao: derive the name from path and
                    // password when none is stored, and only log a lookup error.
                    string nomeCertificado = ConvertValue.ToString("NOME_CERTIFICADO", DataSet);
                    if (nomeCertificado == null || nomeCertificado.Trim() == "")
                    {
                        string msgerro;
                        nomeCertificado = Certificado.BuscaNomeCertificado(ConvertValue.ToString("CAMINHO_CERTIFICADO", DataSet), ConvertValue.ToString("SENHA_CERTIFICADO", DataSet), out msgerro);
                        if (!string.IsNullOrEmpty(msgerro))
                        {
                            GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, "Função ConsultaCadastro: " + msgerro);
                        }
                    }

                    string codiBge = dbSistema.getCodIBGE_Estado(estado);

                    

                    ConfigXml cfgCad = getConfigXml(autenticacao, dbSistema);

                    XmlConsCadastro can = new XmlConsCadastro(cfgCad, nomeCertificado);

                    // The cleaned values are written back into cadastro, so the caller sees the
                    // stripped versions afterwards.
                    cadastro.CONS_CNPJ = removeCaracteres(cadastro.CONS_CNPJ);
                    cadastro.CONS_CPF = removeCaracteres(cadastro.CONS_CPF);
                    cadastro.CONS_UF = cadastro.CONS_UF;

                    cadastro.CONS_IE = removeCaracteres(cadastro.CONS_IE);
                    

                    can.AddStatus(new XmlConsCadastro.ConsCad(cfgCad, cadastro));

                    XmlDocument xmldoc = can.getXml(true);

                    XmlDocument result = new XmlDocument();

                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmldoc.InnerXml);
                    XmlNode nodoXML = doc.CloneNode(true);
                    consultaCadastro.nfeCabecMsgValue = (wsConsultaCadastro.nfeCabecMsg)geraCabecalho(cfgCad.VersaoDados, codiBge, enmTipoWebService.CONSULTACADASTRO); 
                    
                    
                    // The proxy result is checked for null before OuterXml is read. A null result
                    // is reported as no response rather than thrown.
                    XmlNode nodoResultado = consultaCadastro.consultaCadastro2(nodoXML);
                    if (nodoResultado != null)
                    {
                        string strRetorno = nodoResultado.OuterXml;

                        result.LoadXml(strRetorno);

                        SitRetorno sRetorno = can.Retorno(result);
                        // The reply is recorded whether or not the transaction succeeded, and
                        // before cadastro is filled.
                        GravaRetDB(sRetorno, dbase);

                        if (sRetorno.Transacao)
                        {
                            preencheConsultaCadastro(result, ref cadastro);
                        }
                        else
                        {
                            msg = sRetorno.CodRetorno.ToString() + " => " + sRetorno.Descricao;
                        }
                        return sRetorno.Transacao; ;
                    }
                    else
                    {
                        msg = "Erro! Web service de consulta de cadastro não respondeu a requisição.";
                        return false;
                    }


                }
                else
                {
                    msg = "Não foi possível realizar a abertura do WebService de consulta de cadastro.";
                    return false;

                }
            }
            catch (Exception exce)
            {
                msg = exce.Message;
                string erroMsg = "Função ConsultaCadastro - Exceção: " + exce.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erroMsg);
                return false;
            }
        }
    }
}
