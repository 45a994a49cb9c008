/*
 * Sends two kinds of invoice events, a correction letter and a cancellation, to the event
 * reception web service, and stores what comes back. Both senders follow the same path: open the
 * company database through the central one, load the XML config, open the web service, look up the
 * note, build and sign the event XML with the company certificate, send it through recepcaoEvento,
 * then read the batch status and the event status from the reply. On success they write the result
 * into the caller's ref object, save the event and both XMLs, and email the recipient. The
 * remaining helpers look up municipality and state ids, change a note's purpose from its CFOPs,
 * and choose the web service by emission type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Draberix.Functions;
using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.Classes.CRUD.DADOS;
using DRABERIX.NFe40.Classes.Enumerados;
using DRABERIX.NFe40.LayoutsXml;
using DRABERIX.NFe40.wsRecepcaoEvento;
using DRABERIX.NFe40.wsStatusServico;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {
    /// <summary>
    /// Copies every field of the correction letter into the NFe2 type one to one, with no
    /// conversion, because gravaCartaCorrecao takes that type.
    /// </summary>
    public DRABERIX.NFe2.EVENTO_CCORRECAO ConverteEventoCC(EventoCartaCorrecao cc3)
    {
      DRABERIX.NFe2.EVENTO_CCORRECAO evtCc2 = new DRABERIX.NFe2.EVENTO_CCORRECAO();
      evtCc2.CONDUSO=cc3.Conduso;
      evtCc2.CORRECAO = cc3.Correcao;
      evtCc2.DESCEVENTO = cc3.DescEvento;
      evtCc2.DHEVENTO = cc3.dhEvento;
      evtCc2.DHREGEVENTO = cc3.DhRegEvento;
      evtCc2.IDCARTACORRECAO = cc3.IdCartaCorrecao;
      evtCc2.IDNOTA = cc3.IdNota;
      evtCc2.NRNOTA = cc3.NrNota;
      evtCc2.NSEQEVENTO = cc3.NumSeqEvento;
      evtCc2.ORGAO = cc3.Orgao;
      evtCc2.PROTOCOLO = cc3.Protocolo;
      evtCc2.SERIE = cc3.Serie;
      evtCc2.STATUS = cc3.Status;
      evtCc2.TPEVENTO = cc3.TipoEvento;
      evtCc2.VEREVENTO = cc3.VersaoEvento;
      evtCc2.XML_ENVIO = cc3.XmlEnvio;
      evtCc2.XML_RESPOSTA = cc3.XmlResposta;
      return evtCc2;
    }

    #region  Envia o Evento de CartaCorrecao
    
    /// <summary>
    ///This method interacts with the WebService of NFe to trigger the function NFeRecepcaoEvento
    ///Tags: XML
    ///Input:Uses as input the NFeConfiguracao
    ///Output:An exit code and the status messages of the answer of the ws
    /// </summary>
    /// <returns></returns>
    public bool EnviarEventoCartaCorrecao(string autenticacao, ref EventoCartaCorrecao pctCarta, out string msg, out string status)
    {
      // ret only becomes true once the event-level status shows success, so every early return and
      // exception before that point gives false.
      bool ret = false;
      msg = "";
      status = "";
      DbNFekcms dbDraberix = null;
      DbNFe dbNFe = null;
      try
      {
        dbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
        dbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));

        // An empty DatabaseName means conectaBancoPorEmpresa found no company database for this
        // autenticacao, so nothing else is queried.
        if (String.IsNullOrEmpty(dbNFe.Db.DatabaseName))
        {
          msg = "Não foi localizado o banco de dados NFe da empresa.";
          return false;
        }

        var arConfig = getConfigXml(autenticacao, dbDraberix);
        // Opening the web service must happen before the recepcaoEvento call. It also writes msg,
        // and the later steps append to whatever text it left there.
        RealizaAberturaWsSecretaria(autenticacao, dbDraberix, out msg);

        // The note is found by its number and series. When no row comes back, the method returns
        // false with status "0" and a not-found message.
        DataSet notas = dbNFe.Db.GetDataSet("SELECT * FROM NOTA WHERE NRNOTA = " + pctCarta.NrNota.ToString() + " AND NRSERIE = " + pctCarta.Serie.ToString());
        if (notas.Tables.Count > 0 && notas.Tables[0].Rows.Count > 0)
        {
          var status2 = notas.GetCell<int>("CODSTATUSNFE");

          // Only a note whose CODSTATUSNFE is 7 may receive a letter. For any other code, its
          // description is read from STATUSNFE and the refusal message says only authorized notes
          // qualify.
          if (status2 == 7)
          {
            pctCarta.IdNota = notas.GetCell<int>("IDNOTA");

            #region Monta CorpoCCe
            CartaCorrecao infCC = new CartaCorrecao(arConfig);
            DataSet cnpjTo =
                            dbDraberix.Db.GetDataSet(" SELECT E.CNPJ, T.SIGLA FROM CDEMPRESAS E " +
                                                 " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                                                 " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                                                 " WHERE E.AUTENTICACAO = " + autenticacao.ToQuoted());
            // The issuer's organ code comes from the state abbreviation of the company's
            // municipality. When the company row is missing, both it and the CNPJ are empty
            // strings.
            string ibge = cnpjTo.Tables[0].Rows.Count > 0 ? dbDraberix.CapturaCodIBGEEstado(cnpjTo.GetCell<string>("SIGLA")) : "";
            infCC.CNPJ = cnpjTo.Tables[0].Rows.Count > 0 ? removeCaracteres(cnpjTo.GetCell<string>("CNPJ")) : "";
            infCC.ChaveAcesso = notas.GetCell<string>("CHAVEACESSO");
            infCC.Condicao =
                "A Carta de Correção é disciplinada pelo § 1º-A do art. 7º do Convênio S/N, de 15 de dezembro de 1970 e pode ser utilizada para regularização de erro ocorrido na emissão de documento fiscal, desde que o erro não esteja relacionado com: " +
                "I - as variáveis que determinam o valor do imposto tais como: base de cálculo, alíquota, diferença de preço, quantidade, valor da operação ou da prestação; " +
                "II - a correção de dados cadastrais que implique mudança do remetente ou do destinatário; " +
                "III - a data de emissão ou de saída.";
            // Line breaks in the typed correction become spaces, so the text sent in the XML has
            // none.
            infCC.Correcao = pctCarta.Correcao.Replace("\n", " ");
            infCC.CPF = null;
            // The event time comes from the database server clock, moved back 30 seconds and
            // written with its offset. For example, 10:00:30 at -03:00 becomes
            // "2xxx-xx-xxT10:00:00-03:00".
            DateTime dhEvento = dbNFe.Db.GetDateTimeServer().AddSeconds(-30);
            infCC.DataHora = dhEvento.ToString("yyyy-MM-ddTHH:mm:sszzz");
            infCC.Descricao = "Carta de Correção";
            DataSet idLote = dbNFe.Db.GetDataSet("SELECT MAX(IDCARTACORRECAO) FROM CARTACORRECAO");
            // The lot id is the highest IDCARTACORRECAO plus one, so a maximum of 41 gives lot
            // "42". When no row comes back it starts from 0, giving "1".
            int idLot = idLote.Tables[0].Rows.Count > 0?  idLote.GetCell<int>():0;
            idLot++;
            infCC.IdLote = idLot.ToString();
            
            DataSet numCC = dbNFe.Db.GetDataSet("SELECT COUNT(*) FROM CARTACORRECAO CC " +
                                                " INNER JOIN NOTA N ON CC.IDNOTA = N.IDNOTA " +
                                                " WHERE N.NRNOTA = " + pctCarta.NrNota.ToString() + " AND NRSERIE = " + pctCarta.Serie.ToString());
            // The sequence number is the count of letters already stored for this note plus one,
            // padded to two digits, so two earlier letters give "03".
            int seqNum = numCC.Tables[0].Rows.Count > 0 ? numCC.GetCell<int>() : 0;
            seqNum++;
            infCC.NumSeq = seqNum.ToString("00");;
            infCC.Orgao = ibge;
            infCC.Tipo = "110110";
            infCC.VersaoEvento = "1.00";
            // The event Id joins "ID", the type code, the 44-digit access key and the sequence,
            // then passes the result through removeCaracteres. For example, sequence "03" ends the
            // Id in "...03".
            infCC.Id = removeCaracteres("ID" + infCC.Tipo + infCC.ChaveAcesso + infCC.NumSeq);
            #endregion

            #region Carregar Propriedades do Certificado
            // The certificate path and password stored for the company load the X509 certificate
            // that signs the event XML.
            DataSet cert =
                  dbDraberix.Db.GetDataSet("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO, NOME_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " +
                                       autenticacao.ToQuoted());
            string caminhoCert = cert.GetCell<string>("CAMINHO_CERTIFICADO");
            string senhaCert = cert.GetCell<string>("SENHA_CERTIFICADO");
            var x509 = clsAssinaturaDigital.Certificado.BuscaX509(caminhoCert, senhaCert);
            #endregion

            // The builder receives the config and the certificate, takes the filled event, and
            // returns the batch XML for the chosen lot id.
            XmlCartaCorrecao eventoCartaCorrecao = new XmlCartaCorrecao(arConfig, x509);
            eventoCartaCorrecao.AddCartaCorrecao(infCC);
            string xml = eventoCartaCorrecao.formaXml(infCC.IdLote);

            XmlDocument xmlEnvi = new XmlDocument();
            XmlDocument xmlEnt = new XmlDocument();
            xmlEnt.LoadXml(xml);
            // A deep clone of the document is sent. xmlSaida keeps the text that was sent so it
            // can be stored later as the outgoing XML.
            XmlNode xmlEntTmp = xmlEnt.CloneNode(true);
            var xmlSaida = xmlEntTmp.OuterXml;
            string retorno = recepcaoEvento.nfeRecepcaoEvento(xmlEntTmp).OuterXml;
            xmlEnvi.LoadXml(retorno);
            // These two labelled strings are only passed to gravaXmlErroCartaCorrecao on the
            // failure paths.
            string gravarEnvioEvento = "XML de Envio:\r\n" +
                                       xmlSaida + "\r\n\r\n";
            string gravarRetornoEvento = "XML de Retorno:\r\n" + retorno;

            // The batch-level status in retEnvEvento comes first. It adds one "Status code =>
            // reason|" piece to msg and its code to status.
            int cStat = new XmlRetorno(xmlEnvi.ChildNodes, "retEnvEvento").getValue("cStat").ToInt32();
            msg += "Status " + cStat.ToString() + " => " + new XmlRetorno(xmlEnvi.ChildNodes, "retEnvEvento").getValue("xMotivo").ToString() + "|";
            status += cStat.ToString();
            // Only batch status 128 goes on to read the event-level result. Any other code stores
            // the exchange through the error path and leaves ret false.
            if (cStat == 128)
              try
              {
                // cStat is overwritten with the infEvento value, so the saved event Status and the
                // success test use the event code, not the batch code.
                cStat = new XmlRetorno(xmlEnvi.ChildNodes, "infEvento").getValue("cStat").ToInt32();
                string xMotivo = new XmlRetorno(xmlEnvi.ChildNodes, "infEvento").getValue("xMotivo").ToString();

                msg += "Status " + cStat.ToString() + " => " + xMotivo + "|";
                status += " e " + cStat.ToString() + "|";
                // Only 135 counts as success here, while the cancellation also accepts 155.
                if (cStat == 135)
                {
                  // ret is set before saving. A failure while saving, storing the XMLs or emailing
                  // is caught below, adds a message and a log entry, and leaves ret true.
                  ret = true;
                  try
                  {
                    string protocoloEvento = new XmlRetorno(xmlEnvi.ChildNodes, "infEvento").getValue("nProt").ToString();
                    string dhRegEventoStr = new XmlRetorno(xmlEnvi.ChildNodes, "infEvento").getValue("dhRegEvento");
                    // The registration time is parsed with the en-US culture. AssumeLocal treats a
                    // value with no offset as local time, and a value with an offset is converted
                    // to local.
                    DateTimeStyles dts = System.Globalization.DateTimeStyles.AssumeLocal;
                    IFormatProvider iFormat = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                    DateTime dhRegEvento = DateTime.Now;
                    try
                    { DateTime.TryParse(dhRegEventoStr, iFormat, dts, out dhRegEvento); }
                    catch
                    { }
                    // The protocol and registration time are written into the ref argument, so the
                    // caller sees them after the call.
                    pctCarta.DhRegEvento= dhRegEvento;
                    pctCarta.Protocolo = protocoloEvento;
                    // A new event object gathers the request, the built XML and the reply. It is
                    // converted to the NFe2 type and saved through gravaCartaCorrecao.
                    var ev = new EventoCartaCorrecao();
                    ev.Correcao = pctCarta.Correcao;
                    ev.DhRegEvento = pctCarta.DhRegEvento;
                    ev.IdNota = pctCarta.IdNota;
                    ev.NrNota = pctCarta.NrNota;
                    ev.Protocolo = pctCarta.Protocolo;
                    ev.Serie = pctCarta.Serie;
                    ev.XmlEnvio = xmlSaida;
                    ev.XmlResposta = retorno;
                    ev.Conduso = infCC.Condicao;
                    ev.DescEvento = infCC.Descricao;
                    ev.dhEvento = dhEvento;
                    ev.NumSeqEvento = infCC.NumSeq.ToInt32();
                    ev.Orgao = infCC.Orgao.ToInt32();
                    ev.Status = cStat.ToString() + " - " + xMotivo;
                    ev.TipoEvento = infCC.Tipo.ToInt32();
                    ev.VersaoEvento = infCC.VersaoEvento;

                    string oMsg = "";
                    DRABERIX.NFe2.EVENTO_CCORRECAO evtCartaCorrecao2 = ConverteEventoCC(ev);
                    // When saving fails, its message is appended and the exchange is stored as an
                    // error, but the outgoing and reply XMLs below are still stored and the email
                    // is still sent.
                    if (!gravaCartaCorrecao(autenticacao, evtCartaCorrecao2, dbNFe, out oMsg))
                    {
                      msg += oMsg + "|";
                      gravaXmlErroCartaCorrecao(autenticacao, gravarEnvioEvento, gravarRetornoEvento, infCC.Id, dbDraberix, dbNFe);
                    }

                    gravaXmlEnvioCCe(autenticacao, xmlSaida, infCC.ChaveAcesso, ev.NumSeqEvento, pctCarta.IdNota, dbDraberix, dbNFe);
                    gravaXmlRetornoCCe(autenticacao, infCC.ChaveAcesso, ev.NumSeqEvento, retorno, pctCarta.IdNota.ToString(), dbDraberix, dbNFe);

                    string emailMsg = "";
                    // The email result only adds text to msg and never changes ret.
                    bool retEnv = EnviaEmailCCe(autenticacao, pctCarta.IdNota.ToString(), ev, out emailMsg);
                    if (retEnv)
                      msg += "Email enviado com sucesso ao destinatário." + "|" + emailMsg;
                    else
                      msg += "Erro ao enviar email ao destinatário." + "|" + emailMsg;
                  }
                  catch (Exception e)
                  {
                    msg += "Erro ao ler a resposta do evento.|";
                    string log = "Função RecepcaoEvento Lendo Resposta- Exceção: " + e.Message;
                    GlobalNfe.GravaLogDb(dbNFe.Db, log);
                  }
                }
                else
                {
                  gravaXmlErroCartaCorrecao(autenticacao, gravarEnvioEvento, gravarRetornoEvento, infCC.Id, dbDraberix, dbNFe);
                }
              }
              catch (Exception err)
              {
                msg += "Erro ao carregar as informações do retorno do evento!|" + err.Message;
                gravaXmlErroCartaCorrecao(autenticacao, gravarEnvioEvento, gravarRetornoEvento, infCC.Id, dbDraberix, dbNFe);
              }
            else
            {
              gravaXmlErroCartaCorrecao(autenticacao, gravarEnvioEvento, gravarRetornoEvento, infCC.Id, dbDraberix, dbNFe);
            }
            // The last character of msg is dropped, so "Status 215 => X|" becomes "Status 215 =>
            // X".
            if (msg.Length > 0)
              msg = msg.Remove(msg.Length - 1, 1);
            // Here status looks like "128 e 135|"; cutting the last character leaves "128 e 135".
            // With only the batch status, such as "215", nothing is cut.
            if (status.EndsWith("|"))
              status = status.Remove(status.Length - 1, 1);
          }
          else
          {
            // This branch handles a note that exists but is not in status 7. The refusal message
            // names its status description, which is empty when STATUSNFE has no row for it.
            DataSet statusDescr = dbNFe.Db.GetDataSet("SELECT DESCRICAO FROM STATUSNFE WHERE CODSTATUSNFE = " + status2.ToString());
            string descricao = statusDescr.Tables[0].Rows.Count > 0 ? statusDescr.GetCell<string>() : "";
            status = "0";
            msg = "O status da nota " + pctCarta.NrNota.ToString() + " de série " + pctCarta.Serie.ToString() + " é " + descricao + ". Permitido envio de carta de correção somente de notas autorizadas!";
            return false;
          }
        }
        else
        {
          status = "0";
          msg = "Não foi possível localizar no banco nuvem a nota " + pctCarta.NrNota.ToString() + " de série " + pctCarta.Serie.ToString();
          return false;
        }
      }
      catch (Exception e)
      {
        // Exceptions only go to the log when the company connection was created. msg keeps what
        // was built so far and the method returns ret.
        string log = "Função RecepcaoEvento - Exceção: " + e.Message;
        if (dbNFe != null)
          GlobalNfe.GravaLogDb(dbNFe.Db, log);
      }
      return ret;
    }

    #endregion

    #region  Envia o Evento de Cancelamento

    /// <summary>
    ///Método que interage com o WebService do NFe para disparar a função NFeRecepcaoEvento
    ///Tags: XML
    ///Inputs: Usa como entrada o NFeConfiguracao
    ///Outputs: Um código de saida 
    /// </summary>
    /// <returns></returns>
    public bool EnviarEventoCancelamento(string autenticacao, ref EventoCancelamento pctCancelamento, out string msg, out string status)
    {
      // Returns true only when the event-level status is 135 or 155 and the note updates below
      // succeed. Exceptions are logged, and their message replaces msg.
      bool ret = false;
      msg = "";
      status = "";
      DbNFekcms dbDraberix = null;
      DbNFe dbNFe = null;
      try
      {
        dbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
        dbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));

        if (String.IsNullOrEmpty(dbNFe.Db.DatabaseName))
        {
          msg = "Não foi localizado o banco de dados NFe da empresa.";
          return false;
        }

        var arConfig = getConfigXml(autenticacao, dbDraberix);
        RealizaAberturaWsSecretaria(autenticacao, dbDraberix, out msg);

        // The note is looked up by number and series. When no row matches, the method reaches the
        // end without setting status and returns false.
        DataSet rProt = dbNFe.Db.GetDataSet("SELECT * FROM NOTA WHERE NRNOTA = " + pctCancelamento.NrNota.ToString() + " AND NRSERIE = " + pctCancelamento.Serie.ToString());
        if (rProt.Tables.Count > 0 && rProt.Tables[0].Rows.Count > 0)
        {
          string protocolo = rProt.GetCell<string>("NRPROTOCOL");
          string chaveAcesso = rProt.GetCell<string>("CHAVEACESSO");
          string codSatus = rProt.GetCell<string>("CODSTATUSNFE");
          // idNota is an empty string when the column is empty, and later it is both passed as
          // text and converted with ToInt32.
          string idNota = String.IsNullOrEmpty(rProt.GetCell<string>("IDNOTA")) ? "" : rProt.GetCell<string>("IDNOTA");

          // Only status codes "5" or "7", compared as strings, go on to cancel. Any other code
          // skips to the return with ret false and status empty.
          if (codSatus == "5" || codSatus == "7")
          {
            #region EnviaEventoCancelamento
            // This one query supplies the certificate path and password, the CNPJ and the state
            // abbreviation used for the organ code.
            DataSet versaoWs = dbDraberix.Db.GetDataSet(" SELECT E.CAMINHO_CERTIFICADO, E.SENHA_CERTIFICADO, E.NOME_CERTIFICADO, E.CNPJ, T.SIGLA FROM CDEMPRESAS E " +
                 " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
                 " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
                 " WHERE E.AUTENTICACAO = " + autenticacao.ToQuoted());
            string ibge = dbDraberix.CapturaCodIBGEEstado(versaoWs.Tables[0].Rows.Count > 0 ? versaoWs.GetCell<string>("SIGLA") : "");

            XmlEventoCancelamento.envEvento cancelarEnviar = new XmlEventoCancelamento.envEvento(arConfig);
            cancelarEnviar.CNPJ = removeCaracteres(versaoWs.GetCell<string>("CNPJ"));
            cancelarEnviar.ChaveAcesso = rProt.GetCell<string>("CHAVEACESSO");
            cancelarEnviar.CPF = null;
            DateTime dhEvento = dbNFe.Db.GetDateTimeServer().AddSeconds(-30);
            cancelarEnviar.DataHora = dhEvento.ToString("yyyy-MM-ddTHH:mm:sszzz");
            cancelarEnviar.Descricao = "Cancelamento";
            // The lot id and sequence are fixed, so the Id here is always "ID" + type + access key
            // + "01".
            cancelarEnviar.IdLote = "1";
            cancelarEnviar.NumSeq = "01";
            cancelarEnviar.Orgao = ibge;
            cancelarEnviar.Tipo = "110111";
            cancelarEnviar.VersaoEvento = "1.00";
            cancelarEnviar.Id = removeCaracteres("ID" + cancelarEnviar.Tipo + cancelarEnviar.ChaveAcesso + cancelarEnviar.NumSeq);
            cancelarEnviar.Justificativa = pctCancelamento.Justificativa;
            // The note's stored authorization protocol from NRPROTOCOL goes into the event,
            // together with the caller's justification.
            cancelarEnviar.Protocolo = protocolo;

            string caminhoCert = versaoWs.GetCell<string>("CAMINHO_CERTIFICADO");
            string senhaCert = versaoWs.GetCell<string>("SENHA_CERTIFICADO");

            var x509 = clsAssinaturaDigital.Certificado.BuscaX509(caminhoCert, senhaCert);
            XmlEventoCancelamento eventoCancelamento = new XmlEventoCancelamento(arConfig, x509);
            eventoCancelamento.AddCancelamento(cancelarEnviar);
            string xml = eventoCancelamento.formaXml(cancelarEnviar.IdLote);
            XmlDocument xmlEnvi = new XmlDocument();
            XmlDocument xmlEnt = new XmlDocument();
            xmlEnt.LoadXml(xml);
            XmlNode cloneXmlEnt = xmlEnt.CloneNode(true);
            string retorno2 = cloneXmlEnt.OuterXml;
            string retorno = recepcaoEvento.nfeRecepcaoEvento(cloneXmlEnt).OuterXml;
            xmlEnvi.LoadXml(retorno);
            // As with the correction letter, the batch-level status is read first and only 128
            // leads on to the infEvento result.
            int cStat = new XmlRetorno(xmlEnvi.ChildNodes, "retEnvEvento").getValue("cStat").ToInt32();
            msg += "Status " + cStat.ToString() + " => " + new XmlRetorno(xmlEnvi.ChildNodes, "retEnvEvento").getValue("xMotivo").ToString() + "|";
            status += cStat.ToString();
            if (cStat == 128)
              try
              {
                cStat = new XmlRetorno(xmlEnvi.ChildNodes, "infEvento").getValue("cStat").ToInt32();
                string xMotivo = new XmlRetorno(xmlEnvi.ChildNodes, "infEvento").getValue("xMotivo").ToString();
                // This assignment replaces msg, so after this point msg starts with the
                // event-level piece alone.
                msg = "Status " + cStat.ToString() + " => " + xMotivo + "|";
                status += " e " + cStat.ToString() + "|";
                // Both 135 and 155 count as success for a cancellation.
                if (cStat == 135 || cStat == 155)
                {
                  ret = true;
                  try
                  {
                    string protocoloEvento = new XmlRetorno(xmlEnvi.ChildNodes, "infEvento").getValue("nProt").ToString();
                    string dhRegEventoStr = new XmlRetorno(xmlEnvi.ChildNodes, "infEvento").getValue("dhRegEvento");
                    DateTimeStyles dts = System.Globalization.DateTimeStyles.AssumeLocal;
                    IFormatProvider iFormat = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                    DateTime dhRegEvento = DateTime.Now;
                    try
                    { DateTime.TryParse(dhRegEventoStr, iFormat, dts, out dhRegEvento); }
                    catch
                    { }

                    // The event details are written back into the ref argument for the caller.
                    pctCancelamento.DescEvento = cancelarEnviar.Descricao;
                    pctCancelamento.dhEvento = dhEvento;
                    pctCancelamento.DhRegEvento = dhRegEvento;
                    pctCancelamento.NumSeqEvento = cancelarEnviar.NumSeq.ToInt32();
                    pctCancelamento.Orgao = cancelarEnviar.Orgao.ToInt32();
                    pctCancelamento.Protocolo = protocoloEvento;
                    pctCancelamento.Status = cStat.ToString() + " - " + xMotivo;
                    pctCancelamento.TipoEvento = cancelarEnviar.Tipo.ToInt32();
                    pctCancelamento.VersaoEvento = cancelarEnviar.VersaoEvento;
                    
                    // When the reply carries a protocol different from the stored one, ret becomes
                    // the result of the protocol update. The status update to "10" is then ANDed
                    // in, so ret stays true only if every update that ran succeeded.
                    if (!String.IsNullOrEmpty(protocoloEvento))
                      if (protocoloEvento != protocolo)
                        ret = modificaNotaWeb(autenticacao, idNota, protocolo, TipoModificacaoNota.protocolo, dbNFe);
                    ret &= modificaNotaWeb(autenticacao, idNota, "10", TipoModificacaoNota.status, dbNFe);
                    //Salva os xmls utilizados no evento de cancelamento em banco
                    gravaXmlEnvioCancelamento(autenticacao, cloneXmlEnt.OuterXml, chaveAcesso, idNota, dbDraberix, dbNFe);
                    // The full reply document is stored as the return XML of the cancellation.
                    gravaXmlRetornoCancelamento(autenticacao, chaveAcesso, xmlEnvi.OuterXml, idNota, dbDraberix, dbNFe);
                    string emailMsg = "";
                    // On an email failure, emailMsg itself is appended, while on success a fixed
                    // confirmation is appended.
                    bool retEnv = EnviaEmailCancelamentoNFe(autenticacao, idNota, out emailMsg, pctCancelamento);
                    if (retEnv)
                      msg += "Email enviado com sucesso ao destinatário.";
                    else
                      msg += emailMsg;
                  }
                  catch (Exception e)
                  {
                    msg += "Erro ao ler a resposta do evento.|";
                    string log = "Função EnviarEventoCancelamento Lendo Resposta- Exceção: " + e.Message;
                    GlobalNfe.GravaLogDb(dbNFe.Db, log);
                  }
                }
                else
                  gravaXmlErroCancelamento(autenticacao, cloneXmlEnt.OuterXml, xmlEnvi.OuterXml, chaveAcesso, idNota, dbDraberix, dbNFe);
              }
              catch (Exception err)
              {
                msg += "Erro ao carregar as informações do retorno do evento!|" + err.Message;
                gravaXmlErroCancelamento(autenticacao, cloneXmlEnt.OuterXml, xmlEnvi.OuterXml, chaveAcesso, idNota, dbDraberix, dbNFe);
              }
            else
              gravaXmlErroCancelamento(autenticacao, cloneXmlEnt.OuterXml, xmlEnvi.OuterXml, chaveAcesso, idNota, dbDraberix, dbNFe);
            // GravaRetDB runs for every reply that was parsed, whether it succeeded or not. It
            // stores what eventoCancelamento.Retorno extracts for the numeric note id. An
            // exception here reaches the outer catch, which replaces msg.
            GravaRetDB(eventoCancelamento.Retorno(xmlEnvi, TipoArquivo.Cancelamento, idNota.ToInt32()), dbNFe);
            if (msg.Length > 0)
              msg = msg.Remove(msg.Length - 1, 1);
            if (status.EndsWith("|"))
              status = status.Remove(status.Length - 1, 1);
            #endregion
          }
        }
      }
      catch (Exception e)
      {
        // Unlike the correction letter, this catch puts the exception message in msg as well as
        // logging it.
        string log = "Função Evento de Cancelamento - Exceção: " + e.Message;
        msg = e.Message;
        if (dbNFe != null)
          GlobalNfe.GravaLogDb(dbNFe.Db, log);
      }
      return ret;
    }
    #endregion

    #region CommonLib

    /// <summary>
    /// Each call opens a new connection to the central database and returns the id that
    /// CapturaIdMunicipio gives for the name and state.
    /// </summary>
    public int CapturarIdMunicipio(string Municipio, string UF)
    {
      DbNFekcms db = new DbNFekcms(GlobalNfe.GetDbDraberix());
      return db.CapturaIdMunicipio(Municipio, UF);
    }

    /// <summary>
    /// Also opens its own central connection for each lookup.
    /// </summary>
    public int CapturarIdEstado(string UF)
    {
      DbNFekcms db = new DbNFekcms(GlobalNfe.GetDbDraberix());
      return db.CapturaIdEstado(UF);
    }

    #endregion

    #region Tratar Registros da Nota

    /// <summary>
    /// A note with purpose 1 becomes purpose 4 when any of its products has a CFOP in this list.
    /// For example, a product with CFOP "5202" switches it, while "5102" leaves it as 1.
    /// </summary>
    private void tratarFinalidadeNota(ref PacoteEnvio pct)
    {
      //Devolução de entrada
      if (pct.Nota.FinalidadeEmissao == 1)
      {
        List<string> cfopsDevolucao = new List<string>();
        cfopsDevolucao.AddRange(new[] { "1200", "1201", "1202", "1203", "1204", "1208", "1209",
                                      "1410","1411","1505","1506","1553","1660","1661","1662","1918","1919",
                                      "2200","2201","2202","2203","2204","2208","2209",
                                      "2410","2411","2505","2506","2553","2660","2661","2662","2918","2919",
                                      "3200","3201","3202","3211","3503","3553",
                                      "5200","5201","5202","5208","5209","5210",
                                      "5410","5411","5412","5413","5503","5553","5555","5556","5660","5661","5662","5918",
                                      "5919","5921",
                                      "6200","6201","6202","6208","6209","6210",
                                      "6410","6411","6412","6413","6503","6553","6555","6556","6660","6661","6662","6918",
                                      "6919","6921",
                                      "7200","7201","7202","7210","7211","7553","7556"
                                    });
        try
        {
          // Exists stops at the first product whose CodCfop matches exactly as a string. An
          // exception here, such as from a missing tax block, is swallowed and the purpose stays
          // 1.
          bool isDevolucao = pct.Produto.Exists(p => cfopsDevolucao.Exists(c => c.Equals(p.Tributacao.CodCfop)));
          if (isDevolucao)
            pct.Nota.FinalidadeEmissao = 4;
        }
        catch
        {
        }
      }
    }

    #endregion Tratar Registros da Nota

    /// <summary>
    /// Chooses the name passed to Open from the emission type: 1 uses the issuer's state
    /// abbreviation, 6 uses "SVCAN" and 7 uses "SVCRS". Any other value passes an empty string. The
    /// method returns whatever Open reports, and erro holds its message.
    /// </summary>
    private bool ComunicaWebService(Int32 tipoEmissao, string ufEmitente, string autenticacao, DbNFekcms dbDraberix, out string erro)
    {
      string tipo = "";
      erro = "";
      switch (tipoEmissao)
      {
        case 1:
          tipo = ufEmitente;
          break;
        case 6:
          tipo = "SVCAN";
          break;
        case 7:
          tipo = "SVCRS";
          break;
      }
      if (!Open(tipo, autenticacao, dbDraberix, out erro))
        return false;
      return true;
    }

  }
}
