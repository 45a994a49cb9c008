/*
 * Sends electronic invoice (NF-e) requests to the state tax web services for one company,
 * identified by its authentication string, and records the answers in that company's invoice
 * database. Most methods follow the same path. They open the central database, resolve the company
 * database through conectaBancoPorEmpresa, and read the state and certificate data from
 * CDEMPRESAS. They then build a request with a layout class, send a deep-cloned copy of it to a
 * web service proxy, and parse the reply with XmlRetorno. Results are stored through GravaRetDB,
 * modificaNotaWeb and the gravaXml helpers. Consulta sends an invoice still marked as sent to
 * ConsultaStatus or RetRecepcao, and StatusServico and ConsultaCadastro need Open to succeed
 * before they call their service.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DRABERIX.NFe40.LayoutsXml;
using System.Xml;
using static DRABERIX.NFe40.Classes.clsAssinaturaDigital;
using System.Security.Cryptography.X509Certificates;
using DRABERIX.NFe40.wsStatusServico;
using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.Classes.CRUD.DADOS;
using System.Data;
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.Classes.Enumerados;
using System.Net.Mail;
using System.Xml.Serialization;
using DRABERIX.NFe40.wsInutilizacao;
using DRABERIX.NFe40.wsConsulta;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using DRABERIX.NFe40.wsConsultaCadastro;
using Draberix.Functions;
using Draberix.Framework.Data;
using System.Web.Services.Protocols;

namespace DRABERIX.NFe40.Classes
{
  public partial class EnviaNFe
  {
    //----------------------------------------------------------------------------------
    #region Inutilização
    /// <summary>
    /// Inutilização
    /// </summary>
    public bool Inutilizacao(string autenticacao, ref List<DadosInutilizacao> Notas, out string msg, out string status)
    {
      // retorno becomes true only once some number is accepted by the service; rejected numbers
      // are reported through msg and status instead of the return value.
      bool retorno = false;
      msg = "";
      status = "";
      // Both connections are declared before the try so the catch block can reach dbNfe for
      // logging.
      DbNFekcms draberixDb = null;
      DbNFe dbNfe = null;
      try
      {
        draberixDb = new DbNFekcms(GlobalNfe.GetDbDraberix());
        // conectaBancoPorEmpresa maps the authentication string to the company's own invoice
        // database; an empty DatabaseName below means none was found, and the method stops before
        // any web service call.
        dbNfe = new DbNFe(conectaBancoPorEmpresa(autenticacao, draberixDb));

        //caso nao exista o banco, sai da função
        if (String.IsNullOrEmpty(dbNfe.Db.DatabaseName))
        {
          msg = "Não foi localizado o banco de dados NFe da empresa.";
          return false;
        }
        ConfigXml Config = getConfigXml(autenticacao, draberixDb);
        // Any message from opening the services stays at the front of msg, because the loop below
        // only appends to it.
        RealizaAberturaWsSecretaria(autenticacao, draberixDb, out msg);
        var xmlInutilizacao = new InutilizacaoNFe(Config);
        // Company CNPJ and state abbreviation; when no company row matches, both fall back to
        // empty strings instead of failing.
        DataSet dt = draberixDb.Db.GetDataSet(" SELECT E.CNPJ, T.SIGLA FROM CDEMPRESAS E " +
          " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
          " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
          " WHERE E.AUTENTICACAO = " + autenticacao.ToQuoted());
        // The state abbreviation is turned into its IBGE code, which is what goes into the request
        // and the Id.
        string uf = draberixDb.CapturaCodIBGEEstado(dt.Tables[0].Rows.Count > 0 ? dt.GetCell<string>("SIGLA") : "");

        // The two-digit year comes from the database server clock, not from the local machine.
        xmlInutilizacao.Ano = dbNfe.Db.GetDateTimeServer().ToString("yy");
        xmlInutilizacao.CNPJ = removeCaracteres(dt.Tables[0].Rows.Count > 0 ? dt.GetCell<string>("CNPJ") : "");
        xmlInutilizacao.UF = uf;

        //inutilizar notas
        if (Notas.Count > 0)
        {
          // Each entry is sent as its own request with initial and final number both set to the
          // entry's number, so a range is never voided in a single call.
          foreach (DadosInutilizacao val in Notas)
          {
            xmlInutilizacao.ModeloNFe = val.modelo;
            xmlInutilizacao.SerieNFe = val.serie;
            xmlInutilizacao.Justificativa = val.justificativa;
            xmlInutilizacao.NrInicial = val.numero.ToString();
            xmlInutilizacao.NrFinal = val.numero.ToString();
            // The Id is "ID", then UF, year, CNPJ padded to 14, model padded to 2, series padded
            // to 3, and the number padded to 9 twice. For example, series "1" becomes "001" and
            // number 123 becomes "000000123000000123" at the end.
            xmlInutilizacao.Id =
              removeCaracteres("ID" + xmlInutilizacao.UF + xmlInutilizacao.Ano + xmlInutilizacao.CNPJ.FillToLeft('0', 14) + xmlInutilizacao.ModeloNFe.FillToLeft('0', 2) + xmlInutilizacao.SerieNFe.FillToLeft('0', 3) + val.numero.ToString().FillToLeft('0', 9) + val.numero.ToString().FillToLeft('0', 9));

            // Configuration and certificate are reloaded on every pass; dt is reused, so the
            // CNPJ/SIGLA result read earlier is replaced here.
            Config = getConfigXml(autenticacao, draberixDb);
            dt = draberixDb.Db.GetDataSet("SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO, NOME_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            var caminhoCertificado = dt.GetCell<string>("CAMINHO_CERTIFICADO");
            var senhaCertificado = dt.GetCell<string>("SENHA_CERTIFICADO");

            X509Certificate2 cert = Certificado.BuscaX509(caminhoCertificado, senhaCertificado);
            // The filled InutilizacaoNFe and the certificate go into XmlInutilizacao, which
            // produces the request document; xmlCancelamento is later stored as the sent XML.
            var xmlCancelar = new XmlInutilizacao(Config, cert);
            xmlCancelar.AddInutilizacao(xmlInutilizacao);
            XmlDocument xmlCancelamento = xmlCancelar.getXml();

            XmlDocument xmlretorno = new XmlDocument();

            XmlDocument xmlData = new XmlDocument();
            // The request is reparsed and deep-cloned, so the proxy gets a separate node and
            // xmlCancelamento is kept for storage.
            xmlData.LoadXml(xmlCancelamento.OuterXml);
            XmlNode tt = xmlData.CloneNode(true);
            string nRetorno = inutilizacao.nfeInutilizacaoNF(tt).OuterXml;
            // The reply node is serialized and reloaded as a document so XmlRetorno can search its
            // children.
            xmlretorno.LoadXml(nRetorno);

            // cStat and xMotivo are both read from the infInut element of the reply.
            int cStat = new XmlRetorno(xmlretorno.ChildNodes, "infInut").getValue("cStat").ToInt32();
            string xMotivo = new XmlRetorno(xmlretorno.ChildNodes, "infInut").getValue("xMotivo").ToString();

            // Each result is appended with a trailing "|". The last one is cut after the loop, so
            // two numbers give status in the form "code1|code2".
            msg += xMotivo + "|";
            status += cStat.ToString() + "|";

            val.retornoCod = cStat;
            // Only these three cStat values count as accepted; any other code leads to the
            // error-XML branch further down.
            val.retornoAutorizado = (cStat == 102 || cStat == 206 || cStat == 563) ? true : false;

            if (val.retornoAutorizado)
            {
              // One accepted number is enough for the method to return true, unless a later
              // gravaNota insert fails and clears it through the &= below.
              retorno = true;
              string protocolo = "";
              try
              {
                // Any failure while reading nProt is swallowed and leaves protocolo empty.
                protocolo = new XmlRetorno(xmlretorno.ChildNodes, "infInut").getValue("nProt").ToString();

                //se protocolo for vazio, testar pegar o protocolo pela msg de retorno, quando ocorre protocolo já utilizado.
                if (String.IsNullOrEmpty(protocolo))
                {
                  try
                  {
                    // The protocol is cut from xMotivo, starting 7 characters after "[" and ending
                    // before "]". For example, with "[" at 10 and "]" at 30, the substring starts
                    // at 17 and has length 13.
                    int sitProtocolo = xMotivo.IndexOf("[");
                    int fimProtocolo = xMotivo.IndexOf("]");
                    if (sitProtocolo >= 0 && fimProtocolo >= 0)
                    {
                      sitProtocolo += 7;
                      protocolo = xMotivo.Substring(sitProtocolo, fimProtocolo - sitProtocolo);
                    }
                  }
                  catch { }
                }

              }
              catch { }

              //--------------------------------------------------------------------------
              Nota nota = new Nota();
              // The voided number is represented as a Nota with status 8. Emission and
              // last-movement times come from the server, and the contingency date gets a fixed
              // placeholder value.
              nota.CodStatus = 8;//inutilizada
              nota.DataHoraEmissao = dbNfe.Db.GetDateTimeServer();
              nota.DataHoraUltimoMovto = dbNfe.Db.GetDateTimeServer();
              nota.DatahoraContingencia = "01/01/1900".ToDateTime();
              nota.NumDocumento = val.numero;
              nota.Serie = val.serie;
              nota.CodModeloDocumentoFiscal = val.modelo;
              nota.Ambiente = Convert.ToInt32(Config.Ambiente);
              nota.NumProtocolo = protocolo;
              val.retornoProtocolo = protocolo;

              //--------------------------------------------------------------------------

              int idNota = 0;

              long numeroNota;
              // Number and series are normalised with TryParse; a value that fails to parse leaves
              // 0.
              long.TryParse(val.numero.ToString(), out numeroNota);
              int serieNota;
              int.TryParse(Convert.ToString(val.serie), out serieNota);

              // Looks the invoice up by number and series. A missing row is inserted through
              // gravaNota, and an existing row only has its protocol and status changed.
              DataSet DS = dbNfe.Db.GetDataSet(" SELECT COUNT(*) FROM NOTA WHERE NRNOTA = " + numeroNota.ToString() +
                                                                                   " AND NRSERIE = " + serieNota.ToString());
              int count = 0;
              if (DS != null && DS.Tables != null && DS.Tables[0].Rows != null && DS.Tables[0].Rows.Count > 0)
                count = DS.GetCell<int>();

              if (count == 0)
              {
                string erro = "";//ler a variavel erro, se retornar vazio é porque o protocolo foi gerado e a nota gravada corretamente
                DRABERIX.NFe2.NOTA notaBM = ConverteClasseNota(nota);
                // The &= means a failed insert turns the method's result false and appends the
                // error text to msg.
                retorno &= this.gravaNota(autenticacao, notaBM, out idNota, dbNfe, out erro);
                if (!retorno)
                {
                  msg += erro;
                }

              }
              else
              {
                // idNota stays 0 if this lookup finds nothing, and the stored files and return
                // below are then keyed to 0.
                DS = dbNfe.Db.GetDataSet("SELECT IDNOTA FROM NOTA WHERE NRNOTA = " + numeroNota.ToString() +
                                                                    " AND NRSERIE = " + serieNota.ToString());
                if (DS != null && DS.Tables != null && DS.Tables[0].Rows != null && DS.Tables[0].Rows.Count > 0)
                  idNota = DS.GetCell<int>();

                // Existing rows are updated only when a protocol was found; otherwise they keep
                // their previous status.
                if (!String.IsNullOrEmpty(protocolo))
                {
                  modificaNotaWeb(autenticacao, idNota.ToString(), protocolo, TipoModificacaoNota.protocolo, dbNfe);
                  modificaNotaWeb(autenticacao, idNota.ToString(), "8", TipoModificacaoNota.status, dbNfe);
                }
              }
              // The service return and both XML files are linked to idNota, whichever branch above
              // set it.
              GravaRetDB(xmlCancelar.Retorno(xmlretorno, TipoArquivo.Inutilizacao, idNota), dbNfe);

              gravaXmlEnvioInutilizacao(autenticacao, val, xmlCancelamento.OuterXml, idNota, draberixDb, dbNfe);
              gravaXmlRetornoInutilizacao(autenticacao, val, xmlretorno.OuterXml, idNota, draberixDb, dbNfe);
            }
            else
            {
              // Rejected numbers only get the request XML saved as an error file, named by Id and
              // number; no invoice row is touched.
              gravaXmlErroInutilizacao(autenticacao, tt.OuterXml, xmlInutilizacao.Id, val.numero.ToString(), draberixDb, dbNfe);
            }
          }

          // Drops the trailing separator added by the last pass.
          if (msg.Length > 0)
            msg = msg.Remove(msg.Length - 1, 1);
          if (status.Length > 0)
            status = status.Remove(status.Length - 1, 1);
        }
      }
      catch (Exception e)
      {
        // The exception is logged, not rethrown. retorno keeps the value it had reached, so
        // numbers accepted before the failure still produce true.
        string erroLog = "Função Inutilizacao - Exceção: " + e.Message;
        // If the failure happens while the first connection is being built, dbNfe is still null
        // and nothing is logged.
        if (dbNfe != null)
          GlobalNfe.GravaLogDb(dbNfe.Db, erroLog);
      }
      return retorno;
    }
    #endregion    
    //------------------------------------------------------------------------------------
    #region Consulta por nota
    /// <summary>
    /// Consultar via drop do Danfe, idipendente do resultado da consulta anterior para esta nota.
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="chaveAcesso"></param>
    /// <returns></returns>
    private int ConsultaStatus(string autenticacao, string nrnota, string serie, ref string msg, out string chaveAcesso)
    {
      // chaveAcesso stays null unless the reply is matched and processed as authorised or as
      // status 11 below.
      chaveAcesso = null;

      DbNFekcms draberixDb = new DbNFekcms(GlobalNfe.GetDbDraberix());
      DbNFe db = new DbNFe(conectaBancoPorEmpresa(autenticacao, draberixDb));

      ConfigXml Config = getConfigXml(autenticacao, draberixDb);

      string msgRetorno;
      // The caller's msg is replaced only when opening the services produced a message.
      RealizaAberturaWsSecretaria(autenticacao, draberixDb, out msgRetorno);
      if (!String.IsNullOrEmpty(msgRetorno))
      {
        msg = msgRetorno;
      }

      // An empty series becomes 0. A non-numeric series throws here and reaches the catch in
      // Consulta, which is the caller.
      int serieInt = String.IsNullOrEmpty(serie) ? 0 : Convert.ToInt32(serie);
      long numeroNota;
      long.TryParse(nrnota, out numeroNota);
      // The number is compared as a numeric literal, the series as quoted text.
      DataSet ds = db.Db.GetDataSet(" SELECT * FROM NOTA WHERE NRNOTA = " + numeroNota.ToString() + " AND NRSERIE = '" + serieInt.ToString() + "'" );
      
      if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
      {
        string idNota = ds.GetCell<string>("IDNOTA");
        int codStatus = ds.GetCell<int>("CODSTATUSNFE");
        string recibo = ds.GetCell<string>("RECIBO");
        string _chaveAcesso = ds.GetCell<string>("CHAVEACESSO");

        string caminhoCertificado;
        string senhaCertificado;

        // The certificate path and password come from the company row in the central database.
        DataSet dt = draberixDb.Db.GetDataSet(" SELECT E.CAMINHO_CERTIFICADO, E.SENHA_CERTIFICADO, E.NOME_CERTIFICADO, T.SIGLA FROM CDEMPRESAS E " +
               " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
               " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
               " WHERE E.AUTENTICACAO = " + autenticacao.ToQuoted());
        string uf = ""; 
        if (dt.Tables[0].Rows.Count > 0)
        {
          uf = draberixDb.CapturaCodIBGEEstado(dt.GetCell<string>("SIGLA"));
        }
        caminhoCertificado = dt.GetCell<string>("CAMINHO_CERTIFICADO");
        senhaCertificado = dt.GetCell<string>("SENHA_CERTIFICADO");

        X509Certificate2 cert = Certificado.BuscaX509(caminhoCertificado, senhaCertificado);

        var xmlConsulta = new XmlConsulta(Config, cert);

        // The query asks for the situation of the invoice by the access key stored in NOTA.
        xmlConsulta.AddStatus(new XmlConsulta.consSitNFe(Config, _chaveAcesso));
        var doc = xmlConsulta.getXml();

        XmlDocument xmlretorno = new XmlDocument();

        XmlDocument xmlData = new XmlDocument();
        xmlData.LoadXml(doc.InnerXml);
        XmlNode tt = xmlData.CloneNode(true);
        string nRetorno = consulta.nfeConsultaNF(tt).OuterXml;
        xmlretorno.LoadXml(nRetorno);

        // The sent request text and the raw reply are always saved as control files through
        // gravaXmlErroNfe, with the number, id and an EnvioConsulta/RespostaConsulta suffix in the
        // name.
        if (!String.IsNullOrEmpty(tt.InnerText))
          gravaXmlErroNfe(autenticacao, "Controle envio da consulta\r\n" + tt.InnerText, nrnota + "_id=" + idNota + "_EnvioConsulta", idNota, draberixDb, db);
        if (!String.IsNullOrEmpty(nRetorno))
          gravaXmlErroNfe(autenticacao, "Controle resposta da consulta\r\n" + nRetorno, nrnota + "_id=" + idNota + "_RespostaConsulta", idNota, draberixDb, db);

        // erro true means the reply was read and its key matched. retorno starts at the neutral
        // code 1, which is returned when the reply cannot be used.
        bool erro = true;
        string protocolo = "";
        string erroMsg = "";
        int retorno = 1;

        //testando se retorno é consulta positiva, ou rejeitada. 
        //se positiva, testa retorno de protocolo para identificar o cStat real da nota
        string chaveRetorno = null;
        try
        {
          // If chNFe cannot be read, the catch below sets erro false and only the return record is
          // stored.
          chaveRetorno = new XmlRetorno(xmlretorno, "retConsSitNFe").getValue("chNFe").ToString();

          //se _chaveAcesso for semelhante a chaveRetorno, trata a nota normalmente como nota cancelada.
          if (_chaveAcesso == chaveRetorno)
          {
            // On a match, xMotivo goes into msg and cStat into protocolo, so protocolo holds the
            // status code here, not the protocol number.
            msg = new XmlRetorno(xmlretorno.ChildNodes, "retConsSitNFe").getValue("xMotivo").ToString();
            protocolo = new XmlRetorno(xmlretorno, "retConsSitNFe").getValue("cStat").ToString();
            XmlDocument xmlcanc = new XmlDocument();
            XmlDocument prot1 = new XmlDocument();
            try
            {
              // nProt is taken first from retCancNFe/infCanc, then from protNFe/infProt; if both
              // fail, erroMsg ends up empty.
              string cancelamento = new XmlRetorno(xmlretorno, "retConsSitNFe").getValue("retCancNFe").ToString();
              prot1.LoadXml(cancelamento);
              erroMsg = new XmlRetorno(prot1, "infCanc").getValue("nProt").ToString();

            }
            catch
            {
              try
              {
                string aa = new XmlRetorno(xmlretorno, "retConsSitNFe").getValue("protNFe").ToString();
                xmlcanc.LoadXml(aa);

                erroMsg = new XmlRetorno(xmlcanc, "infProt").getValue("nProt").ToString();

              }
              catch
              {
                erroMsg = "";
              }

            }

          }
          else
          {
            // A different key returns the stored status at once, with no update and no return
            // record written.
            erro = false;
            msg += "Erro ao consultar nota. Chave de acesso retornada diferente da consultada.\n";
            return codStatus;
          }

        }
        catch
        {
          erro = false;
        }

        if (erro)//retorno correto do webservice
        {
          // retornoStatusNFE combines the reply's cStat with the stored status to produce the
          // local status code.
          retorno = retornoStatusNFE(protocolo, codStatus);

          // erroMsg holds nProt when one was found and is then written as the invoice's protocol.
          if (erroMsg != "")//se for retornado nProt, grava no banco. Senão fica cStat.
          {
            modificaNotaWeb(autenticacao, idNota, erroMsg, TipoModificacaoNota.protocolo, db);
          }
          // The status is rewritten when it changed. It is also rewritten when it stays at the
          // authorised value, so an authorised invoice is processed again on each query, including
          // its email.
          if (codStatus != retorno || codStatus == (int)TipoConsulta.autorizada)
          {
            modificaNotaWeb(autenticacao, idNota, retorno.ToString(), TipoModificacaoNota.status, db);

            // For positive codes, 4 stores nothing and 11 stores the reply with flag true and
            // returns the key. Any other positive code stores it with flag false, and the
            // authorised code also sends the email. Zero or negative codes remove the invoice's
            // XML files.
            if (retorno > 0)//status positivo para nota
            {
              if (retorno != 4)
              {
                if (retorno != 11)
                {
                  gravaXmlRetornoNfe(autenticacao, recibo, _chaveAcesso, xmlretorno.OuterXml.ToString(), idNota, false, draberixDb, db);
                  if (retorno == (int)TipoConsulta.autorizada)
                  {
                    chaveAcesso = _chaveAcesso;
                    string emailMsg;
                    // The email outcome is only appended to msg; it does not change the returned
                    // status.
                    bool vlr = EnviaEmailNFe(autenticacao, idNota, out emailMsg);
                    if (vlr)
                    {
                      msg += "\nEmail enviado com sucesso para o destinatário";
                    }
                    else
                    {
                      msg += "\nErro ao enviar email ao destinatário." + emailMsg;
                    }
                  }
                }
                else
                {
                  chaveAcesso = _chaveAcesso;
                  gravaXmlRetornoNfe(autenticacao, recibo, _chaveAcesso, xmlretorno.OuterXml, idNota, true, draberixDb, db);
                }
              }
            }
            else
            {
              removeArquivoXml(autenticacao, idNota, draberixDb, db);
            }
          }
        }

        // The consultation return is recorded against IDNOTA once the reply was parsed and the key
        // matched or could not be read.
        bool retornoBanco = GravaRetDB(xmlConsulta.Retorno(xmlretorno, TipoArquivo.Consulta, ds.GetCell<int>("IDNOTA")), db);
        return retorno;
      }
      else
      {
        // An invoice missing from NOTA gives the same neutral code 1 as in Consulta.
        return 1;
      }
    }
    #endregion
    //------------------------------------------------------------------------------------
    #region Consulta
    /// <summary>
    /// Consultar via drop do Danfe, idipendente do resultado da consulta anterior para esta nota.
    /// </summary>
    /// <param name="autenticacao"></param>
    /// <param name="nrnota"></param>
    /// <param name="tipoConsulta"></param>
    /// <returns>retorna o código do status da nota</returns>
    public int Consulta(string autenticacao, string nrnota, string serie, TipoConsulta tipoConsulta, out string msg, out string chaveAcesso)
    {
      chaveAcesso = null;
      // The connections are declared outside the try so the catch can log through db.
      DbNFekcms draberixDb = null;
      DbNFe db = null;
      try
      {
        draberixDb = new DbNFekcms(GlobalNfe.GetDbDraberix());
        db = new DbNFe(conectaBancoPorEmpresa(autenticacao, draberixDb));

        ConfigXml Config = getConfigXml(autenticacao, draberixDb);

        int serieInt = String.IsNullOrEmpty(serie) ? 0 : Convert.ToInt32(serie);
        long numeroNota;
        long.TryParse(nrnota, out numeroNota);
        DataSet ds = db.Db.GetDataSet(" SELECT * FROM NOTA WHERE NRNOTA = " + numeroNota.ToString() + " AND NRSERIE = '" + serieInt.ToString() + "'" );

        msg = "";
        int retorno = 1;//retorno neutro, para consulta não encontrada

        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
          // The stored status decides the path. Inutilizada and 3 return at once, contingency
          // statuses return the key, enviada asks the service, and autorizada returns the key.
          retorno = ds.GetCell<int>("CODSTATUSNFE");

          if (retorno == (int)TipoConsulta.inutilizada || retorno == 3)
          {
            return retorno;
          }

          if (retorno == (int)TipoConsulta.emitecontingencialote || retorno == (int)TipoConsulta.emitecontingenciasemlote)
          {
            chaveAcesso = ds.GetCell<string>("CHAVEACESSO");
            return retorno;
          }

          if (retorno == (int)TipoConsulta.enviada)
          {
            string _chaveAcesso = ds.GetCell<string>("CHAVEACESSO");
            string _recibo = ds.GetCell<string>("RECIBO");
            string _nrprotocol = ds.GetCell<string>("NRPROTOCOL");
            // With tipoConsulta 0 and a stored protocol number, the service is queried by key;
            // recibo uses RetRecepcao and chaveAcesso queries by key regardless of protocol. Any
            // other case falls through and returns the stored status.
            if (tipoConsulta == 0 && (!string.IsNullOrEmpty(_nrprotocol)))
            {
              return ConsultaStatus(autenticacao, nrnota, serie, ref msg, out chaveAcesso);
            }
            else
              if (tipoConsulta == EnviaNFe.TipoConsulta.recibo)
              {
                //consultar pelo recibo somente caso ainda nao tenha consulta o protocolo
                return RetRecepcao(autenticacao, _recibo, ds.GetCell<string>("IDNOTA"), out msg, out chaveAcesso);
              }
              else
                if (tipoConsulta == EnviaNFe.TipoConsulta.chaveAcesso)
                {
                  //Consulta por chave de acesso independente do protocolo
                  return ConsultaStatus(autenticacao, nrnota, serie, ref msg, out chaveAcesso);
                }
          }

          if (retorno == (int)TipoConsulta.autorizada)
          {
            chaveAcesso = ds.GetCell<string>("CHAVEACESSO");
            return (int)TipoConsulta.autorizada;
          }
        }
        else
        {
          return 1;//nota não existe no banco
        }
        
        // Any other stored status is returned unchanged, with chaveAcesso left null.
        return retorno;
      }
      catch (Exception e)
      {
        // 0 signals a failure, and msg then carries the exception text prefixed with "Erro: ".
        msg = "Erro: " + e.Message;
        string erroLog = "Função Consulta - Exceção: " + e.Message;
        // db is still null if the failure comes before the connection exists, in which case
        // nothing is logged and 0 is still returned.
        if (db != null)
          GlobalNfe.GravaLogDb(db.Db, erroLog);
        return 0;
      }
    }
    #endregion
    //------------------------------------------------------------------------------------
    #region   Status de Serviço
    ///<summary>
    ///Realiza abertura do web service, caso este esteja liberado
    /// </summary>
    public bool StatusServico(string autenticacao, out bool servicoOK, out bool bancoLocalizado, out string msg)
    {
      // When ConsultarStatusServico is off, no database or service is touched and both out flags
      // report true.
      msg = null;

      //somente consulta caso esteja configuado como sim na tabela cdempresas
      if (GlobalNfe.ConsultarStatusServico)
      {
        DbNFekcms draberixDb = new DbNFekcms(GlobalNfe.GetDbDraberix());
        DbNFe db = new DbNFe(conectaBancoPorEmpresa(autenticacao, draberixDb));

        //caso nao exista o banco, sai da função
        if (String.IsNullOrEmpty(db.Db.DatabaseName))
        {
          msg = "Não foi localizado o banco de dados NFe da empresa.";
          bancoLocalizado = false;
          servicoOK = false;
          return false;
        }
        else
        {
          bancoLocalizado = true;
        }

        //tenta realizar a abertura do webservice de status caso este esteja online
        try
        {
          DataSet DS = draberixDb.Db.GetDataSet(" SELECT T.SIGLA FROM CDEMPRESAS E " +
               " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
               " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
               " WHERE E.AUTENTICACAO = " + autenticacao.ToQuoted());

          // GetCell without a column name takes the first column, here SIGLA; no matching company
          // gives an empty state.
          string uf = DS.Tables[0].Rows.Count > 0 ? DS.GetCell<string>() : "";

          // Open has to succeed before the status request is built; its message is returned in
          // msg.
          if (Open(uf, autenticacao, draberixDb, out msg))
          {

            string cUF = draberixDb.CapturaCodIBGEEstado(uf);
            ConfigXml Config = getConfigXml(autenticacao, draberixDb);

            #region Web Service de Status
            XmlStatus xmlStatus = new XmlStatus(Config);
            xmlStatus.AddStatus(new XmlStatus.consStatServ(Config, cUF));
            XmlDocument doc = xmlStatus.getXml();

            XmlDocument xmlretorno = new XmlDocument();

            XmlDocument xmlData = new XmlDocument();
            xmlData.LoadXml(doc.InnerXml);
            XmlNode tt = xmlData.CloneNode(true);
            string nRetorno = statusServico.nfeStatusServicoNF(tt).OuterXml;
            xmlretorno.LoadXml(nRetorno);

            // servicoOK carries the service's answer, while the return value only says whether
            // GravaRetDB stored that answer.
            SitRetorno ret = xmlStatus.Retorno(xmlretorno, TipoArquivo.StatusServico, 0);
            servicoOK = ret.Transacao;//resultado da consulta, status OK ou não
            return GravaRetDB(ret, db);
            #endregion
          }
          else
          {
            msg = "Não foi possível realizar a abertura do WebService.";
            servicoOK = false;
            return false;
          }
        }
        catch (Exception e)
        {
          // bancoLocalizado was already set true before this point, so only servicoOK and msg
          // report the failure.
          msg = e.Message;
          servicoOK = false;
          string erroLog = "Função StatusServico - Exceção: " + e.Message;
          GlobalNfe.GravaLogDb(db.Db, erroLog);
          return false;
        }
      }
      else
      {
        servicoOK = bancoLocalizado = true;
        return true;
      }
    }
    #endregion
    //------------------------------------------------------------------------------------------------
    #region Remover Nota
    /// <summary>
    /// Remover nota com status 3, mas já gravada no banco.
    /// </summary>
    public bool RemoveNota(string autenticacao, string nrnota)
    {
      DbNFekcms draberixDb = new DbNFekcms(GlobalNfe.GetDbDraberix());
      DbNFe db = new DbNFe(conectaBancoPorEmpresa(autenticacao, draberixDb));

      // This matches on number alone with no series; the IDNOTA to delete is then taken from a
      // row with status 3.
      DataSet ds = db.Db.GetDataSet("SELECT CODSTATUSNFE FROM NOTA WHERE NRNOTA = " + nrnota.ToQuoted());
      // Status is compared as text, so only a row holding exactly 3 allows deletion.
      string status = ds.Tables[0].Rows.Count > 0 ? ds.GetCell<string>() : "";
      if (status == "3")
      {
        bool retorno;
        DataSet dsaux = db.Db.GetDataSet("SELECT IDNOTA FROM NOTA WHERE NRNOTA = " + nrnota.ToQuoted() + " AND CODSTATUSNFE = 3");
        // idnota becomes 0 when no status-3 row is found.
        int idnota = dsaux.Tables[0].Rows.Count > 0 ? dsaux.GetCell<int>() : 0;

        // Child tables are emptied before NOTA. Every DELETE runs, because &= does not
        // short-circuit. The result is true only if each one removed at least one row, so an
        // invoice with no FATURA rows, for example, reports false even though its other rows were
        // deleted.
        retorno = db.Db.ExecuteNonQuery("DELETE FROM TRIBUTACAO WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM ITEM WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM DESTINATARIO WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM TRANSPORTADORA WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM FATURA WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM DUPLICATA WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM TOTAL WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM RETIRADA WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM ENTREGA WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM REFNF WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM REFECF WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;
        retorno &= db.Db.ExecuteNonQuery("DELETE FROM NOTA WHERE IDNOTA=" + idnota.ToString()) > 0 ? true : false;

        return retorno;
      }
      else
        return false;
    }
    #endregion
    //------------------------------------------------------------------------------------------
    #region Consulta Cadastro
    public bool ConsultaCadastro(string autenticacao, out string msg, ref DadosCadastro cadastro)
    {
      msg = "";
      DbNFekcms draberixDb = null;
      DbNFe db = null;
      try
      {
        draberixDb = new DbNFekcms(GlobalNfe.GetDbDraberix());
        db = new DbNFe(conectaBancoPorEmpresa(autenticacao, draberixDb));
        DataSet DS = draberixDb.Db.GetDataSet(" SELECT T.SIGLA FROM CDEMPRESAS E " +
         " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
         " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
         " WHERE E.AUTENTICACAO = " + autenticacao.ToQuoted());
        // The state abbreviation feeds both Open and the IBGE code used in the request.
        string uf = DS.Tables[0].Rows.Count > 0 ? DS.GetCell<string>() : "";

        //realiza a abertura do webservice caso tudo esteja correto
        if (Open(uf, autenticacao, draberixDb, out msg))
        {

          //Captura dados do certificado digital.
          DataSet ds = draberixDb.Db.GetDataSet(" SELECT CAMINHO_CERTIFICADO, SENHA_CERTIFICADO, NOME_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
          var nomeCertificado = ds.Tables[0].Rows.Count > 0 ? ds.GetCell<string>("NOME_CERTIFICADO") : "";
          var caminhoCertificado = ds.Tables[0].Rows.Count > 0 ? ds.GetCell<string>("CAMINHO_CERTIFICADO") : "";
          var senhaCertificado = ds.Tables[0].Rows.Count > 0 ? ds.GetCell<string>("SENHA_CERTIFICADO") : "";
          // The certificate is loaded directly from path and password here, not through
          // Certificado.BuscaX509 as in the other methods.
          X509Certificate2 cert = new X509Certificate2(caminhoCertificado, senhaCertificado);
          #region validar certificado
          try
          {
            // The expiry is compared with the database server's time; if the expiry text cannot be
            // parsed, the check is skipped silently.
            var dataExpiracao = cert.GetExpirationDateString();
            var dtValidade = Convert.ToDateTime(dataExpiracao);
            var dtAtual = draberixDb.Db.GetDateTimeServer();
            if (dtAtual > dtValidade)
            {
              msg = "Certificado digital expirado: " + dtValidade.ToString("dd/MM/yyyy HH:mm:ss");
              return false;
            }
          }
          catch
          {
          }
          #endregion

          string cUF = draberixDb.CapturaCodIBGEEstado(uf);
          ConfigXml Config = getConfigXml(autenticacao, draberixDb);

          XmlConsCadastro xmlConsulta = new XmlConsCadastro(Config, cert);
          // CNPJ, CPF and IE are stripped of formatting in the caller's object, so the caller sees
          // the cleaned values through ref.
          cadastro.ConsCnpj = removeCaracteres(cadastro.ConsCnpj);
          cadastro.ConsCpf = removeCaracteres(cadastro.ConsCpf);
          cadastro.ConsIe = removeCaracteres(cadastro.ConsIe);
          xmlConsulta.AddStatus(new XmlConsCadastro.ConsCad(Config, cadastro));
          XmlDocument doc = xmlConsulta.getXml(true);

          XmlDocument xmlData = new XmlDocument();
          xmlData.LoadXml(doc.InnerXml);
          XmlNode tt = xmlData.CloneNode(true);
          XmlNode nRetorno = consultaCadastro.consultaCadastro(tt);
          if (nRetorno != null)
          {
            string msgRetorno = nRetorno.OuterXml;
            XmlDocument xmlretorno = new XmlDocument();
            xmlretorno.LoadXml(msgRetorno);

            var xmlret = new XmlRetorno(xmlretorno.ChildNodes, "retConsCad");

            int cStat = new XmlRetorno(xmlretorno.ChildNodes, "infCons").getValue("cStat").ToInt32();
            string xMotivo = new XmlRetorno(xmlretorno.ChildNodes, "infCons").getValue("xMotivo").ToString();

            // cStat from 100 to 112 inclusive counts as an answered query; for example 111 gives
            // true and 225 gives false.
            bool resultado = cStat >= 100 && cStat <= 112;//verificar se o serviço respondeu corretamente ou houve rejeição.

            // -1 is passed where the other calls pass an invoice id, since this query has no
            // invoice.
            SitRetorno ret = new SitRetorno(resultado, cStat, xMotivo, TipoArquivo.ConsCadastro, -1);
            GravaRetDB(ret, db);//grava retorno no banco de dados

            if (ret.Transacao)
            {
              // On success cadastro is filled from the reply; otherwise msg is formatted as "code
              // => description".
              preencheConsultaCadastro(xmlretorno, ref cadastro, db);
            }
            else
            {
              msg = ret.CodRetorno.ToString() + " => " + ret.Descricao;
            }
            return ret.Transacao;
          }
          else
          {
            // A null reply is reported without any return record being stored.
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
      catch (Exception e)
      {
        // Exceptions return false with the exception text in msg and are logged only when the
        // company connection was already built.
        msg = e.Message;
        string erroLog = "Função ConsultaCadastro - Exceção: " + e.Message;
        if (db != null)
          GlobalNfe.GravaLogDb(db.Db, erroLog);
        return false;
      }
    }
    #endregion
  }
}
