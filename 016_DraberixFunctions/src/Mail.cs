/*
 * Sends plain-text or HTML email over SMTP with System.Net.Mail. A Mail instance holds the server
 * settings (host, port, credentials, SSL) and one reusable MailMessage. Every sendMail and
 * sendMailHtml overload fills in defaults (no CC, no attachments, ignored error text) and ends in
 * one of the two full overloads. Those clear recipients and attachments, fill the message, call
 * enviarEMail, then clear again. Failures are reported as false plus text in erro rather than as
 * exceptions. Because the message object is shared and changed on each call, one instance is not
 * suited to concurrent sends.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;

namespace Draberix.Functions
{
    public class Mail
    {
        string _SMTPUser;
        string _SMTPPassword;
        string _SMTPClient;
        bool _EnableSSL;
        bool _RequireAutentication;
        int _Port;

        /// <summary>
        /// The single message reused by every send. From, Subject, Body and ReplyTo carry over
        /// between sends and are overwritten each time, while To, CC and attachments are reset by
        /// limparMensagem.
        /// </summary>
        MailMessage mail;

        /// <summary>
        /// Leaves every setting at its default, so the SMTP host and any credentials must be set
        /// through the properties before sending. Port 0 selects the SmtpClient default port.
        /// </summary>
        public Mail()
        {
            this.mail = new MailMessage();
        }

        /// <summary>
        /// Sets Port to 0, so enviarEMail builds the client from the host name alone and uses its
        /// default port.
        /// </summary>
        public Mail(string aSMTPClient, string aSMTPUser, string aSMTPPassword, bool aEnableSSL, bool aRequireAutentication)
        {
            this.mail = new MailMessage();
            this.SMTPClient = aSMTPClient;            
            this.SMTPUser = aSMTPUser;
            this.SMTPPassword = aSMTPPassword;
            this.EnableSSL = aEnableSSL;
            this.RequireAutentication = aRequireAutentication;
            this.Port = 0;
        }
        public Mail(string aSMTPClient, string aSMTPUser, string aSMTPPassword, bool aEnableSSL, bool aRequireAutentication,int aPort)
        {
            this.mail = new MailMessage();
            this.SMTPClient = aSMTPClient;
            this.SMTPUser = aSMTPUser;
            this.SMTPPassword = aSMTPPassword;
            this.EnableSSL = aEnableSSL;
            this.RequireAutentication = aRequireAutentication;
            this.Port = aPort;
        }

        public string SMTPUser
        {
            get { return _SMTPUser; }
            set { _SMTPUser = value; }
        }

        public string SMTPPassword
        {
            get { return _SMTPPassword; }
            set { _SMTPPassword = value; }
        }

        public string SMTPClient
        {
            get { return _SMTPClient; }
            set { _SMTPClient = value; }
        }

        public bool EnableSSL
        {
            get { return _EnableSSL; }
            set { _EnableSSL = value; }
        }

        public bool RequireAutentication
        {
            get { return _RequireAutentication; }
            set { _RequireAutentication = value; }
        }

        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        #region " Enviar Messages"

        /// <summary>
        /// The short sendMail overloads only supply an empty CC array, an empty attachment list or
        /// a discarded error string.
        /// </summary>
        public bool sendMail(string aStringMessage,string From ,  string To ,string aSubject)
        {
            string erro="";
            return sendMail(aStringMessage, From,To,aSubject,out erro);
        }

        public bool sendMail(string aStringMessage,string From ,  string To ,string aSubject,out string erro)
        {
            return sendMail(aStringMessage,From,To,aSubject,new string[]{},out erro);
        }

        public bool sendMail(string aStringMessage, string From, string To, string aSubject,List<string> aAttachamentFileName)
        {
            string erro="";
            return sendMail(aStringMessage, From,To,aSubject,aAttachamentFileName,out erro);
        }

        public bool sendMail(string aStringMessage, string From, string To, string aSubject, List<string> aAttachamentFileName, out string erro)
        {
            return sendMail(aStringMessage, From, To, aSubject, new string[] { }, aAttachamentFileName, out erro);
        }

        public bool sendMail(string aStringMessage, string From, string To, string aSubject, string[] aCc)
        {
            string erro;
            return sendMail(aStringMessage, From, To, aSubject, aCc, out erro);
        }

        public bool sendMail(string aStringMessage, string From, string To, string aSubject, string[] aCc, out string erro)
        {
            return sendMail(aStringMessage, From, To, aSubject, aCc, new List<string>(), out erro);
        }

        public bool sendMail(string aStringMessage, string From, string To, string aSubject, string[] aCc, List<string> aAttachamentFileName)
        {
            string erro;
            return sendMail(aStringMessage, From, To, aSubject, aCc, aAttachamentFileName, out erro);
        }

        /// <summary>
        /// From is set before the clear, and ReplyTo is set to the same address. To is passed to
        /// MailAddressCollection.Add, which also accepts a comma-separated list. Each attachment
        /// path is opened as a file, so a missing file throws, and the catch returns false.
        /// </summary>
        public bool sendMail(string aStringMessage, string From, string To, string aSubject, string[] aCc, List<string> aAttachamentFileName,out string erro)
        {
            erro = "";
            try
            {
                this.mail.From = new MailAddress(From);
                // Clearing here drops recipients or attachments left over from an earlier call
                // that threw before reaching the second clear.
                limparMensagem();
                this.mail.To.Add(To);
                this.mail.Subject = aSubject;
                this.mail.IsBodyHtml = false;
                this.mail.Body = aStringMessage;
                this.mail.ReplyTo = new MailAddress(From);
                foreach (string item in aAttachamentFileName)
                    mail.Attachments.Add(new Attachment(item));
                foreach (string item in aCc)
                    mail.CC.Add(item);
                // Send errors come back through erro without an exception. Only exceptions raised
                // while building the message reach the catch.
                bool result = this.enviarEMail(this.mail,out erro);
                limparMensagem();

                return result;
            }
            catch (Exception e)
            {
                // Only this path adds the "Erro: " prefix; errors from enviarEMail are passed
                // through unprefixed.
                erro += "Erro: " + e.Message;
                return false;
            }
        }
        #endregion



        #region Enviar E-Mail HTML
        /// <summary>
        /// The HTML overloads add an optional read receipt (confirmacaoLeitura) and delivery
        /// notification options, which default to OnFailure. Both are passed down to enviarEMail.
        /// </summary>
        public bool sendMailHtml(string aStringHtmlMessage, string From, string To, string aSubject,bool confirmacaoLeitura=false,DeliveryNotificationOptions notification=DeliveryNotificationOptions.OnFailure)
        {
            string erro;
            return sendMailHtml(aStringHtmlMessage, From, To, aSubject,out erro,confirmacaoLeitura,notification);
        }

        public bool sendMailHtml(string aStringHtmlMessage, string From, string To, string aSubject,out string erro, bool confirmacaoLeitura = false, DeliveryNotificationOptions notification = DeliveryNotificationOptions.OnFailure)
        {
            return sendMailHtml(aStringHtmlMessage, From, To, aSubject, new string[] { }, out erro,confirmacaoLeitura,notification);
        }

        public bool sendMailHtml(string aStringHtmlMessage, string From, string To, string aSubject, List<string> aAttachamentFileName, bool confirmacaoLeitura = false, DeliveryNotificationOptions notification=DeliveryNotificationOptions.OnFailure)
        {
            string erro;
            return sendMailHtml(aStringHtmlMessage, From, To, aSubject, aAttachamentFileName, out erro,confirmacaoLeitura,notification);
        }

        public bool sendMailHtml(string aStringHtmlMessage, string From, string To, string aSubject, List<string> aAttachamentFileName, out string erro,bool confirmacaoLeitura=false,DeliveryNotificationOptions notification=DeliveryNotificationOptions.OnFailure)
        {
            return sendMailHtml(aStringHtmlMessage, From, To, aSubject, new string[] { }, aAttachamentFileName, out erro,confirmacaoLeitura,notification);
        }

        public bool sendMailHtml(string aStringHtmlMessage, string From, string To, string aSubject, string[] aCc, bool confirmacaoLeitura = false, DeliveryNotificationOptions notification = DeliveryNotificationOptions.OnFailure)
        {
            string erro;
            return sendMailHtml(aStringHtmlMessage, From, To, aSubject, aCc, out erro, confirmacaoLeitura,notification);
        }
        
        public bool sendMailHtml(string aStringHtmlMessage, string From, string To, string aSubject, string[] aCc, out string erro, bool confirmacaoLeitura = false, DeliveryNotificationOptions notification = DeliveryNotificationOptions.OnFailure)
        {
            return sendMailHtml(aStringHtmlMessage, From, To, aSubject, aCc, new List<string>(),out erro,confirmacaoLeitura,notification);
        }

        public bool sendMailHtml(string aStringHtmlMessage, string From, string To, string aSubject, string[] aCc, List<string> aAttachamentFileName, bool confirmacaoLeitura = false, DeliveryNotificationOptions notification = DeliveryNotificationOptions.OnFailure)
        {
            string erro;
            return sendMailHtml(aStringHtmlMessage, From, To, aSubject, aCc, aAttachamentFileName,out erro,confirmacaoLeitura,notification);
        }

        /// <summary>
        /// HTML counterpart of the full sendMail. Unlike sendMail, it does not set ReplyTo.
        /// </summary>
        public bool sendMailHtml(string aStringHtmlMessage, string From, string To, string aSubject, string[] aCc, List<string> aAttachamentFileName, out string erro, bool confirmacaoLeitura = false, DeliveryNotificationOptions notification = DeliveryNotificationOptions.OnFailure)
        {
            erro = "";
            try
            {
                this.mail.From = new MailAddress(From);
                limparMensagem();
                this.mail.To.Add(To);
                this.mail.Subject = aSubject;
                this.mail.IsBodyHtml = true;
                this.mail.Body = aStringHtmlMessage;
                // Each check message starts with a CRLF so that several can add up. If any was
                // added, nothing is sent and false is returned.
                if (From == null || From == "")
                    erro += "\r\nEmail do remetente vazio";
                if (To == null || To == "")
                    erro += "\r\nEmail do destinatário vazio";
                if (erro == "")
                {
                    foreach (string item in aAttachamentFileName)
                        mail.Attachments.Add(new Attachment(item));
                    foreach (string item in aCc)
                        mail.CC.Add(item);
                    bool result = this.enviarEMail(this.mail, out erro, confirmacaoLeitura, notification);
                    limparMensagem();

                    return result;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                erro += "Erro: " + e.Message;
                return false;
            }
        }
        #endregion

        #region enviar e-mail base
        /// <summary>
        /// Disposes each attachment before clearing, which releases the file streams opened by
        /// Attachment(path).
        /// </summary>
        private void limparMensagem()
        {
            this.mail.To.Clear();
            this.mail.CC.Clear();
            foreach (Attachment item in this.mail.Attachments)
                item.Dispose();
            this.mail.Attachments.Clear();
        }

        private bool enviarEMail(MailMessage aMail)
        {
            string erro;
            return enviarEMail(aMail, out erro);

        }

        /// <summary>
        /// Sets the delivery notification options and, when a read receipt is requested, adds a
        /// Disposition-Notification-To header pointing at the From address. A new SmtpClient is
        /// built for each send; credentials are attached only when RequireAutentication is true. On
        /// failure, erro holds the exception message, followed by " : " and the inner message when
        /// there is one.
        /// </summary>
        private bool enviarEMail(MailMessage aMail, out string erro, bool confirmacaoLeitura=false, DeliveryNotificationOptions notification = DeliveryNotificationOptions.OnFailure)
        {
            try
            {
                aMail.DeliveryNotificationOptions = notification;
               
                if(confirmacaoLeitura)
                 aMail.Headers.Add("Disposition-Notification-To",aMail.From.Address);
               

                // This first client is replaced at once by the host-based one below.
                SmtpClient SmtpServer =new SmtpClient();
                if (Port == 0)
                    SmtpServer = new SmtpClient(SMTPClient);
                else
                    SmtpServer = new SmtpClient(SMTPClient, Port);
                SmtpServer.EnableSsl = EnableSSL;

                if (RequireAutentication)
                    SmtpServer.Credentials = new System.Net.NetworkCredential(SMTPUser, SMTPPassword);

                SmtpServer.Send(aMail);
                erro = "";
                return true;
            }
            catch (Exception e)
            {
                erro = e.Message + (e.InnerException == null ? "" : " : " + e.InnerException.Message);
                return false;
            }
        }
        #endregion

    }
}
