/*
 * Sends notes and correction letters by e-mail and saves an incoming note package into the note
 * tables. For e-mail, EnviaEmailCCe finds the sender and recipient, attaches the stored XML and a
 * PDF made from a report DLL, fills an HTML template through string.Format with data from
 * CDEMPRESAS, NOTA and DESTINATARIO, and sends it through MailHelper. For saving, gravaDadosNota
 * converts the package and writes NOTA first. If a note with the same number exists, its rows are
 * deleted before the new insert. The new IDNOTA then keys every child table, and each item's
 * IDITEM keys its vehicle and tax rows.
 */
using Draberix.Class;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Framework.Net;
using Draberix.Report;
using Draberix.Security;
using Draberix.Sql_Assistant;
using DRABERIX.NFe2;
using DRABERIX.NFe2.CLASSES;
using DRABERIX.NFe40.Classes.CRUD;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using DbNFe = DRABERIX.NFe40.Classes.CRUD.DbNFe;
using GlobalNfe = DRABERIX.NFe40.Classes.CRUD.GlobalNfe;
using DbNFekcms = DRABERIX.NFe40.Classes.CRUD.DbNFekcms;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. Example: abc'd becomes abc''d.
        /// </summary>
        private static string TextoSql(string valor)
        {
            return (valor ?? "").Replace("'", "''");
        }
        /// <summary>
        /// Lets only a whole number reach the SQL text. Example: "0042" becomes "42", while "12a",
        /// null or a value beyond the long range gives "0".
        /// </summary>
        private static string NumeroSql(string valor)
        {
            long numero;
            return long.TryParse(valor, out numero) ? numero.ToString() : "0";
        }
        #region Envio de NFe por e-mail 
        /// <summary>
        /// A missing file yields an empty template. Lines are joined with no separator, so the line
        /// breaks of the HTML file are lost.
        /// </summary>
        private string CapturaModeloEmail(string PathArquivoHTML)
        {
            string modelo = "";
            if (File.Exists(PathArquivoHTML))
            {
                using (var sRead = new StreamReader(PathArquivoHTML))
                {
                    while (!sRead.EndOfStream)
                    {
                        // The += builds a new string on each line, so the cost grows with the
                        // file's length.
                        modelo += sRead.ReadLine();
                    }
                }
            }

            return modelo;
        }
        /// <summary>
        /// Fills the template placeholders {0} to {6} in this order: note number, protocol, emitter
        /// name, emitter CNPJ, recipient name, recipient CNPJ or CPF, and access key. If either
        /// query returns no row, the template comes back unchanged.
        /// </summary>
        private string CapturaMensagemEmailNFe(string mensagem, string autenticacao, string idnota, DbNFekcms DbDraberix, DbNFe DbNFe)
        {
            // Captura de informações da empresa emitente
            DataSet ds = DbDraberix.Db.GetDataSet(
                    " SELECT RAZAOSOCIAL, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = '" + TextoSql(autenticacao) + "'");

            // Captura de informações do cliente com idnota
            DataSet dsCliente = DbNFe.Db.GetDataSet(
                    " SELECT N.NRNOTA, N.NRPROTOCOL, N.CHAVEACESSO, D.RAZAOSOCIAL, D.CNPJ, D.CPF FROM NOTA N " +
                    " INNER JOIN DESTINATARIO D ON N.IDNOTA = D.IDNOTA" +
                    " WHERE N.IDNOTA = " + NumeroSql(idnota));

            // Both lookups must find data. A company not found by autenticacao, or a note without
            // a DESTINATARIO row, skips formatting completely.
            if (ds.Tables[0].Rows.Count > 0 && dsCliente.Tables[0].Rows.Count > 0)
            {
                string nrNota = dsCliente.GetCell<string>("NRNOTA");
                string nrProtocolo = dsCliente.GetCell<string>("NRPROTOCOL");
                string chaveAcesso = dsCliente.GetCell<string>("CHAVEACESSO");
                string razaoSocialEmitente = ds.GetCell<string>("RAZAOSOCIAL");
                string CNPJEmitente = ds.GetCell<string>("CNPJ");
                string razaoSocialDestinatario = dsCliente.GetCell<string>("RAZAOSOCIAL");
                string CNPJDestinatario = dsCliente.GetCell<string>("CNPJ");
                string CPFDestinatario = dsCliente.GetCell<string>("CPF");
                string numeroCNPJCPF = "";

                // The CNPJ wins whenever it is non-empty. The CPF is used only for a recipient
                // with no CNPJ, and here it is inserted with no label.
                if (!string.IsNullOrEmpty(CNPJDestinatario))
                {
                    numeroCNPJCPF = CNPJDestinatario;
                }
                else
                {
                    numeroCNPJCPF = CPFDestinatario;
                }
                // string.Format reads every brace in the template as a placeholder, so literal
                // braces in the HTML, such as CSS rules, must be doubled or this throws
                // FormatException.
                mensagem = string.Format(mensagem, nrNota, nrProtocolo, razaoSocialEmitente, CNPJEmitente, razaoSocialDestinatario,
                    numeroCNPJCPF, chaveAcesso);
            }
            return mensagem;
        }
        /// <summary>
        /// Cancellation variant with placeholders {0} to {10}: number with series, authorisation
        /// protocol, emitter name, emitter CNPJ, recipient name, labelled CNPJ or CPF, cancellation
        /// protocol, event date, event status, justification and access key.
        /// </summary>
        private string CapturaMensagemEmailCancNFe(string mensagem, string autenticacao, string idnota, EventoCancelamento evento, DbNFekcms DbDraberix, DbNFe DbNFe)
        {
            // Captura de informações da empresa emitente
            DataSet ds = DbDraberix.Db.GetDataSet(
                    " SELECT RAZAOSOCIAL, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = '" + TextoSql(autenticacao) + "'");

            // Captura de informações do cliente com idnota
            DataSet dsCliente = DbNFe.Db.GetDataSet(
                    " SELECT N.NRNOTA, N.NRSERIE, N.NRPROTOCOL, N.CHAVEACESSO, D.RAZAOSOCIAL, D.CNPJ, D.CPF FROM NOTA N " +
                    " INNER JOIN DESTINATARIO D ON N.IDNOTA = D.IDNOTA" +
                    " WHERE N.IDNOTA = " + NumeroSql(idnota));

            if (ds.Tables[0].Rows.Count > 0 && dsCliente.Tables[0].Rows.Count > 0)
            {
                // Example: NRNOTA 123 and NRSERIE 1 give "123 Série 1".
                string nrNota = dsCliente.GetCell<string>("NRNOTA") + " Série " + dsCliente.GetCell<string>("NRSERIE");
                string nrProtocolo = dsCliente.GetCell<string>("NRPROTOCOL");
                string nrProtocoloCanc = evento.Protocolo;
                // dd/MM/yy HH:mm:ss uses a two-digit year. An event registered at 14:05:09 on day
                // 3 of month 7 of a year ending in 24 reads 03/07/24 14:05:09.
                string dataCanc = evento.DhRegEvento.ToString("dd/MM/yy HH:mm:ss");
                string motivoDescricao = evento.Justificativa;
                string statusCanc = evento.Status;
                string razaoSocialEmitente = ds.GetCell<string>("RAZAOSOCIAL");
                string CNPJEmitente = ds.GetCell<string>("CNPJ");
                string razaoSocialDestinatario = dsCliente.GetCell<string>("RAZAOSOCIAL");
                string CNPJDestinatario = dsCliente.GetCell<string>("CNPJ");
                string CPFDestinatario = dsCliente.GetCell<string>("CPF");
                string chaveAcesso = dsCliente.GetCell<string>("CHAVEACESSO");
                string ANO = DbNFe.Db.GetDateTimeServer().ToString("yyyy");
                string numeroCNPJCPF = "";

                // Unlike the NFe message, the number carries a label here, for example "CNPJ: "
                // followed by the digits, so the template should not add its own label.
                if (!string.IsNullOrEmpty(CNPJDestinatario))
                {
                    numeroCNPJCPF = "CNPJ: " + CNPJDestinatario;
                }
                else
                {
                    numeroCNPJCPF = "CPF: " + CPFDestinatario;
                }
                mensagem = string.Format(mensagem, nrNota, nrProtocolo, razaoSocialEmitente, CNPJEmitente, razaoSocialDestinatario,
                    numeroCNPJCPF, nrProtocoloCanc, dataCanc, statusCanc, motivoDescricao, chaveAcesso);
            }
            return mensagem;
        }
        #endregion Envio de NFe por e-mail 

        /// <summary>
        /// Returns the path the PDF should have whether or not the report step reported an error
        /// through erro. Callers must check that the file exists. Null comes back only when an
        /// exception is thrown.
        /// </summary>
        private string CriaPDFNFe(string pastaArquivos, string pastaReports, string nomeArquivoPDF, string nrNota, string paramDB, out string erro, DbNFe dbNfe)
        {
            try
            {
                // pastaArquivos must not end in a backslash, because "\\TEMP\\" is appended
                // directly.
                string pathTEMP = pastaArquivos + "\\TEMP\\";
                // Clears the TEMP folder through deleteArquivos before the new PDF is written
                // there.
                deleteArquivos(pathTEMP, 2, dbNfe);
                string pathArquivoPDF = pathTEMP + nomeArquivoPDF;
                string pathDLL = pastaReports + "Danfe_Retrato.dll";

                // The report takes the note number under the parameter name @nrNota, and paramDB
                // supplies its database connection.
                Reports.gerarPDFDanfe(pathDLL, "@nrNota", nrNota, paramDB, pathArquivoPDF, out erro);
                return pathArquivoPDF;
            }
            catch (Exception ex)
            {
                erro = "Erro: " + ex.Message;
                return null;
            }
        }
        #region Envio de CCe por e-mail 
        /// <summary>
        /// Returns the send result, but erro can hold text even on success: it joins any PDF error
        /// with any mail error. The sender and recipient checks return early, before any attachment
        /// or mail work.
        /// </summary>
        public bool EnviaEmailCCe(string autenticacao, string idNota, EventoCartaCorrecao carta, out string erro)
        {
            try
            {
                // The first database reaches the company-level data (CDEMPRESAS, PARAM and the
                // sender e-mail). The second is the per-company note database found by
                // conectaBancoPorEmpresa.
                var DbNFekcms = new DbNFekcms(GlobalNfe.GetDbDraberix());
                var DbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, DbNFekcms));
                var configFile = getConfigXml(autenticacao, DbNFekcms);
                string EmailDestinatario = "";
                // Despite its name, this value comes from RetornaCnpj for the autenticacao after
                // removeCaracteres. It names the company folder under ArquivosNFe.
                string CPFDestinatario = removeCaracteres(RetornaCnpj(DbNFekcms, autenticacao));
                var attachments = new List<string>();
                var con = new Draberix.Database.DatabaseConnection(DbNFe.Db.Provider.ToString(), DbNFe.Db.DatabaseName, DbNFe.Db.ServerName, DbNFe.Db.UserName, DbNFe.Db.UserPassword);
                // The report engine is connected to the note database under the name
                // DbNfeConnection before CriaPDFCCe runs a report against it.
                Reports.Conectar(con, "DbNfeConnection", false);

                // Se não tiver barra no final da string
                if (configFile.ArquivosNFe != "" && configFile.ArquivosNFe[configFile.ArquivosNFe.Length - 1] != '\\')
                {
                    configFile.ArquivosNFe = configFile.ArquivosNFe + "\\";
                }

                string subject = "Carta de Correção Eletrônica";
                string emailRemetente = CapturaEmailEmitente(autenticacao, DbNFekcms);

                // Verifica se o email do remetente está configurado
                if (string.IsNullOrEmpty(emailRemetente)) { erro = "Email do remetente não está configurado."; return false; }

                // Verifica se o email do destinatário está preenchido
                EmailDestinatario = CapturaEmailDestinatario(autenticacao, idNota, DbNFe);
                if (string.IsNullOrEmpty(EmailDestinatario)) { erro = "Email do destinatário não está preenchido no cadastro."; return false; }

                string nomeXmlCCe = CapturaNomeXMLCCe(autenticacao, idNota, DbNFe);
                // The XML is expected at base folder, company folder, RETORNO, then the file name
                // stored in NOTA.ARQUIVO_XML_CCE. It is attached only if the file exists.
                string pathXmlCce = configFile.ArquivosNFe + CPFDestinatario + "\\RETORNO\\" + nomeXmlCCe;
                if (File.Exists(pathXmlCce))
                {
                    attachments.Add(pathXmlCce);
                }
                var webConfigDb = new WebConfigDb();
                // The report connection string is the note database's string with the password
                // from WebConfigDb appended.
                string paramDB = DbNFe.Db.ConnectionString + ";password=" + webConfigDb.PasswordCfg;
                // The PDF file name mirrors the XML name, so correcao.xml gives correcao.pdf. If
                // no XML name is stored, the PDF name is empty.
                string pathFilePDF = CriaPDFCCe(configFile.ArquivosNFe + CPFDestinatario, configFile.PathReports,
                    nomeXmlCCe.Replace(".xml", ".pdf"), carta.Protocolo, paramDB, out erro);

                if (!string.IsNullOrEmpty(pathFilePDF) && File.Exists(pathFilePDF))
                {
                    attachments.Add(pathFilePDF);
                }
                DataSet dsParam = DbNFekcms.Db.GetDataSet("SELECT ARQUIVO_HTML_CCE FROM PARAM");

                // With no PARAM row the template path is empty, CapturaModeloEmail returns "", and
                // the mail goes out with an empty body.
                string pathModeloEmail = dsParam.Tables[0].Rows.Count > 0 ? dsParam.GetCell<string>() : "";

                string modeloMensagem = CapturaModeloEmail(pathModeloEmail);
                string mensagem = CapturaMensagemEmailCCe(modeloMensagem, autenticacao, idNota, carta, DbNFekcms, DbNFe);

                MailCredential credential = configuraCredencialEmail(autenticacao);
                MailHelper mailHelper = new MailHelper(credential);

                string erroEmail = null;
                bool result = mailHelper.SendMessage(emailRemetente, EmailDestinatario, subject, mensagem, attachments, out erroEmail);
                // erro was already set by CriaPDFCCe. The mail error is appended so that neither
                // message is lost.
                erro = erro + erroEmail;
                return result;
            }
            catch (Exception exDados)
            {
                erro = "Erro: " + exDados.Message;
                return false;
            }
        }
        /// <summary>
        /// Returns the stored CC-e XML file name, or "" when the note id matches no row.
        /// </summary>
        private string CapturaNomeXMLCCe(string autenticacao, string idNota, DbNFe dbNfe)
        {
            DataSet dsParam = dbNfe.Db.GetDataSet("SELECT ARQUIVO_XML_CCE FROM NOTA WHERE IDNOTA = " + NumeroSql(idNota));

            string arquivoXML = dsParam.Tables[0].Rows.Count > 0 ? dsParam.GetCell<string>() : "";

            return arquivoXML;
        }
        /// <summary>
        /// Placeholders {0} to {10}: number with series (taken from carta, not from NOTA),
        /// authorisation protocol, emitter name, emitter CNPJ, recipient name, labelled CNPJ or
        /// CPF, CC-e protocol, event date, correction text, access key, and the database server's
        /// current year.
        /// </summary>
        private string CapturaMensagemEmailCCe(string mensagem, string autenticacao, string idnota, EventoCartaCorrecao carta, DbNFekcms DbDraberix, DbNFe DbNFe)
        {
            // Captura de informações da empresa emitente
            DataSet ds = DbDraberix.Db.GetDataSet(
                    " SELECT RAZAOSOCIAL, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = '" + TextoSql(autenticacao) + "'");

            // Captura de informações do cliente com idnota
            DataSet dsCliente = DbNFe.Db.GetDataSet(
                    " SELECT N.NRNOTA, N.NRPROTOCOL, N.CHAVEACESSO, D.RAZAOSOCIAL, D.CNPJ, D.CPF FROM NOTA N " +
                    " INNER JOIN DESTINATARIO D ON N.IDNOTA = D.IDNOTA" +
                    " WHERE N.IDNOTA = " + NumeroSql(idnota));

            if (ds.Tables[0].Rows.Count > 0 && dsCliente.Tables[0].Rows.Count > 0)
            {
                string nrNota = carta.NrNota.ToString() + " Série " + carta.Serie.ToString();
                string nrProtocolo = dsCliente.GetCell<string>("NRPROTOCOL");
                string nrProtocoloCce = carta.Protocolo;
                string dataEvento = carta.DhRegEvento.ToString("dd/MM/yy HH:mm:ss");
                string motivoCce = carta.Correcao;
                string razaoSocialEmitente = ds.GetCell<string>("RAZAOSOCIAL");
                string CNPJEmitente = ds.GetCell<string>("CNPJ");
                string razaoSocialDestinatario = dsCliente.GetCell<string>("RAZAOSOCIAL");
                string CNPJDestinatario = dsCliente.GetCell<string>("CNPJ");
                string CPFDestinatario = dsCliente.GetCell<string>("CPF");
                string chaveAcesso = dsCliente.GetCell<string>("CHAVEACESSO");
                // The year comes from the database server clock, not the local machine, and fills
                // placeholder {10}.
                string ANO = DbNFe.Db.GetDateTimeServer().ToString("yyyy");
                string numeroCNPJCPF = "";

                if (!string.IsNullOrEmpty(CNPJDestinatario))
                {
                    numeroCNPJCPF = "CNPJ: " + CNPJDestinatario;
                }
                else
                {
                    numeroCNPJCPF = "CPF: " + CPFDestinatario;
                }
                mensagem = string.Format(mensagem, nrNota, nrProtocolo, razaoSocialEmitente, CNPJEmitente, razaoSocialDestinatario,
                    numeroCNPJCPF, nrProtocoloCce, dataEvento, motivoCce, chaveAcesso, ANO);
            }
            return mensagem;
        }
        /// <summary>
        /// pastaArquivos gets "\\TEMP\\" appended, so it must not end in a backslash. Unlike
        /// CriaPDFNFe, this method does not clear the TEMP folder first.
        /// </summary>
        private string CriaPDFCCe(string pastaArquivos, string pastaReports, string nomeArquivoPDF, string protocolo, string paramDB, out string erro)
        {
            try
            {
                string pathArquivoPDF = pastaArquivos + "\\TEMP\\" + nomeArquivoPDF;
                string NomeArquivoDLL = pastaReports + "Carta_Correcao.dll";
                
                // The protocol reaches the report under the parameter name "protocolo", with no @
                // prefix.
                Reports.gerarPDFCCe(NomeArquivoDLL, "protocolo", protocolo, paramDB, pathArquivoPDF, out erro);

                return pathArquivoPDF;
            }
            catch (Exception ex)
            {
                erro = "Erro: " + ex.Message;
                return null;
            }
        }
        #endregion Envio de CCe por e-mail 

        /// <summary>
        /// Returns true only when every table save succeeds. idNota comes from gravaNota, and msg
        /// ends with one line describing success or the failure with its SQL details. Rows saved by
        /// earlier steps stay in place on failure, and the next call for the same note number
        /// deletes them through gravaNota.
        /// </summary>
        public bool gravaDadosNota(string autenticacao, PacoteEnvio pct, out int idNota, DbNFe dbNfe, out string[] msg)
        {
            #region Tratamentos específicos na TAG FINNFE
            // Runs on the incoming package before conversion, so the converted package already
            // carries the adjusted finality data.
            tratarFinalidadeNota(ref pct);
            #endregion Tratamentos específicos na TAG FINNFE

            NFe2.CLASSES.PACOTEENVIO pctNFe = ConvertePacoteEnvio(pct);

            bool success = false;
            var tabela = "";
            try
            {
                // Sets the shared Config field. A failure is only logged, and saving goes on with
                // AMBIENTE left as converted. The msg set here is replaced by the final message.
                Config = getConfigXml(autenticacao);
                // P for production, H for any other environment value.
                pctNFe.Nota.AMBIENTE = (Config.Ambiente == Enumerados.TipoAmbiente.producao) ? "P" : "H";
            }
            catch (Exception ex)
            {
                msg = new string[] { "Erro ao carregar config. Exceção : " + ex.Message };
                GlobalNfe.GravaLogDb(dbNfe.Db, msg[0]);
            }

            string message = "";
            // Each step runs only if the one before it succeeded. tabela records the first table
            // that failed, which is reported in msg.
            if (gravaNota(autenticacao, pctNFe.Nota, out idNota, dbNfe, out message))
            {
                if (gravaClientes(autenticacao, pctNFe.Destinatario, idNota, dbNfe))
                {
                    if (gravaEmitente(autenticacao, pctNFe.Emitente, idNota, dbNfe))
                    {
                        if (gravaEntrega(autenticacao, pctNFe.Entrega, idNota, dbNfe))
                        {
                            if (gravaRetirada(autenticacao, pctNFe.Retirada, idNota, dbNfe))
                            {
                                if (gravaDuplicatas(autenticacao, pctNFe.Duplicata, idNota, dbNfe))
                                {
                                    if (gravaFatura(autenticacao, pctNFe.Fatura, idNota, dbNfe))
                                    {
                                        // No else branch here: gravaPacoteProdutos sets tabela
                                        // itself to ITEM, VEICULO or TRIBUTACAO. For a null
                                        // product list it stays "", so no table name is reported.
                                        if (gravaPacoteProdutos(autenticacao, pctNFe.DadosProduto, idNota, dbNfe, out tabela))
                                        {
                                            if (gravaTotal(autenticacao, pctNFe.Total, idNota, dbNfe))
                                            {
                                                if (gravaTransportadora(autenticacao, pctNFe.Transportadora, idNota, dbNfe))
                                                {
                                                    if (gravaRefECF(autenticacao, pctNFe.RefECF, idNota, dbNfe))
                                                    {
                                                        if (gravaRefNF(autenticacao, pctNFe.RefNF, idNota, dbNfe))
                                                        {
                                                            if (gravaPacoteFormaPgto(autenticacao, pctNFe.FormasPgto, idNota, dbNfe))
                                                            {
                                                                success = true;
                                                            }
                                                            else
                                                            {
                                                                tabela = "FORMAPGTO";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tabela = "REFNF";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tabela = "REFECF";
                                                    }
                                                }
                                                else
                                                {
                                                    tabela = "TRANSPORTADORA";
                                                }
                                            }
                                            else
                                            {
                                                tabela = "TOTAL";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tabela = "FATURA";
                                    }
                                }
                                else
                                {
                                    tabela = "DUPLICATA";
                                }
                            }
                            else
                            {
                                tabela = "RETIRADA";
                            }
                        }
                        else
                        {
                            tabela = "ENTREGA";
                        }
                    }
                    else
                    {
                        tabela = "EMITENTE";
                    }
                }
                else
                {
                    tabela = "DESTINATARIO";
                }
            }
            else
            {
                tabela = "NOTA";
            }

            if (success)
            {
                msg = new string[] { "Gravação dos dados da nota " + pct.Nota.NumDocumento.ToString() + " executado com sucesso." };
            }
            else
            {
                // An empty tabela means either success or a product-list failure with no table
                // recorded. The table line is then left out of the message.
                string erroTabela = (tabela == "") ? "" : "\nErro ao gravar dados na tabela: " + tabela;

                // LastSqlError and LastSqlExecuted come from the last command run on dbNfe.Db,
                // which may not be the failing save if a later step ran.
                msg = new string[] { "Erro na gravação dos dados da nota nº " + pct.Nota.NumDocumento.ToString() + ". "
                    + erroTabela + "\nErro de SQL :" + dbNfe.Db.LastSqlError + ".\nÚltimo SQL : " + dbNfe.Db.LastSqlExecuted +
                     "\n Mensagem: " + message};

                GlobalNfe.GravaLogDb(dbNfe.Db, "Sql:" + dbNfe.Db.LastSqlExecuted);

                try
                {                                       
                    // The original package, not the converted one, is serialized, so the failed
                    // input can be inspected later.
                    string jsonPct = JsonConvert.SerializeObject(pct);
                    DatabaseConnection dbDraberix = GlobalNfe.GetDbDraberix();
                    ConfigXml configXml = getConfigXml(autenticacao, dbDraberix);
                    string cnpj = pctNFe.Emitente.CNPJ.ToNumericString();
                    // Written to XML_ERRO under the emitter's CNPJ folder. The fixed file name
                    // means only the latest failure is kept: the old file is deleted and then
                    // replaced.
                    string arquivosNfe = configXml.ArquivosNFe + cnpj + "\\XML_ERRO\\";
                    string arquivoPct = "json-ultimo-erro.json";
                    FileHelper.TryDelete(arquivosNfe + arquivoPct);
                    FileHelper.TryWrite(arquivosNfe + arquivoPct, jsonPct, false);
                }
                catch (Exception ex)
                {
                    GlobalNfe.GravaLogDb(dbNfe.Db, ex.Message);
                }
            }

            return success;

        }
        /// <summary>
        /// Finds the note by its number alone and returns 0 when none exists. gravaNota treats 0 as
        /// "nothing to remove".
        /// </summary>
        private int CapturaIdNota(int NrNota, DatabaseConnection db)
        {
            DataSet dsParam = db.GetDataSet("select idnota from nota where nrnota = " + NrNota.ToString());

            int idnota = dsParam.Tables[0].Rows.Count > 0 ? dsParam.GetCell<int>() : 0;

            return idnota;

        }
        /// <summary>
        /// Deletes every row tied to the note, children before the rows they point to, with NOTA
        /// last. Because of &amp;=, every delete is attempted even after one fails, and the result
        /// is true only if all succeed.
        /// </summary>
        private bool RevomeNota(int NrNota, int idNota, Draberix.Database.DatabaseConnection db)
        {

            bool success = true;
            DataSet dsIditem = db.AsDataset("SELECT IDITEM FROM ITEM WHERE IDNOTA = " + idNota.ToString());
            // For each item, the vehicle, medicine, fuel and tax rows keyed by its id are deleted
            // before the ITEM row itself.
            if (dsIditem.Tables.Count != 0)
            {
                for (int i = 0; i < dsIditem.Tables[0].Rows.Count; i++)
                {
                    success &= db.ToModify("DELETE FROM VEICULOS WHERE ID_ITEM = " + ConvertValue.ToInt("iditem", i, dsIditem).ToString());

                    success &= db.ToModify("DELETE FROM MEDICAMENTOS WHERE ID_ITEM = " + ConvertValue.ToInt("iditem", i, dsIditem).ToString());

                    success &= db.ToModify("DELETE FROM COMBUSTIVEIS WHERE ID_ITEM = " + ConvertValue.ToInt("iditem", i, dsIditem).ToString());

                    success &= db.ToModify("DELETE FROM TRIBUTACAO WHERE IDITEM = " + ConvertValue.ToInt("iditem", i, dsIditem).ToString());

                    success &= db.ToModify("DELETE FROM ITEM WHERE IDITEM = " + ConvertValue.ToInt("iditem", i, dsIditem).ToString());
                }
            }

            success &= db.ToModify("DELETE FROM FORMAPGTO WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM REFNF WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM REFECF WHERE IDNOTA = " + idNota.ToString());

            // HISTORICO and RETORNO_TRANSACAO are cleared too, even though gravaDadosNota does not
            // write them. A re-save therefore drops the note's history and transaction returns.
            success &= db.ToModify("DELETE FROM RETORNO_TRANSACAO WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM TRANSPORTADORA WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM TOTAL WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM RETIRADA WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM DUPLICATA WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM FATURA WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM ENTREGA WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM EMITENTE WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM DESTINATARIO WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM HISTORICO WHERE IDNOTA = " + idNota.ToString());

            success &= db.ToModify("DELETE FROM NOTA WHERE IDNOTA = " + idNota.ToString());

            return success;
        }
        #region Grava Pacote

        /// <summary>
        /// Always inserts a new NOTA row. An existing note with the same number is deleted first,
        /// so a re-save gives a new IDNOTA. Example: number 1500 stored under id 37 has all its id
        /// 37 rows removed, then is inserted again, and idNota becomes the new id.
        /// </summary>
        private bool gravaNota(string autenticacao, NFe2.NOTA nota, out int idNota, DbNFe dbNfe, out string msg)
        {
            msg = "Gravação de dados da nota...\n";
            bsNOTA bsNOTA = new bsNOTA(dbNfe.Adb, dbNfe.Sa);
            // The package is copied into Tab before the lookup, so the same Tab contents are saved
            // on both branches.
            bsNOTA.Tab.Assign(nota);
            idNota = CapturaIdNota(nota.NRNOTA, dbNfe.Db);
            bool success = false;

            if (idNota == 0)
            {
                msg += " Não existem dados a serem removidos.\n Gravando dados da capa... ";
                if (bsNOTA.Save(enmCrud.Insert))
                {
                    success = true;
                    msg += " Gravação da capa realizada com sucesso! ";
                }
                else
                {
                    success = false;
                    msg += " Erro ao gravar na tabela NOTA. " + bsNOTA.sa.Database.LastError;
                }
                // The generated key is read from Tab after Save and becomes the idNota that every
                // child table uses.
                idNota = bsNOTA.Tab.IDNOTA;
            }
            else
            {
                msg += " Removendo dados existentes... ";
                if (RevomeNota(nota.NRNOTA, idNota, dbNfe.Adb))
                {
                    msg += " remoção realizada com sucesso.\n Gravando dados da capa... ";
                    if (bsNOTA.Save(enmCrud.Insert))
                    {
                        success = true;
                        msg += " Gravação da capa realizada com sucesso! ";
                    }
                    else
                    {
                        msg += " Erro ao gravar na tabela NOTA. " + bsNOTA.sa.Database.LastError;
                    }
                    idNota = bsNOTA.Tab.IDNOTA;
                }
                else
                {
                    msg += " Erro ao remover dados existentes! ";
                    // Returns early with idNota still holding the old id, and the NOTA insert is
                    // not tried.
                    return false;
                }
            }
            return success;
        }
        /// <summary>
        /// Writes exactly one DESTINATARIO row for the note. IDNOTA is set on the source before
        /// Assign so that the copied row carries it.
        /// </summary>
        private bool gravaClientes(string autenticacao, NFe2.DESTINATARIO cliente, int idNota, DbNFe dbNfe)
        {
            bsDESTINATARIO bsDESTINATARIO = new bsDESTINATARIO(dbNfe.Adb, dbNfe.Sa);
            cliente.IDNOTA = idNota;
            bsDESTINATARIO.Tab.Assign(cliente);
            return bsDESTINATARIO.Save(enmCrud.Insert);
        }
        /// <summary>
        /// A null or empty list counts as success. Saving stops at the first duplicate that fails,
        /// and the ones before it stay saved.
        /// </summary>
        private bool gravaDuplicatas(string autenticacao, List<NFe2.DUPLICATA> duplicatas, int idNota, DbNFe dbNfe)
        {
            if (duplicatas != null && duplicatas.Count > 0)
            {
                for (int i = 0; i < duplicatas.Count; i++)
                {
                    if (!gravaDuplicata(autenticacao, duplicatas[i], idNota, dbNfe))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        private bool gravaDuplicata(string autenticacao, NFe2.DUPLICATA duplicata, int idNota, DbNFe dbNfe)
        {
            bsDUPLICATA bsDUPLICATA = new bsDUPLICATA(dbNfe.Adb, dbNfe.Sa);
            duplicata.IDNOTA = idNota;
            bsDUPLICATA.Tab.Assign(duplicata);
            return bsDUPLICATA.Save(enmCrud.Insert);
        }
        /// <summary>
        /// A fatura with no NRFATURA counts as success and writes no row.
        /// </summary>
        private bool gravaFatura(string autenticacao, NFe2.FATURA fatura, int idNota, DbNFe dbNfe)
        {
            if (fatura.NRFATURA != null && fatura.NRFATURA.Length > 0)
            {
                bsFATURA bsFATURA = new bsFATURA(dbNfe.Adb, dbNfe.Sa);
                fatura.IDNOTA = idNota;
                bsFATURA.Tab.Assign(fatura);
                bool retFatura = bsFATURA.Save(enmCrud.Insert);
                return retFatura;
            }
            return true;
        }
        /// <summary>
        /// Returns false for a null list but true for an empty one. The first item whose ITEM,
        /// VEICULO or TRIBUTACAO row fails stops the loop, sets tabelaErro and yields false.
        /// </summary>
        private bool gravaPacoteProdutos(string autenticacao, List<NFe2.CLASSES.DADOSPRODUTO> dads, int idNota, DbNFe dbNfe, out string tabelaErro)
        {
            tabelaErro = "";
            bool success = false;

            if (dads != null)
            {
                if (dads.Count > 0)
                {
                    for (int i = 0; i < dads.Count; i++)
                    {
                        int idItem;
                        // Items flagged V also get a VEICULO row. Their bar code is passed through
                        // setaCodBarra before saving.
                        if (dads[i].Item.PRODESPECIFICO == "V") // se produto/veiculo especifico de veículo
                        {
                            dads[i].Item.CODBARRA = setaCodBarra(dads[i].Item.CODBARRA);
                            success = gravaProdutos(autenticacao, dads[i].Item, dads[i].Veiculo, out idItem, idNota, dbNfe, out tabelaErro);
                        }
                        else
                        {
                            if (gravaProdutos(autenticacao, dads[i].Item, out idItem, idNota, dbNfe))
                            {
                                success = true;
                            }
                            else
                            {
                                tabelaErro = "ITEM";
                                return false;
                            }
                        }
                        // success reflects only the current item. On the vehicle path, a failure
                        // has already set tabelaErro to ITEM or VEICULO.
                        if (success)
                        {
                            // Tax rows are keyed by the IDITEM just generated, so they must be
                            // saved after their item.
                            if (!gravaTributacao(autenticacao, dads[i].Tributacao, idItem, dbNfe))
                            {
                                tabelaErro = "TRIBUTACAO";
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // An empty list is success, while a null list leaves success false.
                    success = true;
                }
            }
            return success;
        }
        private bool gravaProdutos(string autenticacao, NFe2.ITEM item, out int idItem, int idNota, DbNFe dbNfe)
        {
            return gravaItens(autenticacao, item, out idItem, idNota, dbNfe);
        }
        /// <summary>
        /// A VEICULO save failure sets tabelaErro and makes the method return false, even though
        /// the ITEM row was written.
        /// </summary>
        private bool gravaProdutos(string autenticacao, NFe2.ITEM item, NFe2.VEICULO veiculo, out int idItem, int idNota, DbNFe dbNfe, out string tabelaErro)
        {
            tabelaErro = "";
            bool success = false;
            if (gravaItens(autenticacao, item, out idItem, idNota, dbNfe))
            {
                success = true;
            }
            else
            {
                tabelaErro = "ITEM";
            }
            if (success)
            {
                // The vehicle row needs the IDITEM from gravaItens, so it is saved only after the
                // item insert succeeds.
                if (!gravaVeiculos(autenticacao, veiculo, idItem, idNota, dbNfe))
                {
                    success = false;
                    tabelaErro = "VEICULO";
                }
            }
            return success;
        }
        /// <summary>
        /// idItem is read from Tab after Save, including when Save failed. Callers use it only on
        /// success.
        /// </summary>
        private bool gravaItens(string autenticacao, NFe2.ITEM item, out int idItem, int idNota, DbNFe dbNfe)
        {
            bsITEM bsITEM = new bsITEM(dbNfe.Adb, dbNfe.Sa);
            item.IDNOTA = idNota;
            bsITEM.Tab.Assign(item);
            bool retITEM = bsITEM.Save(enmCrud.Insert);
            idItem = bsITEM.Tab.IDITEM;
            return retITEM;
        }

        private bool gravaVeiculos(string autenticacao, NFe2.VEICULO veiculo, int idItem, int idNota, DbNFe dbNfe)
        {
            bsVEICULO bsVEICULO = new bsVEICULO(dbNfe.Adb, dbNfe.Sa);
            veiculo.ID_ITEM = idItem;
            bsVEICULO.Tab.Assign(veiculo);
            bool retVeiculo = bsVEICULO.Save(enmCrud.Insert);
            return retVeiculo;
        }

        /// <summary>
        /// Every payment is attempted; any failed row makes the return value false. A null or
        /// empty list counts as success.
        /// </summary>
        private bool gravaPacoteFormaPgto(string autenticacao, List<NFe2.FORMAPGTO> fpgto, int idNota, DbNFe dbNfe)
        {
            bool retFormaPgto = true;

            if (fpgto != null)
            {
                for (int i = 0; i < fpgto.Count; i++)
                {
                    if (!gravaFormaPgto(autenticacao, fpgto[i], idNota, dbNfe))
                    {
                        retFormaPgto = false;
                    }
                }
            }
            return retFormaPgto;
        }
        /// <summary>
        /// An exception during the save is turned into false, so the other payments in
        /// gravaPacoteFormaPgto are still tried.
        /// </summary>
        private bool gravaFormaPgto(string autenticacao, NFe2.FORMAPGTO fpgto, int idNota, DbNFe dbNfe)
        {
            bool retFormaPgto = false;
            try
            {
                bsFORMAPGTO bsFormaPgto = new bsFORMAPGTO(dbNfe.Adb, dbNfe.Sa);
                fpgto.IDNOTA = idNota;
                bsFormaPgto.Tab.Assign(fpgto);
                retFormaPgto = bsFormaPgto.Save(enmCrud.Insert);
            }
            catch (Exception)
            {
                return false;
            }
            return retFormaPgto;
        }
        /// <summary>
        /// Always inserts one TOTAL row for the note. The object's IDNOTA is overwritten with the
        /// new note id.
        /// </summary>
        private bool gravaTotal(string autenticacao, NFe2.TOTAL total, int idNota, DbNFe dbNfe)
        {
            bsTOTAL bsTOTAL = new bsTOTAL(dbNfe.Adb, dbNfe.Sa);
            total.IDNOTA = idNota;
            bsTOTAL.Tab.Assign(total);
            return bsTOTAL.Save(enmCrud.Insert);
        }
        private bool gravaTransportadora(string autenticacao, NFe2.TRANSPORTADORA transportadora, int idNota, DbNFe dbNfe)
        {
            bsTRANSPORTADORA bsTRANSPORTADORA = new bsTRANSPORTADORA(dbNfe.Adb, dbNfe.Sa);
            transportadora.IDNOTA = idNota;
            bsTRANSPORTADORA.Tab.Assign(transportadora);
            return bsTRANSPORTADORA.Save(enmCrud.Insert);
        }
        /// <summary>
        /// Tax rows hang from the item, not from the note, so only IDITEM is set here.
        /// </summary>
        private bool gravaTributacao(string autenticacao, NFe2.TRIBUTACAO tributacao, int idItem, DbNFe dbNfe)
        {
            bsTRIBUTACAO bsTRIBUTACAO = new bsTRIBUTACAO(dbNfe.Adb, dbNfe.Sa);
            tributacao.IDITEM = idItem;
            bsTRIBUTACAO.Tab.Assign(tributacao);
            return bsTRIBUTACAO.Save(enmCrud.Insert);
        }
        /// <summary>
        /// The list must not be null, because foreach over null throws. Only references with an
        /// NRCOO are saved. All are tried, and the result is false if any fails.
        /// </summary>
        private bool gravaRefECF(string autenticacao, List<NFe2.REFECF> refECF, int idNota, DbNFe dbNfe)
        {
            bool ret = true;
            foreach (var refe in refECF)
            {
                if (refe.NRCOO.IsNotNullOrEmpty())
                {
                    bsREFECF bsREFECF = new bsREFECF(dbNfe.Adb, dbNfe.Sa);
                    bsREFECF.Tab.Assign(refe);
                    // IDNOTA is set on Tab after Assign, so it replaces whatever value the
                    // reference object carried.
                    bsREFECF.Tab.IDNOTA = idNota;
                    ret &= bsREFECF.Save(enmCrud.Insert);
                }
            }
            return ret;
        }
        /// <summary>
        /// The list must not be null. A reference is saved when it has an access key or a note
        /// number, and every eligible reference is tried.
        /// </summary>
        private bool gravaRefNF(string autenticacao, List<NFe2.REFNF> refNF, int idNota, DbNFe dbNfe)
        {
            bool ret = true;
            foreach (var refn in refNF)
            {
                if (refn.CHAVEACESSO.IsNotNullOrEmpty() || refn.NRNOTA.IsNotNullOrEmpty())
                {
                    bsREFNF bsREFNF = new bsREFNF(dbNfe.Adb, dbNfe.Sa);
                    bsREFNF.Tab.Assign(refn);
                    bsREFNF.Tab.IDNOTA = idNota;
                    ret &= bsREFNF.Save(enmCrud.Insert);
                }
            }
            return ret;
        }
        #endregion Grava Pacote
    }
}
