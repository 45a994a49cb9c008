/*
 * Sends NF-e correction-letter and cancellation events to the state web service and keeps their
 * XML and results. Each public method finds the note by number and series in the company's own
 * database and checks its status code. It then builds the event layout, renders and sends the XML
 * through recepcaoEvento with a fresh header, and reads cStat first from retEnvEvento and then
 * from infEvento. Accepted events are saved to the database and written as files under the
 * company's CNPJ folder, and rejected ones go to XML_ERRO. The private helpers share one pattern:
 * prepare folders, resolve config and CNPJ, write the file and sometimes update NOTA.
 */
using System;
using System.Collections.Generic;
using DRABERIX.NFe2.wsRecepcaoEvento;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using Draberix.Functions;
using System.Data;
using System.IO;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Web service client used by both event methods. This file only reads it and sets its
        /// header before each call, so it must be assigned elsewhere first. If it is null, the call
        /// throws, the outer catch logs the exception and the method returns false.
        /// </summary>
        private RecepcaoEvento recepcaoEvento { get; set; }

        /// <summary>
        /// Sends a correction letter for the note named by pctCarta.NRNOTA and SERIE and returns
        /// true only when the event-level code is 135. msg gathers "|"-separated status texts, and
        /// status holds the batch code, optionally followed by " e " and the event code, for
        /// example "128 e 135". On success, pctCarta receives the protocol and the registration
        /// time from the reply.
        /// </summary>
        public bool EnviarEventoCartaCorrecao(string autenticacao, ref EVENTO_CCORRECAO pctCarta, out string msg, out string status)
        {
            bool retorno = false;
            msg = "";
            status = "";

            try
            {
                // Two connections are used: the DbNFekcms one for company data, certificate and
                // state code, and the per-company one, chosen by autenticacao, for NOTA,
                // CARTACORRECAO and STATUSNFE.
                DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());
                DbNFe dbNfe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));
                ConfigXml config = getConfigXml(autenticacao, dbDraberix);

                // Whatever this writes to msg stays at the front, because later steps append to
                // msg with +=.
                RealizaAberturaWsSecretaria(autenticacao, dbDraberix, out msg);

                DataSet dsNota = dbNfe.db.AsDataset("SELECT * FROM NOTA WHERE NRNOTA = " + dbDraberix.dbu.QuotedStr(Convert.ToString(pctCarta.NRNOTA)) + " AND NRSERIE = " + dbDraberix.dbu.QuotedStr(Convert.ToString(pctCarta.SERIE)));
                // The status code is read before the row check, but it is only acted on once a row
                // is known to exist.
                int codStatusNfe = ConvertValue.ToInt("CODSTATUSNFE", dsNota);
                if (dsNota.Tables.Count > 0 && dsNota.Tables[0].Rows.Count > 0)
                {
                    // Only notes with status 7 go on. Any other code is looked up in STATUSNFE and
                    // rejected with status "0", and the message says only authorized notes may
                    // receive a letter.
                    if (codStatusNfe == 7)
                    {
                        pctCarta.IDNOTA = ConvertValue.ToInt("IDNOTA", dsNota);
                        // Fixed condition-of-use text that goes into the event's Condicao field
                        // and is also stored with the saved event record.
                        string comentario = "A Carta de Correção é disciplinada pelo § 1º-A do art. 7º do Convênio S/N, de 15 de dezembro de 1970 e pode ser utilizada para regularização de erro ocorrido na emissão de documento fiscal, desde que o erro não esteja relacionado com: I - as variáveis que determinam o valor do imposto tais como: base de cálculo, alíquota, diferença de preço, quantidade, valor da operação ou da prestação; II - a correção de dados cadastrais que implique mudança do remetente ou do destinatário; III - a data de emissão ou de saída.";

                        LayoutsXml.XmlCartaCorrecao.envEvento evento = new LayoutsXml.XmlCartaCorrecao.envEvento(config);

                        // Company CNPJ and state abbreviation. getCodIBGE_Estado turns the
                        // abbreviation into the code used both as the event's Orgao and in the
                        // SOAP header.
                        DataSet dsDados = dbDraberix.db.AsDataset(" SELECT E.CNPJ, T.SIGLA FROM CDEMPRESAS E " +
                            " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                            " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                            " WHERE E.AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao));
                        string orgao = dbDraberix.getCodIBGE_Estado(ConvertValue.ToString("SIGLA", dsDados));

                        evento.CNPJ = removeCaracteres(ConvertValue.ToString("CNPJ", dsDados));
                        evento.ChaveAcesso = ConvertValue.ToString("CHAVEACESSO", dsNota);
                        evento.Condicao = comentario;
                        // Line breaks in the user's correction text are turned into spaces, so the
                        // text sent is a single line.
                        evento.Correcao = pctCarta.CORRECAO.Replace("\n", " ");
                        evento.CPF = null;
                        // The event time is the database server clock minus 30 seconds, with its
                        // offset. A server time of 10:00:30 at -03:00 gives "…T10:00:00-03:00".
                        // The same DateTime is stored later as DHEVENTO.
                        DateTime dataHora = dbNfe.db.DateTimeServer().AddSeconds(-30);
                        evento.DataHora = dataHora.ToString("yyyy-MM-ddTHH:mm:sszzz");
                        evento.Descricao = "Carta de Correção";
                        // The batch id is one above the highest IDCARTACORRECAO. With a maximum of
                        // 41, IdLote is "42" and is passed to formaXml.
                        evento.IdLote = (dbNfe.db.SQL("SELECT MAX(IDCARTACORRECAO) FROM CARTACORRECAO").ToInt() + 1).ToString();
                        // The sequence is this note's stored letters plus one, padded to two
                        // digits: two stored letters give "03". Only rows saved in CARTACORRECAO
                        // count, so a letter that gravaCartaCorrecao fails to store does not
                        // advance the next sequence.
                        evento.NumSeq = (dbNfe.db.SQL("SELECT COUNT(*) FROM CARTACORRECAO CC INNER JOIN NOTA N ON CC.IDNOTA = N.IDNOTA WHERE N.NRNOTA = " + dbDraberix.dbu.QuotedStr(Convert.ToString(pctCarta.NRNOTA)) + " AND NRSERIE = " + dbDraberix.dbu.QuotedStr(Convert.ToString(pctCarta.SERIE))).ToInt() + 1).ToString("00");
                        evento.Orgao = orgao;
                        evento.Tipo = "110110";
                        evento.VersaoEvento = "1.00";
                        // The Id joins "ID", the event type, the access key and the sequence, for
                        // example "ID110110" followed by the key and "03". removeCaracteres runs
                        // over the whole joined string.
                        evento.Id = removeCaracteres("ID" + evento.Tipo  + evento.ChaveAcesso + evento.NumSeq);

                        // Certificate settings come from a separate query here, while cancellation
                        // reads them in the same query as the CNPJ.
                        DataSet dsMatriz = dbDraberix.db.AsDataset("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO, NOME_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao));
                        
                        string nomeCertificado = ConvertValue.ToString("NOME_CERTIFICADO", dsMatriz);

                        // When no certificate name is stored, it is looked up from the file path
                        // and password. A lookup message is only logged, so the send goes ahead
                        // even if the name is still empty.
                        if (nomeCertificado == null || nomeCertificado.Trim() == "")
                        {
                            string msgName;
                            nomeCertificado = Certificado.BuscaNomeCertificado(ConvertValue.ToString("CAMINHO_CERTIFICADO", dsMatriz), ConvertValue.ToString("SENHA_CERTIFICADO", dsMatriz), out msgName);
                            if (!String.IsNullOrEmpty(msgName))
                            {
                                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, "Função CartaCorreção: " + msgName);
                            }
                        }

                        // The layout object gets the certificate name, takes the single event and
                        // renders the batch XML for IdLote.
                        LayoutsXml.XmlCartaCorrecao cCe = new LayoutsXml.XmlCartaCorrecao(config, nomeCertificado);
                        cCe.AddCartaCorrecao(evento);
                        string xml = cCe.formaXml(evento.IdLote);

                        XmlDocument orgXmlDoc = new XmlDocument();
                        XmlDocument orgXmlDocAssinar = new XmlDocument();
                        // The rendered XML is parsed and deep-cloned. The clone is what is sent,
                        // and its OuterXml is the request text kept for files, the database and
                        // logs.
                        orgXmlDocAssinar.LoadXml(xml);
                        XmlNode doc = orgXmlDocAssinar.CloneNode(true);
                        string envioXml = doc.OuterXml;

                        // The header is built for event reception from the configured data version
                        // and the state code, then cast to this service's own header type.
                        recepcaoEvento.nfeCabecMsgValue = (DRABERIX.NFe2.wsRecepcaoEvento.nfeCabecMsg)geraCabecalho(config.VersaoDados, orgao, enmTipoWebService.RECEPCAO_EVENTO);
                        // The reply node's XML is parsed again into orgXmlDoc so that XmlRetorno
                        // can search its child nodes by element name.
                        string retornoWs = recepcaoEvento.nfeRecepcaoEvento(doc).OuterXml;
                        orgXmlDoc.LoadXml(retornoWs);

                        // Labeled request and reply texts, used only as the content of the error
                        // file written by gravaXmlErroCartaCorrecao.
                        string xmlEnvioLog = "XML de Envio:\r\n" + envioXml + "\r\n\r\n";
                        string xmlRetornoLog = "XML de Retorno:\r\n" + retornoWs;

                        // Batch-level result. A new XmlRetorno is built for each value read from
                        // retEnvEvento.
                        int statusEvento = new XmlRetorno(orgXmlDoc.ChildNodes, "retEnvEvento").getValue("cStat").ToInt();
                        msg += "Status " + statusEvento + " => " + new XmlRetorno(orgXmlDoc.ChildNodes, "retEnvEvento").getValue("xMotivo").ToString() + "|";
                        status += statusEvento;
                        
                        // Only batch code 128 leads on to reading the event-level result. Any
                        // other code writes the error file and leaves retorno false.
                        if (statusEvento == 128)
                        {
                            try
                            {
                                // statusEvento now holds the event-level cStat from infEvento, and
                                // status grows to, for example, "128 e 135|".
                                statusEvento = new XmlRetorno(orgXmlDoc.ChildNodes, "infEvento").getValue("cStat").ToInt();
                                string statusMotivo = new XmlRetorno(orgXmlDoc.ChildNodes, "infEvento").getValue("xMotivo").ToString();
                                msg += "Status " + statusEvento + " => " + statusMotivo + "|";
                                status += " e " + statusEvento + "|";

                                // 135 is the only accepted event code. retorno is set before
                                // saving, so a failure in saving, file writing or email after this
                                // point still returns true, with text added to msg.
                                if (statusEvento == 135)
                                {
                                    retorno = true;
                                    try
                                    {
                                        string protocolo = new XmlRetorno(orgXmlDoc.ChildNodes, "infEvento").getValue("nProt").ToString();
                                        DateTime dtConsumo = new XmlRetorno(orgXmlDoc.ChildNodes, "infEvento").getValue("dhRegEvento").ToDateTime();
                                        pctCarta.DHREGEVENTO = dtConsumo;
                                        pctCarta.PROTOCOLO = protocolo;
                                        // A new record combines the caller's fields with the event
                                        // data, both XML texts and a status text such as "135 -
                                        // motivo", and it carries the numeric sequence and state
                                        // code.
                                        EVENTO_CCORRECAO eventoCCe = new EVENTO_CCORRECAO();
                                        eventoCCe.CORRECAO = pctCarta.CORRECAO;
                                        eventoCCe.DHREGEVENTO = pctCarta.DHREGEVENTO;
                                        eventoCCe.IDNOTA = pctCarta.IDNOTA;
                                        eventoCCe.NRNOTA = pctCarta.NRNOTA;
                                        eventoCCe.PROTOCOLO = pctCarta.PROTOCOLO;
                                        eventoCCe.SERIE = pctCarta.SERIE;
                                        eventoCCe.XML_ENVIO = envioXml;
                                        eventoCCe.XML_RESPOSTA = retornoWs;
                                        eventoCCe.CONDUSO = evento.Condicao;
                                        eventoCCe.DESCEVENTO = evento.Descricao;
                                        eventoCCe.DHEVENTO = dataHora;
                                        eventoCCe.NSEQEVENTO = ConvertValue.ToInt(evento.NumSeq);
                                        eventoCCe.ORGAO = ConvertValue.ToInt(evento.Orgao);
                                        eventoCCe.STATUS = statusEvento + " - " + statusMotivo;
                                        eventoCCe.TPEVENTO = ConvertValue.ToInt(evento.Tipo);
                                        eventoCCe.VEREVENTO = evento.VersaoEvento;
                                        string msgErroCarta;

                                        // If the insert fails, its message is added and the error
                                        // file is written. The XML files and the email still
                                        // follow.
                                        if (!gravaCartaCorrecao(autenticacao, eventoCCe, dbNfe, out msgErroCarta))
                                        {
                                            msg += msgErroCarta + "|";
                                            gravaXmlErroCartaCorrecao(autenticacao, xmlEnvioLog, xmlRetornoLog, evento.Id, dbDraberix, dbNfe);
                                        }

                                        // The sequence goes into the file name as an int, so "03"
                                        // becomes 3 and the name is "CC-e<key>-3-cce.xml".
                                        gravaXmlEnvioCCe(autenticacao, envioXml, evento.ChaveAcesso, eventoCCe.NSEQEVENTO, pctCarta.IDNOTA, dbDraberix, dbNfe);
                                        gravaXmlRetornoCCe(autenticacao, evento.ChaveAcesso, eventoCCe.NSEQEVENTO, retornoWs, pctCarta.IDNOTA.ToString(), dbDraberix, dbNfe);

                                        string msgEnviaEmail = "";
                                        // The email result only changes msg. msgEnviaEmail is
                                        // appended after the "|" with no separator of its own.
                                        bool enviouEmail = EnviaEmailCCe(autenticacao, pctCarta.IDNOTA.ToString(), eventoCCe, out msgEnviaEmail);
                                        if (enviouEmail)
                                        {
                                            msg += "Email enviado com sucesso para o destinatário.|" + msgEnviaEmail;
                                        }
                                        else
                                        {
                                            msg += "Erro ao enviar email ao destinatário.|" + msgEnviaEmail;
                                        }
                                    }
                                    catch (Exception exEventoLendo)
                                    {
                                        msg += "Erro ao ler a resposta do evento.|";
                                        string caminhoErro = "Função RecepcaoEvento Lendo Resposta- Exceção: " + exEventoLendo.Message;
                                        GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, caminhoErro);
                                    }
                                }
                                else
                                {
                                    gravaXmlErroCartaCorrecao(autenticacao, xmlEnvioLog, xmlRetornoLog, evento.Id, dbDraberix, dbNfe);
                                }
                            }
                            catch (Exception exRet)
                            {
                                msg += "Erro ao carregar as informações do retorno do evento!|" + exRet.Message;
                                gravaXmlErroCartaCorrecao(autenticacao, xmlEnvioLog, xmlRetornoLog, evento.Id, dbDraberix, dbNfe);
                            }
                        }
                        else
                        {
                            gravaXmlErroCartaCorrecao(autenticacao, xmlEnvioLog, xmlRetornoLog, evento.Id, dbDraberix, dbNfe);
                        }

                        // Every part of msg ends with "|", and status ends with "|" only when the
                        // event code was added, so only the last separator is removed. An empty
                        // string is left as it is.
                        if (msg.Length > 0)
                            msg = msg.Remove(msg.Length - 1, 1);

                        if (status.EndsWith("|"))
                            status = status.Remove(status.Length - 1, 1);
                    }
                    else
                    {
                        // Status description for the rejection message. codStatusNfe is an int
                        // here and is joined into the SQL unquoted.
                        string statusNota = dbNfe.db.SQL("SELECT DESCRICAO FROM STATUSNFE WHERE CODSTATUSNFE = " + codStatusNfe).ToString();
                        status = "0";
                        msg = "O status da nota " + pctCarta.NRNOTA + " de série " + pctCarta.SERIE + " é " + statusNota + ". Permitido envio de carta de correção somente de notas autorizadas!";
                        return false;
                    }
                }
                else
                {
                    status = "0";
                    // No matching note: status "0" and a not-found message, which replaces any
                    // text left in msg by the opening step.
                    msg = "Não foi possível localizar no banco nuvem a nota " + pctCarta.NRNOTA + " de série " + pctCarta.SERIE;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Only logged. msg and status keep what was already appended, and retorno is still
                // false, since it is only set inside the success branch, which has its own catch.
                string caminho = "Função RecepcaoEvento - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, caminho);
            }

            return retorno;
        }

        /// <summary>
        /// Sends a cancellation for the note named by pctCancelamento.NRNOTA and SERIE, accepting
        /// notes whose status code text is "5" or "7". Event codes 135 or 155 count as success. On
        /// success, pctCancelamento is filled from the reply, the note's status is set to "10" and
        /// the files are written. GravaRetDB then records the parsed reply on every path that
        /// reached the send.
        /// </summary>
        public bool EnviarEventoCancelamento(string autenticacao, ref EVENTO_CANCELAMENTO pctCancelamento, out string msg, out string status)
        {
            bool retorno = false;
            msg = "";
            status = "";

            try
            {
                DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());
                DbNFe dbNfe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));
                ConfigXml config = getConfigXml(autenticacao, dbDraberix);

                RealizaAberturaWsSecretaria(autenticacao, dbDraberix, out msg);

                DataSet dsNota = dbNfe.db.AsDataset("SELECT * FROM NOTA WHERE NRNOTA = " + dbDraberix.dbu.QuotedStr(Convert.ToString(pctCancelamento.NRNOTA)) + " AND NRSERIE = " + dbDraberix.dbu.QuotedStr(Convert.ToString(pctCancelamento.SERIE)));
                // The stored protocol and access key are read before the row check. The protocol
                // is sent in the event and compared with the reply later.
                string protocolo = ConvertValue.ToString("NRPROTOCOL", dsNota);
                string chaveAcesso = ConvertValue.ToString("CHAVEACESSO", dsNota);
                if (dsNota.Tables.Count > 0 && dsNota.Tables[0].Rows.Count > 0)
                {
                    string codStatusNfe = ConvertValue.ToString("CODSTATUSNFE", dsNota);
                    // A string comparison on the status column. Other codes, or a missing note,
                    // skip everything and return false with status empty and msg holding only what
                    // the opening step wrote.
                    if (codStatusNfe == "5" || codStatusNfe == "7")
                    {
                        DataSet dsDados = dbDraberix.db.AsDataset(" SELECT E.CAMINHO_CERTIFICADO, E.SENHA_CERTIFICADO, E.NOME_CERTIFICADO, E.CNPJ, T.SIGLA FROM CDEMPRESAS E " +
                                                                " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                                                                " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                                                                " WHERE E.AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao));
                        string orgao = dbDraberix.getCodIBGE_Estado(ConvertValue.ToString("SIGLA", dsDados));

                        LayoutsXml.XmlEventoCancelamento.envEvento evento = new LayoutsXml.XmlEventoCancelamento.envEvento(config);
                        evento.CNPJ = removeCaracteres(ConvertValue.ToString("CNPJ", dsDados));
                        evento.ChaveAcesso = ConvertValue.ToString("CHAVEACESSO", dsNota);
                        evento.CPF = null;
                        DateTime dataHora = dbNfe.db.DateTimeServer().AddSeconds(-30);
                        evento.DataHora = dataHora.ToString("yyyy-MM-ddTHH:mm:sszzz");
                        evento.Descricao = "Cancelamento";
                        // The batch id and sequence are fixed at "1" and "01", so every
                        // cancellation of a note uses the same event Id.
                        evento.IdLote = "1";
                        evento.NumSeq = "01";
                        evento.Orgao = orgao;
                        evento.Tipo = "110111";
                        evento.VersaoEvento = "1.00";
                        evento.Id = removeCaracteres("ID" + evento.Tipo + evento.ChaveAcesso + evento .NumSeq);
                        // The justification is sent exactly as the caller gave it. Unlike the
                        // correction text, line breaks are not replaced.
                        evento.Justificativa = pctCancelamento.JUSTIFICATIVA;
                        evento.Protocolo = protocolo;

                        string nomeCertificado = ConvertValue.ToString("NOME_CERTIFICADO", dsDados);

                        if (nomeCertificado == null || nomeCertificado.Trim() == "")
                        {
                            string msgName;
                            nomeCertificado = Certificado.BuscaNomeCertificado(ConvertValue.ToString("CAMINHO_CERTIFICADO", dsDados), ConvertValue.ToString("SENHA_CERTIFICADO", dsDados), out msgName);
                            if (!String.IsNullOrEmpty(msgName))
                            {
                                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, "Função EnviarEventoCancelamento: " + msgName);
                            }
                        }

                        LayoutsXml.XmlEventoCancelamento cl = new LayoutsXml.XmlEventoCancelamento(config, nomeCertificado);
                        cl.AddCancelamento(evento);
                        string xml = cl.formaXml(evento.IdLote);

                        XmlDocument orgXmlDoc = new XmlDocument();
                        XmlDocument orgXmlDocAssinar = new XmlDocument();
                        orgXmlDocAssinar.LoadXml(xml);
                        XmlNode doc = orgXmlDocAssinar.CloneNode(true);
                        string envioXml = doc.OuterXml;

                        recepcaoEvento.nfeCabecMsgValue = (DRABERIX.NFe2.wsRecepcaoEvento.nfeCabecMsg)geraCabecalho(config.VersaoDados, orgao, enmTipoWebService.RECEPCAO_EVENTO);
                        string retornoWs = recepcaoEvento.nfeRecepcaoEvento(doc).OuterXml;
                        orgXmlDoc.LoadXml(retornoWs);
                        
                        // Same two-level reading as in the correction letter: the batch code
                        // first, then the event code when the batch code is 128.
                        int statusEvento = new XmlRetorno(orgXmlDoc.ChildNodes, "retEnvEvento").getValue("cStat").ToInt();
                        msg += "Status " + statusEvento + " => " + new XmlRetorno(orgXmlDoc.ChildNodes, "retEnvEvento").getValue("xMotivo").ToString() + "|";
                        status += statusEvento;
                        
                        if (statusEvento == 128)
                        {
                            try
                            {
                                statusEvento = new XmlRetorno(orgXmlDoc.ChildNodes, "infEvento").getValue("cStat").ToInt();
                                string statusMotivo = new XmlRetorno(orgXmlDoc.ChildNodes, "infEvento").getValue("xMotivo").ToString();
                                // Here msg is assigned, not appended, so the batch-level line and
                                // any opening text are replaced by the event-level line.
                                msg = "Status " + statusEvento + " => " + statusMotivo + "|";
                                status += " e " + statusEvento + "|";

                                // Both 135 and 155 are treated as a successful cancellation, and
                                // the caller's packet is filled with the event data and the
                                // reply's protocol and time.
                                if (statusEvento == 135 || statusEvento == 155)
                                {
                                    retorno = true;
                                    try
                                    {
                                        string protocoloString = new XmlRetorno(orgXmlDoc.ChildNodes, "infEvento").getValue("nProt").ToString();
                                        DateTime dtConsumo = new XmlRetorno(orgXmlDoc.ChildNodes, "infEvento").getValue("dhRegEvento").ToDateTime();
                                        pctCancelamento.DESCEVENTO = evento.Descricao;
                                        pctCancelamento.DHEVENTO = dataHora;
                                        pctCancelamento.DHREGEVENTO = dtConsumo;
                                        pctCancelamento.NSEQEVENTO = ConvertValue.ToInt(evento.NumSeq);
                                        pctCancelamento.ORGAO = ConvertValue.ToInt(evento.Orgao);
                                        pctCancelamento.PROTOCOLO = protocoloString;
                                        pctCancelamento.STATUS = statusEvento + " - " + statusMotivo;
                                        pctCancelamento.TPEVENTO = ConvertValue.ToInt(evento.Tipo);
                                        pctCancelamento.VEREVENTO = evento.VersaoEvento;

                                        // When the reply carries a protocol that differs from the
                                        // stored one, modificaNotaWeb sets retorno. The status
                                        // update below is then combined with &=, so retorno is
                                        // true only if every update that ran succeeded; for
                                        // example, a false first update and a true second one give
                                        // false.
                                        if (!String.IsNullOrEmpty(protocoloString) && protocoloString != protocolo)
                                        {
                                            retorno = modificaNotaWeb(autenticacao, ConvertValue.ToString("IDNOTA", dsNota), protocolo, enmTipoModificacaoNota.Protocolo, dbNfe);
                                        }
                                        retorno &= modificaNotaWeb(autenticacao, ConvertValue.ToString("IDNOTA", dsNota), "10", enmTipoModificacaoNota.Status, dbNfe);
                                        
                                        // The request goes to ENVIO as "<key>-ped-can.xml", and
                                        // the reply is written by gravaXmlRetornoCancelamento from
                                        // the whole parsed reply document.
                                        gravaXmlEnvioCancelamento(autenticacao, envioXml, chaveAcesso, ConvertValue.ToString("IDNOTA", dsNota), dbDraberix, dbNfe);
                                        gravaXmlRetornoCancelamento(autenticacao, chaveAcesso, orgXmlDoc.OuterXml, ConvertValue.ToString("IDNOTA", dsNota), dbDraberix, dbNfe);
                                    }
                                    catch (Exception exEventoLendo)
                                    {
                                        msg += "Erro ao ler a resposta do evento.|";
                                        string caminhoErro = "Função RecepcaoEvento Lendo Resposta- Exceção: " + exEventoLendo.Message;
                                        GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, caminhoErro);
                                    }
                                }
                                else
                                {
                                    gravaXmlErroCancelamento(autenticacao, envioXml, orgXmlDoc.OuterXml, chaveAcesso, ConvertValue.ToString("IDNOTA", dsNota), dbDraberix, dbNfe);
                                }
                            }
                            catch (Exception exRet)
                            {
                                msg += "Erro ao carregar as informações do retorno do evento!|" + exRet.Message;
                                gravaXmlErroCancelamento(autenticacao, envioXml, orgXmlDoc.OuterXml, chaveAcesso, ConvertValue.ToString("IDNOTA", dsNota), dbDraberix, dbNfe);
                            }
                        }
                        else
                        {
                            gravaXmlErroCancelamento(autenticacao, envioXml, orgXmlDoc.OuterXml, chaveAcesso, ConvertValue.ToString("IDNOTA", dsNota), dbDraberix, dbNfe);
                        }

                        // Runs after success and failure alike, as long as the send returned: the
                        // parsed reply, tagged as a cancellation with the note's IDNOTA, is handed
                        // to GravaRetDB.
                        GravaRetDB(cl.Retorno(orgXmlDoc, EnmTipoArquivo.Cancelamento , ConvertValue.ToInt("IDNOTA",dsNota)), dbNfe);

                        // Drops the last "|" from msg and from status, as in the correction
                        // letter.
                        if (msg.Length > 0)
                            msg = msg.Remove(msg.Length - 1, 1);

                        if (status.EndsWith("|"))
                            status = status.Remove(status.Length - 1, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                string caminho = "Função Evento de Cancelamento - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, caminho);
            }

            return retorno;
        }

        #region [ Funções relacionadas ao Cancelamento ]

        /// <summary>
        /// Deletes the note's file named in NOTA.ARQUIVO_XML from the ENVIO folder under
        /// ArquivosNFe plus the CNPJ. The column is cleared only when the file existed; otherwise
        /// nothing changes. idnota is joined into SQL unquoted, so it must be numeric text.
        /// </summary>
        private void removeArquivoXml(string autenticacao, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            ConfigXml config = getConfigXml(autenticacao, dbDraberix);
            string matriz = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
            string arquivoXml = dbNfe.db.SQL("SELECT ARQUIVO_XML FROM NOTA WHERE IDNOTA = " + idnota).ToString();

            if (File.Exists(config.ArquivosNFe + matriz + "\\ENVIO\\" + arquivoXml))
            {
                File.Delete(config.ArquivosNFe + matriz + "\\ENVIO\\" + arquivoXml);

                dbNfe.sa.Clear();
                dbNfe.sa.Table = "NOTA";
                dbNfe.sa.AddField("ARQUIVO_XML", "");
                dbNfe.sa.Update(" WHERE IDNOTA = " + idnota);
            }
        }

        /// <summary>
        /// Writes an NF-e XML to XML_ERRO as "NF-e&lt;key&gt;-nfe.xml". It only runs when
        /// preparaPastasGeracaoXml returns true, and exceptions are logged, not thrown.
        /// </summary>
        private void gravaXmlErroNfe(string autenticacao, string conteudoArquivo, string chaveAcesso, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                    string matriz = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
                    string enderecoEnvioErro = config.ArquivosNFe + matriz + "\\XML_ERRO\\";
                    // Before writing, deleteArquivos is called on the error folder with 2. This is
                    // the only helper in this file that does so.
                    deleteArquivos(enderecoEnvioErro, 2);
                    string arquivoEnvioErro = "NF-e" + chaveAcesso + "-nfe.xml";

                    //Envio
                    Files.Write(enderecoEnvioErro + arquivoEnvioErro, conteudoArquivo, false);
                }
            }
            catch (Exception ex)
            {
                string erro = "Função gravaXmlErroNfe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erro);
            }
        }

        /// <summary>
        /// Writes the NF-e XML to ENVIO as "NF-e&lt;key&gt;-nfe.xml" and stores that name in
        /// NOTA.ARQUIVO_XML, the column removeArquivoXml reads to find the file again.
        /// </summary>
        private void gravaXmlEnvioNfe(string autenticacao, string conteudoArquivo, string chaveAcesso, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                    string matriz = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
                    string enderecoEnvio = config.ArquivosNFe + matriz + "\\ENVIO\\";
                    string arquivoEnvio = "NF-e" + chaveAcesso + "-nfe.xml";

                    Files.Write(enderecoEnvio + arquivoEnvio, conteudoArquivo, false);
                    dbNfe.sa.Clear();
                    dbNfe.sa.Table = "NOTA";
                    dbNfe.sa.AddField("ARQUIVO_XML", arquivoEnvio);
                    dbNfe.sa.Update(" WHERE IDNOTA = " + idnota);
                }
            }
            catch (Exception ex)
            {
                string erro = "Função gravaXmlEnvioNfe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erro);
            }
        }

        /// <summary>
        /// Writes a correction-letter request to ENVIO. The name includes the sequence, so each
        /// letter gets its own file, while NOTA.ARQUIVO_XML_CCE keeps the name of the latest one.
        /// </summary>
        private void gravaXmlEnvioCCe(string autenticacao, string conteudoArquivo, string chaveAcesso, int nrSeq, int idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                    string matriz = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
                    string enderecoEnvio = config.ArquivosNFe + matriz + "\\ENVIO\\";
                    string arquivoEnvio = "CC-e" + chaveAcesso + "-" + nrSeq + "-cce.xml";
                    Files.Write(enderecoEnvio + arquivoEnvio, conteudoArquivo, false);
                    dbNfe.sa.Clear();
                    dbNfe.sa.Table = "NOTA";
                    dbNfe.sa.AddField("ARQUIVO_XML_CCE", arquivoEnvio);
                    dbNfe.sa.Update(" WHERE IDNOTA = " + idNota);
                }
            }
            catch (Exception ex)
            {
                string erro = "Função gravaXmlEnvioCCe - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erro);
            }
        }

        /// <summary>
        /// Writes the cancellation request and then the reply to the same "&lt;key&gt;-ped-can.xml"
        /// path in XML_ERRO, the second call passing true. A later failure for the same key reuses
        /// this name.
        /// </summary>
        private void gravaXmlErroCancelamento(string autenticacao, string conteudoEnvio, string conteudoResposta, string chaveAcesso, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                    string matriz = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
                    string enderecoEnvioErro = config.ArquivosNFe + matriz + "\\XML_ERRO\\";
                    string arquivoEnvioErro = chaveAcesso + "-ped-can.xml";

                    Files.Write(enderecoEnvioErro + arquivoEnvioErro, conteudoEnvio, false);
                    Files.Write(enderecoEnvioErro + arquivoEnvioErro, conteudoResposta, true);
                }
            }
            catch (Exception ex)
            {
                string erro = "Função gravaXmlErroCancelamento - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erro);
            }
        }

        /// <summary>
        /// Writes the cancellation request to ENVIO and puts its name in NOTA.ARQUIVO_XML. That
        /// replaces the NF-e file name stored by gravaXmlEnvioNfe, so removeArquivoXml then points
        /// at the cancellation file.
        /// </summary>
        private void gravaXmlEnvioCancelamento(string autenticacao, string conteudoArquivo, string chaveAcesso, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                    string matriz = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
                    string enderecoEnvio = config.ArquivosNFe + matriz + "\\ENVIO\\";
                    string arquivoEnvio = chaveAcesso + "-ped-can.xml";

                    // Unlike the other writes here, this call passes no third argument.
                    Files.Write(enderecoEnvio + arquivoEnvio, conteudoArquivo);
                    dbNfe.sa.Clear();
                    dbNfe.sa.Table = "NOTA";
                    dbNfe.sa.AddField("ARQUIVO_XML", arquivoEnvio);
                    dbNfe.sa.Update(" WHERE IDNOTA = " + idnota);
                }
            }
            catch (Exception ex)
            {
                string erro = "Função gravaXmlEnvioCancelamento - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erro);
            }
        }

        /// <summary>
        /// Writes an error XML to XML_ERRO as "&lt;id&gt;-ped-inu.xml" when the folders are ready,
        /// and only logs any exception.
        /// </summary>
        private void gravaXmlErroInutilizacao(string autenticacao, string conteudoArquivo, string id, string idnota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                    string matriz = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
                    string enderecoEnvioErro = config.ArquivosNFe + matriz + "\\XML_ERRO\\";
                    string arquivoEnvioErro = id + "-ped-inu.xml";

                    Files.Write(enderecoEnvioErro + arquivoEnvioErro, conteudoArquivo);
                }
            }
            catch (Exception ex)
            {
                string erro = "Função gravaXmlErroInutilizacao - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erro);
            }
        }

        /// <summary>
        /// Writes the labeled request text and then the reply text to "&lt;Id&gt;-ped-cce.xml" in
        /// XML_ERRO, the second call passing true. The Id includes the sequence, so each attempted
        /// sequence has its own file.
        /// </summary>
        private void gravaXmlErroCartaCorrecao(string autenticacao, string conteudoEnvio, string conteudoResposta, string id, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            try
            {
                if (preparaPastasGeracaoXml(autenticacao, dbDraberix, dbNfe))
                {
                    ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                    string matriz = removeCaracteres(dbDraberix.db.SQL("SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());
                    string enderecoEnvioErro = config.ArquivosNFe + matriz + "\\XML_ERRO\\";
                    string arquivoEnvioErro = id + "-ped-cce.xml";
                    Files.Write(enderecoEnvioErro + arquivoEnvioErro, conteudoEnvio, false);
                    Files.Write(enderecoEnvioErro + arquivoEnvioErro, conteudoResposta, true);
                }
            }
            catch (Exception ex)
            {
                string erro = "Função gravaXmlErroCartaCorrecao - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, erro);
            }
        }

        #endregion
    }
}
