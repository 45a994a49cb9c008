/*
 * Sends the e-mail for an authorized note or for its correction letter, and saves an incoming
 * PACOTEENVIO into the company's note tables. Both e-mail paths open the main database and a
 * per-company database from the authentication key. They build attachment paths from the
 * configured XML folder plus the emitter CNPJ, render a PDF through Reports, fill an HTML template
 * with string.Format and send through a Mail object loaded with the company's SMTP settings. The
 * save path first writes the NOTA header with gravaNota, which removes an earlier copy of the same
 * note number when it has no protocol. It then writes each child table in a fixed order under the
 * new IDNOTA, stopping at the first failure and reporting which table failed.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Draberix.Functions;
using System.Net.Mail;
using System.IO;
using DRABERIX.NFe2.CLASSES;
using Draberix.Class;
using Draberix.Serialization;
using Draberix.Report;
using Draberix.Database;
using Draberix.Security;

namespace DRABERIX.NFe2
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Configuration loaded by gravaDadosNota and used there to set the note's AMBIENTE; the
        /// e-mail methods load their own local ConfigXml instead of touching this property.
        /// </summary>
        private ConfigXml Config { get; set; }
       
        /// <summary>
        /// Envia Email para distinatário após autorizar a nota.
        /// </summary>
        public bool EnviaEmailNFe(string autenticacao, string idNota, out string erro)
        {
            // Any exception from the lookups, the PDF step, the template formatting or the send is
            // caught below and turned into false plus an "Erro: " message, so callers only need to
            // check the return value and erro.
            try
            {
                // garante que o id da nota seja numérico
                int idNotaNumerico;
                // TryParse leaves 0 when the text is not an integer, so idNota is rewritten as
                // plain integer text before it is concatenated into the queries below; for example
                // "12a" becomes "0" and " 15" becomes "15".
                int.TryParse(idNota, out idNotaNumerico);
                idNota = idNotaNumerico.ToString();

                // cria banco principal
                DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

                // cria banco de acessso
                DbNFe dbNfe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));

                // getConfigXml
                ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                
                // dados configuracao do DESTIANTARIO NFe
                string EmailDestinatario = "";

                // The emitter CNPJ, passed through removeCaracteres, names the company's folder
                // under ArquivosNFe; both the XML and the PDF paths below are built from it.
                string cnpjEmitente = removeCaracteres(dbDraberix.db.SQL(" SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());

                // cria classe de email
                Mail email = new Mail();

                // dados para anexação dos xml e pdf
                List<string> arquivosAnexos = new List<string>();

                // Acrescenta "\" no final do path dos arquivos XML, quando for necessário
                if (config.ArquivosNFe != "" && (config.ArquivosNFe[config.ArquivosNFe.Length - 1] != '\\'))
                    config.ArquivosNFe += "\\";

                // The subject is fixed; only the HTML body varies per note.
                string EmailSubject = "Nota Fiscal Eletrônica";

                // The file name stored in NOTA.ARQUIVO_XML is used twice: as the XML attachment
                // under RETORNO, and, with ".xml" replaced by ".pdf", as the name of the generated
                // PDF.
                string nomexml = getNomeXMLNFe(autenticacao, idNota, dbNfe);

                // Path do XML da nota fiscal
                string pathXMLNFe = config.ArquivosNFe + cnpjEmitente + "\\RETORNO\\" + nomexml;
                
                // The XML path is attached as built; only the PDF below is checked with
                // File.Exists before it is added to the list.
                arquivosAnexos.Add(pathXMLNFe);
             
                // get nro da nota
                string nrNota = dbNfe.db.SQL("SELECT NRNOTA FROM NOTA WHERE IDNOTA = " + idNota).ToString();

                // Path do PDF da nota fiscal
                // gera pdf retorna Path do PDF
                WebConfigNFe webConfig = new WebConfigNFe();
                // The report receives the per-company connection string with the password from
                // WebConfigNFe appended as a "password=" entry.
                string bdparam = dbNfe.db.Conn.ConnectionString + ";password=" + webConfig.PasswordNfe;

                // getPDFNFe writes into <ArquivosNFe><CNPJ>\TEMP\ and fills erro; later early
                // returns and sendMailHtml overwrite erro, so in this method a failed PDF alone
                // shows up only as a missing attachment.
                string pathPDFNFe = getPDFNFe(config.ArquivosNFe + cnpjEmitente, // caminho arquivo retorno
                    config.PathReports, // caminho dll
                    nomexml.Replace(".xml", ".pdf"), // nome pdf
                    nrNota,  // nota impressão
                    bdparam, //  bdparam
                    out erro);

                // getPDFNFe returns null on an exception and returns the intended path even when
                // the report did not produce a file, so both checks are needed before attaching
                // it.
                if ( (!string.IsNullOrEmpty(pathPDFNFe)) && (File.Exists(pathPDFNFe)) )
                    arquivosAnexos.Add(pathPDFNFe);

                // Remetente
                string EmailSender = getEmailEmitente(autenticacao, dbDraberix);

                // The sender is the company's SMTP_USER; when it is empty the method stops here
                // with a message, after the PDF has already been generated.
                if (string.IsNullOrEmpty(EmailSender))
                {
                    erro = "Email do remetente não está configurado.";
                    return false;
                }

                // The recipient comes from the DESTINATARIO row of this note; getEmailDestinatario
                // also writes a log entry when it is empty.
                EmailDestinatario = getEmailDestinatario(autenticacao, idNota, dbNfe);

                if (string.IsNullOrEmpty(EmailDestinatario))
                {
                    erro = "Email do destinatário não está preenchido no cadastro.";
                    return false;
                }

                // Template da Mensagem do Email
                string pathArquivoHTML = dbDraberix.db.SQL("SELECT ARQUIVO_HTML FROM PARAM").ToString();
                // When the template file named in PARAM.ARQUIVO_HTML does not exist this returns
                // an empty string, and formatting an empty string yields an empty body, so the
                // e-mail is still sent with no text.
                string htmlBodyModelo = getModeloEmailNFe(pathArquivoHTML);

                // The template uses placeholders {0} note number, {1} authorization protocol, {2}
                // emitter name, {3} emitter CNPJ, {4} recipient name, {5} recipient CNPJ or CPF
                // and {6} access key. Any other brace in the HTML, such as CSS rules, must be
                // doubled ({{ }}), or string.Format throws and the catch below returns false.
                string mensagemHTML = getMensagemEmailNFe(htmlBodyModelo,
                                    autenticacao,
                                    idNota, 
                                    dbDraberix, dbNfe);
                // configura as propriedades do email
                configuraEmail(autenticacao, email, dbDraberix);

                // Envia Email
                bool retorno = email.sendMailHtml(mensagemHTML, EmailSender, EmailDestinatario, EmailSubject, arquivosAnexos, out erro, false, DeliveryNotificationOptions.OnFailure);
                // The result and the erro text are those reported by sendMailHtml, which is told
                // to request delivery notification only on failure.
                return retorno;
               
            }
            catch (System.Exception ex)
            {
                // Exceptions are flattened to their message; the stack trace is not kept.
                erro = "Erro: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// getNomeXMLNFe
        /// </summary>
        private string getNomeXMLNFe(string autenticacao, string idNota, DbNFe dbNfe)
        {
            // Reads the XML file name recorded for the note; the authentication argument is not
            // used by the query.
            string nomeArquivoXml = dbNfe.db.SQL("SELECT ARQUIVO_XML FROM NOTA WHERE IDNOTA = " + idNota).ToString();
            
            return nomeArquivoXml;
        }

        /// <summary>
        /// getEmailDestinatario
        /// </summary>
        private string getEmailDestinatario(string autenticacao, string idNota, DbNFe DbNfe)
        {
            // Only the single email column of the note's DESTINATARIO row is used, so one
            // recipient address per note.
            string Sql = "select email from DESTINATARIO where IDNOTA = " + idNota;
            
            string retorno = DbNfe.db.SQL(Sql).ToString();

            // An empty result is logged together with the query text, so the log shows which
            // IDNOTA was looked up.
            if (string.IsNullOrEmpty(retorno))
                GlobalNfe.GravaLogDb(DbNfe.sa, "Email do destinatário vazio. SQL = " + Sql);

            return retorno;
        }

        /// <summary>
        /// getEmailEmitente
        /// </summary>
        private string getEmailEmitente(string autenticacao, DbNFekcms DbDraberix)
        {
            // The sender address is the same SMTP_USER column that configuraEmail later uses as
            // the SMTP login, so the From address and the login user are the same value.
            string EmailSender = DbDraberix.db.SQL(" SELECT SMTP_USER FROM CDEMPRESAS WHERE AUTENTICACAO = " + DbDraberix.dbu.QuotedStr(autenticacao)).ToString();
            
            return EmailSender;
        }

        /// <summary>
        /// ConfiguraEmail
        /// </summary>
        private void configuraEmail(string autenticacao, Mail email, DbNFekcms DbDraberix)
        {
            // SMTP settings are read per company through bsCDEMPRESAS, not from the dbDraberix
            // passed in.
            bsCDEMPRESAS bsEmpresas = new bsCDEMPRESAS();
            // The settings come from getConfiguracaoEmail for this authentication key;
            // configuraEmail must run before sendMailHtml because the Mail object starts without
            // them.
            configuracaoEmail configEmail = bsEmpresas.getConfiguracaoEmail(autenticacao);

            // Host, user, password, authentication flag, SSL flag and port are copied one to one
            // from the company configuration into the Mail object.
            email.SMTPClient = configEmail.SMTP_CLIENT;
            email.SMTPUser = configEmail.SMTP_USER;
            email.SMTPPassword = configEmail.SMTP_PASSWD;
            email.RequireAutentication = configEmail.SMTP_AUTHENTICATION;
            email.EnableSSL = configEmail.SMTP_ENABLE_SSL;
            email.Port = configEmail.SMTP_PORT;
        }

        /// <summary>
        /// Gera o modelo HTML de envio de email
        /// </summary>
        private string getModeloEmailNFe(string PathArquivoHTML)
        {
            // Starts empty so that a missing file returns "" instead of null, which keeps the
            // later string.Format call from receiving a null format.
            string htmlBody = "";

            // valida
            if (File.Exists(PathArquivoHTML))
            {
                // lê o HTML Body do Arquivo
                using (StreamReader arquivo = new StreamReader(PathArquivoHTML))
                {
                    // Reads line by line until the end of the stream; the using block closes the
                    // file even if reading throws.
                    while (!arquivo.EndOfStream)
                    {
                        // ReadLine drops the line breaks and nothing is added between lines, so a
                        // template with lines "Nota" and "fiscal" becomes "Notafiscal"; keep
                        // spaces or tags at line ends in the HTML.
                        htmlBody += arquivo.ReadLine();
                    }
                }
            }

            return htmlBody;
        }

        /// <summary>
        /// getMensagemEmailNFe
        /// </summary>
        private string getMensagemEmailNFe(string mensagem,
            string autenticacao, 
            string idnota, 
            DbNFekcms DbDraberix, 
            DbNFe DbNFe)
        {
            // complementa dados do EMITENTE e obtém inforamções da NOTA FISCAL
            DataSet empresa = DbDraberix.db.AsDataset(" SELECT RAZAOSOCIAL, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + DbDraberix.dbu.QuotedStr(autenticacao));
            // Reads the company's DBNAME with the same authentication filter as the query above.
            string DBNAME = DbDraberix.db.SQL(" SELECT DBNAME FROM CDEMPRESAS WHERE AUTENTICACAO = " + DbDraberix.dbu.QuotedStr(autenticacao)).ToString();

            // complementa dados da NOTA
            DataSet notafiscal = DbNFe.db.AsDataset(" SELECT N.NRNOTA, N.NRPROTOCOL, N.CHAVEACESSO, D.RAZAOSOCIAL, D.CNPJ, D.CPF "
                                                + "FROM NOTA N "
                                                + " INNER JOIN DESTINATARIO D ON N.IDNOTA = D.IDNOTA "
                                                + "WHERE N.IDNOTA = " + idnota.ToString());

            // The note number, protocol and access key are read from the joined NOTA and
            // DESTINATARIO query, which returns rows only when the note has a DESTINATARIO row
            // because of the INNER JOIN.
            string nrNota = ConvertValue.ToString("NRNOTA", notafiscal);
            string nrProtocolo = ConvertValue.ToString("NRPROTOCOL", notafiscal);
            string chaveNFe = ConvertValue.ToString("CHAVEACESSO", notafiscal);
            
            // dados do emitente da NFe
            string Emitente_Razao = ConvertValue.ToString("RAZAOSOCIAL", empresa);
            // The emitter name and CNPJ come from the company record in the main database, not
            // from the note's EMITENTE table.
            string Emitente_CNPJ = ConvertValue.ToString("CNPJ", empresa);

            // dados do destinatário
            string Destinatario_Razao = ConvertValue.ToString("RAZAOSOCIAL", notafiscal);
            // RAZAOSOCIAL here comes from the note query result, which selects D.RAZAOSOCIAL from
            // DESTINATARIO.
            string destinatario_CNPJ = ConvertValue.ToString("CNPJ", notafiscal);
            string destinatario_CPF = ConvertValue.ToString("CPF", notafiscal);
            string destinatario_CNPJ_CPF = "";
            // The CNPJ wins whenever it is non-empty; with an empty CNPJ and a CPF of
            // "11122233344", placeholder {5} receives "11122233344" without any label.
            if (!string.IsNullOrEmpty(destinatario_CNPJ))
                destinatario_CNPJ_CPF = destinatario_CNPJ;
            else
                destinatario_CNPJ_CPF = destinatario_CPF;

            // Argument order fixes the placeholder numbers {0} to {6}; adding or reordering
            // arguments changes what every existing template shows.
            mensagem = string.Format(mensagem,
                                    nrNota,
                                    nrProtocolo,
                                    Emitente_Razao,
                                    Emitente_CNPJ,
                                    Destinatario_Razao,
                                    destinatario_CNPJ_CPF,
                                    chaveNFe);

            return mensagem;
        }

        /// <summary>
        /// getPDFNFe
        /// </summary>
        private string getPDFNFe(string pastaArquivos, 
            string pastaReports, 
            string nomeArquivoPDF, 
            string nrNota, 
            string paramDB, 
            out string erro)
        {
            // Exceptions thrown while clearing the folder or rendering return null with erro set,
            // which the caller's null check handles.
            try
            {
                // Path para os arquivos temporários (PDF)
                string pathPDFNFe = pastaArquivos + "\\TEMP\\";

                // Apaga os pdfs temporários da pasta antes de gerar outro
                deleteArquivos(pathPDFNFe, 2);

                // Path PDF
                string pdfFullPath = pathPDFNFe + nomeArquivoPDF;

                // Path DLL do Relatório
                string pathDll = pastaReports + "Danfe_Retrato.dll";

                // gera pdf retorna Path do PDF
                Reports.gerarPDFDanfe(pathDll, 
                    "@nrNota", nrNota, 
                    paramDB, 
                    pdfFullPath, 
                    out erro);

                // The path is returned whether or not gerarPDFDanfe succeeded; the caller's
                // File.Exists check decides if it gets attached.
                return pdfFullPath;
            }
            catch (System.Exception ex)
            {
                erro = "Erro: " + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Envia Email para distinatário após gravar o evento da carta correção no SEFAZ.
        /// </summary>
        public bool EnviaEmailCCe(string autenticacao, string idNota, EVENTO_CCORRECAO carta, out string erro)
        {
            // Same structure as EnviaEmailNFe, with a separate subject, XML column, template
            // column, report and placeholder set.
            try
            {
                // garante que o id da nota seja numérico
                int idNotaNumerico;
                // As in EnviaEmailNFe, a non-integer id becomes "0" before it is concatenated into
                // the queries.
                int.TryParse(idNota, out idNotaNumerico);
                idNota = idNotaNumerico.ToString();

                // cria banco principal
                DbNFekcms dbDraberix = new DbNFekcms(GlobalNfe.getDbDraberix());

                // cria banco de acessso
                DbNFe dbNfe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));

                // getConfigXml
                ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                
                // dados configuracao do DESTIANTARIO NFe
                string EmailDestinatario = "";

                // The CNPJ again names the company folder for both the correction letter's XML and
                // its PDF.
                string cnpjEmitente = removeCaracteres(dbDraberix.db.SQL(" SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + dbDraberix.dbu.QuotedStr(autenticacao)).ToString());

                // cria classe de email
                Mail email = new Mail();

                // dados para anexação dos xml e pdf
                List<string> arquivosAnexos = new List<string>();
                
                // Seta o conectionstring para Reports
                Reports.Conectar(dbNfe.db, "DbNfeConnection", false);

                // Acrescenta "\" no final do path dos arquivos XML, quando for necessário
                if (config.ArquivosNFe != "" && (config.ArquivosNFe[config.ArquivosNFe.Length - 1] != '\\'))
                    config.ArquivosNFe += "\\";

                // The subject is fixed, just as the one in EnviaEmailNFe.
                string EmailSubject = "Carta de Correção Eletrônica";

                // The correction letter has its own file name column, ARQUIVO_XML_CCE, so the
                // note's XML is not the file attached here.
                string nomexml = getNomeXMLCCe(autenticacao, idNota, dbNfe);

                // Path do XML de retorno contendo a Carta de Correção de texto livre
                string pathXMLNFe = config.ArquivosNFe + cnpjEmitente + "\\RETORNO\\" + nomexml;
                
                // Attached as built, without a File.Exists check, in the same way as the note XML.
                arquivosAnexos.Add(pathXMLNFe);
             
                // Path do PDF da carta de correção
                // gera pdf retorna Path do PDF
                WebConfigNFe webConfig = new WebConfigNFe();
                // Same connection string plus password as the note path, passed to the correction
                // letter report.
                string bdparam = dbNfe.db.Conn.ConnectionString + ";password=" + webConfig.PasswordNfe;

                // The report is selected by the letter's PROTOCOLO rather than by the note number.
                string pathPDFNFe = getPDFCCe(config.ArquivosNFe + cnpjEmitente, // caminho arquivo retorno
                    config.PathReports, // caminho dll
                    nomexml.Replace(".xml", ".pdf"), // nome pdf
                    carta.PROTOCOLO,  // protocolo da carta
                    bdparam, //  bdparam
                    out erro);

                // Attached only when a path came back and the file was actually written.
                if ( (!string.IsNullOrEmpty(pathPDFNFe)) && (File.Exists(pathPDFNFe)) )
                    arquivosAnexos.Add(pathPDFNFe);

                // Remetente
                string EmailSender = getEmailEmitente(autenticacao, dbDraberix);

                // Sender check, as in EnviaEmailNFe.
                if (string.IsNullOrEmpty(EmailSender))
                {
                    erro = "Email do remetente não está configurado.";
                    return false;
                }

                // The letter goes to the same DESTINATARIO address as the note itself.
                EmailDestinatario = getEmailDestinatario(autenticacao, idNota, dbNfe);

                if (string.IsNullOrEmpty(EmailDestinatario))
                {
                    erro = "Email do destinatário não está preenchido no cadastro.";
                    return false;
                }

                // Template da Mensagem do Email
                string pathArquivoHTML = dbDraberix.db.SQL("SELECT ARQUIVO_HTML_CCE FROM PARAM").ToString();
                // The template path comes from PARAM.ARQUIVO_HTML_CCE; a missing file gives an
                // empty body.
                string htmlBodyModelo = getModeloEmailCCe(pathArquivoHTML);

                // This template takes {0} to {10}: note number with series, authorization
                // protocol, emitter name, emitter CNPJ, recipient name, labelled CNPJ or CPF,
                // letter protocol, event time, correction text, access key and year. Literal
                // braces must be doubled.
                string mensagemHTML = getMensagemEmailCCe(htmlBodyModelo,
                                    autenticacao,
                                    idNota,
                                    carta, 
                                    dbDraberix, dbNfe);
                // configura as propriedades do email
                configuraEmail(autenticacao, email, dbDraberix);

                // Envia Email
                string strErro = null;
                // The send error goes to a separate variable so that the PDF error already in erro
                // is not lost.
                bool retorno = email.sendMailHtml(mensagemHTML, EmailSender, EmailDestinatario, EmailSubject, arquivosAnexos, out strErro, false, DeliveryNotificationOptions.OnFailure);
                // Both messages are joined; C# treats a null operand of string + as empty, so a
                // null on either side leaves just the other text.
                erro = erro + strErro;
                // Only the send result decides the return value; a PDF error with a successful
                // send returns true with erro filled.
                return retorno;
               
            }
            catch (System.Exception ex)
            {
                erro = "Erro: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// getNomeXMLCCe
        /// </summary>
        private string getNomeXMLCCe(string autenticacao, string idNota, DbNFe dbNfe)
        {
            // Reads the correction letter's file name from NOTA.ARQUIVO_XML_CCE for the given
            // note.
            string nomeArquivoXml = dbNfe.db.SQL("SELECT ARQUIVO_XML_CCE FROM NOTA WHERE IDNOTA = " + idNota).ToString();
            
            return nomeArquivoXml;
        }

        /// <summary>
        /// Gera o modelo HTML de envio de email
        /// </summary>
        private string getModeloEmailCCe(string PathArquivoHTML)
        {
            // Same reader as getModeloEmailNFe: an empty string when the file is missing.
            string htmlBody = "";

            // valida
            if (File.Exists(PathArquivoHTML))
            {
                // lê o HTML Body do Arquivo
                using (StreamReader arquivo = new StreamReader(PathArquivoHTML))
                {
                    // Reads to the end of the file inside the using block.
                    while (!arquivo.EndOfStream)
                    {
                        // Line breaks are dropped here as well, so text at line ends runs into the
                        // next line.
                        htmlBody += arquivo.ReadLine();
                    }
                }
            }

            return htmlBody;
        }

        /// <summary>
        /// getMensagemEmailCCe
        /// </summary>
        private string getMensagemEmailCCe(string mensagem,
            string autenticacao, 
            string idnota,
            EVENTO_CCORRECAO carta,
            DbNFekcms DbDraberix, 
            DbNFe DbNFe)
        {
            // complementa dados do EMITENTE e obtém inforamções da NOTA FISCAL
            DataSet empresa = DbDraberix.db.AsDataset(" SELECT RAZAOSOCIAL, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + DbDraberix.dbu.QuotedStr(autenticacao));

            // complementa dados da NOTA
            DataSet notafiscal = DbNFe.db.AsDataset(" SELECT N.NRNOTA, N.NRPROTOCOL, N.CHAVEACESSO, D.RAZAOSOCIAL, D.CNPJ, D.CPF "
                                                + "FROM NOTA N "
                                                + " INNER JOIN DESTINATARIO D ON N.IDNOTA = D.IDNOTA "
                                                + "WHERE N.IDNOTA = " + idnota.ToString());

            // The letter's own note number and series are used; NRNOTA 123 with SERIE 1 gives "123
            // Série 1".
            string nrNota = carta.NRNOTA.ToString() + " Série " + carta.SERIE.ToString();
            // The authorization protocol still comes from the NOTA row, while the letter protocol
            // below comes from the event.
            string nrProtocolo = ConvertValue.ToString("NRPROTOCOL", notafiscal);
            string nrProtocoloCCe = carta.PROTOCOLO;
            // The event time is printed with two-digit day, month and year followed by 24-hour
            // time with seconds.
            string dataCCe = carta.DHREGEVENTO.ToString("dd/MM/yy HH:mm:ss");
            string correcaoCCe = carta.CORRECAO;
            
            // dados do emitente da NFe
            string Emitente_Razao = ConvertValue.ToString("RAZAOSOCIAL", empresa);
            // Emitter data again comes from the company record in the main database.
            string Emitente_CNPJ = ConvertValue.ToString("CNPJ", empresa);

            // dados do destinatário
            string Destinatario_Razao = ConvertValue.ToString("RAZAOSOCIAL", notafiscal);
            string destinatario_CNPJ = ConvertValue.ToString("CNPJ", notafiscal);
            // CNPJ and CPF are both read so that one of them can be chosen below.
            string destinatario_CPF = ConvertValue.ToString("CPF", notafiscal);

            // The access key identifies the corrected note in the message.
            string chaveNFe = ConvertValue.ToString("CHAVEACESSO", notafiscal);

            // The year comes from the database server's clock rather than the local machine.
            string ano = DbNFe.db.DateTimeServer().ToString("yyyy");

            // Unlike the note template, this value carries its label: a CNPJ "12345678000199"
            // becomes "CNPJ: 12345678000199", and an empty CNPJ gives "CPF: " followed by the CPF,
            // even if that is empty.
            string destinatario_CNPJ_CPF = "";
            if (!string.IsNullOrEmpty(destinatario_CNPJ))
                destinatario_CNPJ_CPF = "CNPJ: " + destinatario_CNPJ;
            else
                destinatario_CNPJ_CPF = "CPF: " + destinatario_CPF;

            // The argument order fixes the placeholder numbers {0} to {10} used by the correction
            // letter template.
            mensagem = string.Format(mensagem,
                                    nrNota,
                                    nrProtocolo,
                                    Emitente_Razao,
                                    Emitente_CNPJ,
                                    Destinatario_Razao,
                                    destinatario_CNPJ_CPF,
                                    nrProtocoloCCe,
                                    dataCCe,
                                    correcaoCCe,
                                    chaveNFe,
                                    ano);

            // Returns the filled body; a malformed template throws and is caught in EnviaEmailCCe.
            return mensagem;
        }

        /// <summary>
        /// getPDFCCe
        /// </summary>
        private string getPDFCCe(string pastaArquivos, 
            string pastaReports, 
            string nomeArquivoPDF, 
            string protocolo, 
            string paramDB, 
            out string erro)
        {
            // Unlike getPDFNFe, this does not clear the TEMP folder first, so an existing file
            // with the same name stays until the report overwrites it.
            try
            {
                // Path PDF
                string pdfFullPath = pastaArquivos + "\\TEMP\\" + nomeArquivoPDF;

                // Path DLL do Relatório
                string pathDll = pastaReports + "Carta_Correcao.dll";

                // gera pdf retorna Path do PDF
                Reports.gerarPDFCCe(pathDll, 
                    "protocolo", protocolo, 
                    paramDB, 
                    pdfFullPath, 
                    out erro);

                // Returns the intended path regardless of the report outcome; the caller checks
                // File.Exists.
                return pdfFullPath;
            }
            catch (System.Exception ex)
            {
                erro = "Erro: " + ex.Message;
                return null;
            }
        }
       
        /// <summary>
        /// Grava os dados da nota da NFe no banco de dados do cliente
        /// </summary>
        public bool gravaDadosNota(string autenticacao, 
                                   PACOTEENVIO pct, 
                                   out int idNota, 
                                   DbNFekcms dbDraberix,
                                   DbNFe dbNfe, 
                                   out string[] msg)
        {
            // Flag de retorno
            bool retorno = false;

            // Nome da tabela com erro
            string _tabelaErro = "";
            
            // A failure to load the configuration is logged and recorded in msg, but saving
            // continues; AMBIENTE then keeps whatever value the package already carried.
            try
            {
                // Faz a leitura do arquivo config.xml para setar as propriedades de operação da NFe/NfCe
                Config = getConfigXml(autenticacao);


                // Ajusta o item "AMBIENTE" da tabela NOTA de acordo com o arquivo Config.xml
                pct.Nota.AMBIENTE = Config.Ambiente == EnmTipoAmbiente.PRODUCAO ? "P" : "H";
            }
            catch (Exception ex)
            {
                // This msg is replaced by the final success or error message at the end of the
                // method, so the configuration error survives only in the log.
                msg = new string[] { "Erro ao carregar config. Exceção : " + ex.Message };
                GlobalNfe.GravaLogDb(dbNfe.sa, msg[0]);
            }

            // 01. DADOS DA NOTA
            string erroGravacao = "";

            // The tables are written in a fixed nesting order: NOTA, DESTINATARIO, EMITENTE,
            // ENTREGA, RETIRADA, DUPLICATA, FATURA, items with taxes, TOTAL, TRANSPORTADORA. Each
            // step runs only if the previous one succeeded and receives the IDNOTA produced by
            // gravaNota. This method issues no rollback itself, so steps already saved stay
            // written when a later one fails.
            if (gravaNota(autenticacao, pct.Nota, out idNota, dbNfe, out erroGravacao))
            {                
                // 02. IDENTIFICAÇÃO DE DESTINATÁRIO/REMETENTE - C01
                if (gravaClientes(autenticacao, pct.Destinatario, idNota, dbNfe))
                {
                    // 05. IDENTIFICAÇÃO DO EMITENTE DO DOCUMENTO FISCAL - C20
                    if (gravaEmitente(autenticacao, pct.Emitente, idNota, dbDraberix, dbNfe))
                    {
                        // 09. DADOS DO LOCAL DE ENTREGA - G01
                        if (gravaEntrega(autenticacao, pct.Entrega, idNota, dbNfe))
                        {
                            // DADOS DO LOCAL DE RETIRADA
                            if (gravaRetirada(autenticacao, pct.Retirada, idNota, dbNfe))
                            {
                                // 10. DUPLICATAS - Y07
                                if (gravaDuplicatas(autenticacao, pct.Duplicata, idNota, dbNfe))
                                {
                                    // 11. FATURA - Y    
                                    if (gravaFatura(autenticacao, pct.Fatura, idNota, dbNfe))
                                    {
                                        // 21. PRODUTOS E SERVIÇOS DO DOCUMENTO FISCAL - H
                                        if (gravaPacoteProdutos(autenticacao, pct.DadosProduto, idNota, dbNfe, out _tabelaErro))
                                        {
                                            // 21. PRODUTOS E SERVIÇOS DO DOCUMENTO FISCAL - W
                                            if (gravaTotal(autenticacao, pct.Total, idNota, dbNfe))
                                            {
                                                // 32. DADOS DO TRANSPORTE - X
                                                if (gravaTransportadora(autenticacao, pct.Transportadora, idNota, dbNfe))
                                                {
                                                    // Success is set only when every table in the chain
                                                    // was written.
                                                    retorno = true;
                                                }
                                                // if (gravaTransportadora())
                                                else
                                                {
                                                    // Each failing step records its table name for the
                                                    // final message.
                                                    _tabelaErro = "TRANSPORTADORA";
                                                    retorno = false;
                                                }
                                            }
                                            // if (gravaTotal()
                                            else
                                            {
                                                // The TOTAL step failed after all items were
                                                // written.
                                                _tabelaErro = "TOTAL";
                                                retorno = false;
                                            }
                                        } // if (gravaPacoteProduros()
                                    } // if (gravaFatura()
                                    else
                                    {
                                        // The FATURA step failed after the duplicates were
                                        // written.
                                        _tabelaErro = "FATURA";
                                        retorno = false;
                                    }
                                } // if (gravaDuplicatas()
                                else
                                {
                                    // One of the duplicates failed; the ones before it were
                                    // already saved.
                                    _tabelaErro = "DUPLICATA";
                                    retorno = false;
                                }
                            } // if (gravaRetirada()
                            else
                            {
                                // The RETIRADA step failed.
                                _tabelaErro = "RETIRADA";
                                retorno = false;
                            }
                        } // if (gravaEntrega()
                        else
                        {
                            // The ENTREGA step failed.
                            _tabelaErro = "ENTREGA";
                            retorno = false;
                        }
                    } // if (gravaEmitente()
                    else
                    {
                        // The EMITENTE step failed.
                        _tabelaErro = "EMITENTE";
                        retorno = false;
                    }
                } // if (gravaClientes()
                else
                {
                    // The DESTINATARIO step failed.
                    _tabelaErro = "DESTINATARIO";
                    retorno = false;
                }
            } // if (gravaNota()
            else{
                // NOTA failed, either on removal of the old copy or on insert; the details are in
                // erroGravacao.
                _tabelaErro = "NOTA";
                retorno = false;
            }
                       
            // Products have no else branch above: on failure gravaPacoteProdutos has already set
            // _tabelaErro to ITEM, VEICULO or TRIBUTACAO through its out parameter, or left it
            // empty for a null product list.
            if (retorno) {
                msg = new string[] { "Gravação dos dados da nota " + pct.Nota.NRNOTA.ToString() + " executado com sucesso." };
            }
            else {
                // With an empty table name the "tabela" line is left out entirely.
                string erroTabela = (_tabelaErro == "")  ? "" : "\nErro ao gravar dados na tabela: " + _tabelaErro;
                // The message combines the note number, the failing table, the database error
                // flag, the last SQL text and the step log from gravaNota.
                msg = new string[] { "Erro na gravação dos dados da nota nº " + pct.Nota.NRNOTA.ToString() + ". " + erroTabela + "\nErro de SQL :" + dbNfe.db.ErrorInSql.ToString() + ".\nÚltimo SQL : " + dbNfe.db.LastSql + "\n Mensagem: " + erroGravacao};
                
                // Only the last SQL is logged; the full message is returned in msg.
                GlobalNfe.GravaLogDb(dbNfe.sa, "Sql:" + dbNfe.db.LastSql);
            }

            // idNota is always assigned, because gravaNota sets it on every path, including
            // failures.
            return retorno;
	    }

        /// <summary>
        /// getIdNota
        /// </summary>
        private int getIdNota(int NrNota, DatabaseConnection db)
        {
            // gravaNota treats a result of 0 as "no note with this number yet".
            return db.SQL("select idnota from nota where nrnota = " + NrNota.ToString()).ToInt();
        }

        /// <summary>
        /// RevomeNota
        /// </summary>
        private bool RevomeNota(int NrNota, int idNota, DatabaseConnection db)
        {
            // cancelamento de nota somente pode ser excluída antes de enviar para SEFAZ
            bool result = true;
            // Only a note with no protocol, empty or "0", is deleted. Otherwise nothing is removed
            // and the method returns false.
            string NrProtocol = db.SQL("SELECT NRPROTOCOL FROM NOTA WHERE NRNOTA = " + NrNota.ToString()).ToString();
            // The value is trimmed before comparing, so " 0 " also counts as having no protocol.
            if (NrProtocol.Trim() == "" || NrProtocol.Trim() == "0")
            {
                // Item ids are loaded first because the vehicle, medicine, fuel and tax rows are
                // keyed by item, not by note.
                DataSet dsItem = db.AsDataset("SELECT IDITEM FROM ITEM WHERE IDNOTA = " + idNota.ToString());
                // A result with no tables skips item cleanup but still deletes the note-level rows
                // below.
                if (dsItem.Tables.Count > 0)
                {
                    // For each item, the dependent rows are deleted before the ITEM row itself.
                    for (int i = 0; i < dsItem.Tables[0].Rows.Count; i++)
                    {
                        // &= on bool always evaluates the right side, so every delete runs even
                        // after an earlier one failed; result ends false if any failed.
                        result &= db.ToModify("DELETE FROM VEICULOS WHERE ID_ITEM = " + ConvertValue.ToInt("iditem", i, dsItem));
                        result &= db.ToModify("DELETE FROM MEDICAMENTOS WHERE ID_ITEM = " + ConvertValue.ToInt("iditem", i, dsItem));
                        result &= db.ToModify("DELETE FROM COMBUSTIVEIS WHERE ID_ITEM = " + ConvertValue.ToInt("iditem", i, dsItem));
                        result &= db.ToModify("DELETE FROM TRIBUTACAO WHERE IDITEM = " + ConvertValue.ToInt("iditem", i, dsItem));
                        result &= db.ToModify("DELETE FROM ITEM WHERE IDITEM = " + ConvertValue.ToInt("iditem", i, dsItem));
                    }
                }
                // The note-level tables are cleared before NOTA, which is deleted last so that no
                // child row is left pointing at a missing note.
                result &= db.ToModify("DELETE FROM RETORNO_TRANSACAO WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM TRANSPORTADORA WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM TOTAL WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM RETIRADA WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM DUPLICATA WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM FATURA WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM ENTREGA WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM EMITENTE WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM DESTINATARIO WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM HISTORICO WHERE IDNOTA = " + idNota.ToString());
                result &= db.ToModify("DELETE FROM NOTA WHERE IDNOTA = " + idNota.ToString());
            }
            else
            {
                // A note that already has a protocol is left untouched and reported as not
                // removable.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// gravaNota
        /// </summary>
        private bool gravaNota(string autenticacao, NOTA nota, out int idNota, DbNFe dbNfe, out string msg)
        {
            // mensagem de log
            msg = "Gravação de dados da nota...\n";

            // cria business e assina dados
            bsNOTA bsnota = new bsNOTA(dbNfe.db, dbNfe.sa);
            // The NOTA business object is loaded from the package's header before deciding between
            // a plain insert and a remove-then-insert.
            bsnota.Tab.Assign(nota);

            // verifica se Nota existe; em caso afirmativo remove dados do banco de dados
            idNota = getIdNota(nota.NRNOTA, dbNfe.db);
            bool retorno = false;

            // A new note number is inserted directly.
            if (idNota == 0)
            {
                // Nota não existe, nada a remover
                msg += " Não existem dados a serem removidos.\n Gravando dados da capa... ";
                // Always an insert; an existing note is first removed, never updated in place.
                if(bsnota.Save(Draberix.Sql_Assistant.enmCrud.Incluir)) {
                    retorno = true;
                    msg += " Gravação da capa realizada com sucesso! ";
                }
                else {
                    retorno = false;
                    msg += " Erro ao gravar na tabela NOTA. " + bsnota.sa.Database.LastError;
                }
                // IDNOTA is read back after Save, and is read even when the insert failed.
                idNota = bsnota.Tab.IDNOTA;
            }
            else
            {
                // Nota existe, remove dados
                msg += " Removendo dados existentes... ";
                // Removal happens only for a note without a protocol; otherwise the save is
                // refused.
                if (RevomeNota(nota.NRNOTA, idNota, dbNfe.db))
                {
                    msg += " remoção realizada com sucesso.\n Gravando dados da capa... ";
                    if (bsnota.Save(Draberix.Sql_Assistant.enmCrud.Incluir))
                    {
                        retorno = true;
                        msg += " Gravação da capa realizada com sucesso! ";
                    }
                    else {
                        msg += " Erro ao gravar na tabela NOTA. " + bsnota.sa.Database.LastError;
                    }
                    // After removal the insert generates a new IDNOTA, which replaces the old id
                    // passed to the following steps.
                    idNota = bsnota.Tab.IDNOTA;
                }
                else
                {
                    msg += " Erro ao remover dados existentes! ";
                    // Returns right away with the old id still in idNota, and no insert is
                    // attempted.
                    return false;
                }
            }
            return retorno;
        }

        /// <summary>
        /// gravaClientes
        /// </summary>
        private bool gravaClientes(string autenticacao, DESTINATARIO cliente, int idNota, DbNFe dbNfe)
        {
            bsDESTINATARIO bsdestinatario = new bsDESTINATARIO(dbNfe.db, dbNfe.sa);
            // IDNOTA is set on the input object before Assign so the saved DESTINATARIO row links
            // to the new note.
            cliente.IDNOTA = idNota;
            bsdestinatario.Tab.Assign(cliente);
            return bsdestinatario.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
        }

        /// <summary>
        /// gravaDuplicatas
        /// </summary>
        private bool gravaDuplicatas(string autenticacao, List<DUPLICATA> duplicatas, int idNota, DbNFe dbNfe)
        {
            // A null or empty list counts as success, because duplicates are optional.
            if (duplicatas != null && duplicatas.Count > 0)
                for (int i = 0; i < duplicatas.Count; i++)
                {
                    // Stops at the first failed duplicate; the ones before it stay saved.
                    if (!gravaDuplicata(autenticacao, duplicatas[i], idNota, dbNfe))
                        return false;
                }
            return true;
        }

        /// <summary>
        /// gravaDuplicata
        /// </summary>
        private bool gravaDuplicata(string autenticacao, DUPLICATA duplicata, int idNota, DbNFe dbNfe)
        {
            bsDUPLICATA bsduplicata = new bsDUPLICATA(dbNfe.db, dbNfe.sa);
            // Each duplicate is linked to the note before it is saved.
            duplicata.IDNOTA = idNota;
            bsduplicata.Tab.Assign(duplicata);
            return bsduplicata.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
        }

        /// <summary>
        /// gravaFatura
        /// </summary>
        private bool gravaFatura(string autenticacao, FATURA fatura, int idNota, DbNFe dbNfe)
        {
            // A bill without NRFATURA is treated as absent and skipped with success.
            if (fatura.NRFATURA != null && fatura.NRFATURA.Length > 0) {
                bsFATURA bsfatura = new bsFATURA(dbNfe.db, dbNfe.sa);
                fatura.IDNOTA = idNota;
                bsfatura.Tab.Assign(fatura);
                bool result = bsfatura.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
                return result;
            } else return true;
        }

        /// <summary>
        /// gravaPacoteProdutos
        /// </summary>
        private bool gravaPacoteProdutos(string autenticacao, List<DADOSPRODUTO> dads, int idNota, DbNFe dbNfe, out string tabelaErro)
        {
            // não gerou erro
            tabelaErro = "";
            // Starts false, so a null product list returns false, while an empty list returns true
            // below.
            bool result = false;

            if (dads != null)
            {
                if (dads.Count > 0)
                {
                    for (int i = 0; i < dads.Count; i++)
                    {
                        int idItem;
                        bool itemOk = false;
                        // Items marked "V" go through the vehicle path, which first adjusts
                        // CODBARRA through setCodBarra and then saves both the item and its
                        // VEICULO row.
                        if (dads[i].Item.PRODESPECIFICO == "V")
                        {
                            dads[i].Item.CODBARRA = setCodBarra(dads[i].Item.CODBARRA);
                            itemOk = gravaProdutos(autenticacao, dads[i].Item, dads[i].Veiculo, out idItem, idNota, dbNfe, out tabelaErro);
                        }

                        else
                        {
                            // Other items only write the ITEM row.
                            if(gravaProdutos(autenticacao, dads[i].Item, out idItem, idNota, dbNfe))
                                itemOk = true;
                            else
                                tabelaErro = "ITEM"; 
                        }

                        // Taxes are written only after the item succeeded, because they need the
                        // IDITEM it produced.
                        if (itemOk)
                            if (!gravaTributacao(autenticacao, dads[i].Tributacao, idItem, dbNfe))
                            {
                                tabelaErro = "TRIBUTACAO"; 
                                itemOk = false;
                            }

                        // The first failing item ends the loop; earlier items and their taxes stay
                        // saved.
                        if (!itemOk)
                            return false;
                    }
                    // Reached only when every item, and every vehicle and tax row it needed, was
                    // saved.
                    result = true;
                }
                else
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// gravaProdutos
        /// </summary>
        private bool gravaProdutos(string autenticacao, ITEM item, out int idItem, int idNota, DbNFe dbNfe)
        {
            // Thin wrapper so both product paths share gravaItens.
            return gravaItens(autenticacao, item, out idItem, idNota, dbNfe);
        }

        /// <summary>
        /// gravaProdutos
        /// </summary>
        private bool gravaProdutos(string autenticacao, ITEM item, VEICULO veiculo, out int idItem, int idNota, DbNFe dbNfe, out string tabelaErro)
        {
            // Cleared first; it is set to ITEM or VEICULO only on failure.
            tabelaErro = "";
            bool result = false;

            // The item must be saved first to obtain the IDITEM used for the vehicle row.
            if(gravaItens(autenticacao, item, out idItem, idNota, dbNfe))
                result = true;
            else
                tabelaErro = "ITEM"; 

            // The vehicle is written only when the item was saved.
            if (result)
                if (!gravaVeiculos(autenticacao, veiculo, idItem, idNota, dbNfe))
                {
                    tabelaErro = "VEICULO"; 
                    result = false;
                }
            
            return result;
        }

        /// <summary>
        /// gravaItens
        /// </summary>
        private bool gravaItens(string autenticacao, ITEM item, out int idItem, int idNota, DbNFe dbNfe)
        {
            bsITEM bsitem = new bsITEM(dbNfe.db, dbNfe.sa);
            item.IDNOTA = idNota;
            bsitem.Tab.Assign(item);
            bool result = bsitem.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
            // IDITEM is read after Save; it is the key used by gravaVeiculos and gravaTributacao.
            idItem = bsitem.Tab.IDITEM;
            return result;
        }

        /// <summary>
        /// gravaVeiculos
        /// </summary>
        private bool gravaVeiculos(string autenticacao, VEICULO veiculo, int idItem, int idNota, DbNFe dbNfe)
        {
            bsVEICULO bsveiculo = new bsVEICULO(dbNfe.db, dbNfe.sa);
            // The vehicle row is linked by item id through ID_ITEM.
            veiculo.ID_ITEM = idItem;
            bsveiculo.Tab.Assign(veiculo);
            bool result = bsveiculo.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
            return result;
        }

        /// <summary>
        /// gravaTotal
        /// </summary>
        private bool gravaTotal(string autenticacao, TOTAL total, int idNota, DbNFe dbNfe)
        {
            bsTOTAL bstotal = new bsTOTAL(dbNfe.db, dbNfe.sa);
            // The totals row is linked to the note before saving.
            total.IDNOTA = idNota;
            bstotal.Tab.Assign(total);
            return bstotal.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
        }

        /// <summary>
        /// gravaTransportadora
        /// </summary>
        private bool gravaTransportadora(string autenticacao, TRANSPORTADORA transportadora, int idNota, DbNFe dbNfe)
        {
            bsTRANSPORTADORA bstransportadora = new bsTRANSPORTADORA(dbNfe.db, dbNfe.sa);
            // The transport row is linked to the note before saving.
            transportadora.IDNOTA = idNota;
            bstransportadora.Tab.Assign(transportadora);
            return bstransportadora.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
        }

        /// <summary>
        /// gravaTributacao
        /// </summary>
        private bool gravaTributacao(string autenticacao, TRIBUTACAO tributacao, int idItem, DbNFe dbNfe)
        {
            bsTRIBUTACAO bstributacao = new bsTRIBUTACAO(dbNfe.db, dbNfe.sa);
            // Taxes are keyed by item, not by note, which matches the item-level delete in
            // RevomeNota.
            tributacao.IDITEM = idItem;
            bstributacao.Tab.Assign(tributacao);
            return bstributacao.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
        }

        /// <summary>
        /// gravaRefECF
        /// </summary>
        private bool gravaRefECF(string autenticacao, REFECF refECF, int idNota, DbNFe dbNfe)
        {
            bsREFECF bsrefecf = new bsREFECF(dbNfe.db, dbNfe.sa);
            // IDNOTA is set on Tab before Assign, the reverse of the other writers, so the stored
            // value depends on whether Assign copies the input's own IDNOTA over it.
            bsrefecf.Tab.IDNOTA = idNota;
            bsrefecf.Tab.Assign(refECF);
            return bsrefecf.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
        }

        /// <summary>
        /// Same pattern as the REFECF overload, writing a REFNF row.
        /// </summary>
        private bool gravaRefECF(string autenticacao, REFNF refNF, int idNota, DbNFe dbNfe)
        {
            bsREFNF bsrefNF = new bsREFNF(dbNfe.db, dbNfe.sa);
            bsrefNF.Tab.IDNOTA = idNota;
            bsrefNF.Tab.Assign(refNF);
            return bsrefNF.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
        }

        /// <summary>
        /// gravaEmitente
        /// </summary>
        private bool gravaEmitente(string autenticacao, EMITENTE emitente, int idNota, DbNFekcms dbDraberix, DbNFe dbNfe)
        {
            // instância BS de emitente
            bsEMITENTE bsemitente = new bsEMITENTE(dbNfe.db, dbNfe.sa);

            // atualiza o endereço do emitente com o atualizado no cadastro de empresas
            bsCDEMPRESAS bsempresa = new bsCDEMPRESAS(dbDraberix.db, dbDraberix.sa);
            // Loads the company record for this authentication key; its address data replaces what
            // arrived in the package.
            bsempresa.Open(autenticacao);

            // Every address and identity field is overwritten from the company record, so an
            // emitter sent by the caller only keeps the fields not listed here.
            emitente.BAIRRO = bsempresa.Tab.BAIRRO;
            emitente.CEP = bsempresa.Tab.CEP;
            emitente.CNPJ = bsempresa.Tab.CNPJ;
            emitente.COMPLEMENTO = bsempresa.Tab.COMPLEMENTO;
            // CPF is cleared, so the emitter is identified by CNPJ alone.
            emitente.CPF = null;
            emitente.ENDERECO = bsempresa.Tab.ENDERECO;
            emitente.FANTASIA = bsempresa.Tab.FANTASIA;
            emitente.FAX = bsempresa.Tab.FAX;
            emitente.IDMUNICIPIO = bsempresa.Tab.IDMUNICIPIO;
            emitente.IDNOTA = idNota;
            emitente.IE = bsempresa.Tab.IE;
            emitente.IM = bsempresa.Tab.IM;
            emitente.MUNICIPIO = bsempresa.Tab.MUNICIPIO;
            // NRCASA is converted to text for NUMEND.
            emitente.NUMEND = bsempresa.Tab.NRCASA.ToString();
            emitente.RAZAOSOCIAL = bsempresa.Tab.RAZAOSOCIAL;
            emitente.TELEFONE = bsempresa.Tab.TELEFONE;

            // atualiza UF
            string UF = dbDraberix.db.SQL("SELECT E.SIGLA FROM CDMUNICIPIOS M INNER JOIN CDESTADOS E ON M.IDESTADO = E.IDESTADO WHERE IDMUNICIPIO = " + bsempresa.Tab.IDMUNICIPIO.ToString()).ToString();
            // UF is looked up from the company's municipality through CDMUNICIPIOS joined with
            // CDESTADOS, not taken from the package.
            emitente.UF = UF;
            
            // Saved with IDNOTA already set above.
            bsemitente.Tab.Assign(emitente);
            bool result = bsemitente.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
            
            return result;
        }

        /// <summary>
        /// gravaEntrega
        /// </summary>
        private bool gravaEntrega(string autenticacao, ENTREGA entrega, int idNota, DbNFe dbNfe)
        {
            // A delivery block with no ENDERECO is treated as absent and skipped with success.
            if (entrega.ENDERECO != null && entrega.ENDERECO.Length > 0)
            {
                bsENTREGA bsentrega = new bsENTREGA(dbNfe.db, dbNfe.sa);
                entrega.IDNOTA = idNota;
                bsentrega.Tab.Assign(entrega);
                return bsentrega.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
            }
            else return true;
        }

        /// <summary>
        /// gravaRetirada
        /// </summary>
        private bool gravaRetirada(string autenticacao, RETIRADA retirada, int idNota, DbNFe dbNfe)
        {
            // A pickup block with no ENDERECO is treated as absent and skipped with success.
            if (retirada.ENDERECO != null && retirada.ENDERECO.Length > 0)
            {
                bsRETIRADA bsretirada = new bsRETIRADA(dbNfe.db, dbNfe.sa);
                retirada.IDNOTA = idNota;
                bsretirada.Tab.Assign(retirada);
                return bsretirada.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
            }
            else return true;
        }

        /// <summary>
        /// Rotina que grava os dados da carta de correcao na tabela CARTACORRECAO do banco.
        /// </summary>
        private bool gravaCartaCorrecao(string autenticacao, EVENTO_CCORRECAO carta, DbNFe dbNfe, out string msg) {
            // msg starts null and stays null on success; += on null yields just the appended text.
            msg = null;
            bool result = true;
            bsCARTACORRECAO bscarta = new bsCARTACORRECAO(dbNfe.db, dbNfe.sa);
            
            // The letter is assigned as received; this method sets no note or item link on it.
            bscarta.Tab.Assign(carta);
            result = bscarta.Save(Draberix.Sql_Assistant.enmCrud.Incluir);
            if (!result) {
                msg += " Erro ao gravar na tabela CARTACORRECAO. " + dbNfe.sa.Database.LastError;
            }
            // On failure msg carries the last database error.
            return result;
        }
    }
}
