using System;
using System.Net.Mail;
using Draberix.Framework;
using Draberix.Framework.Net;
using Draberix.Framework.Log.Formatters;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Framework.Log.TraceListeners
{
    /// <summary>
    /// Sends each accepted entry as an HTML mail through MailHelper. The addresses are fixed when
    /// the listener is constructed.
    /// </summary>
    public class MailTraceListener : TraceListener
    {
        /// <summary>
        /// Mail
        /// </summary>
        private MailHelper mail;

        /// <summary>
        /// Crendecial
        /// </summary>
        private MailCredential _credential;

        /// <summary>
        /// Endereço remetente da mensagem.
        /// </summary>
        private string _addressFrom;

        /// <summary>
        /// Endereço destino da mensagem.
        /// </summary>
        private string _addressTo;

        /// <summary>
        /// Assunto da mensagem.
        /// </summary>
        private string _subject;

        /// <summary>
        /// Endereços para cópia de e-mail.
        /// </summary>
        private string[] _addressesToCopy;

        /// <summary>
        /// Corpo da mensagem.
        /// </summary>
        private string _bodyMessage;

        /// <summary>
        /// Arquivos para serem anexo na mensagem.
        /// </summary>
        private List<string> _attachedFileName;

        /// <summary>
        /// Construtor de carga utilizado, para inicializar os valores, na classe 
        /// MailTraceListener.
        /// </summary>
        /// <param name="settings">Configurações para criação do log, de acordo com o web.config.</param>
        /// <param name="credential">Credencial para envio da mensagem.</param>
        /// <param name="addressFrom">Endereço remetente da mensagem.</param>
        /// <param name="addressTo">Endereço destino da mensagem.</param>
        /// <param name="subject">Assunto da mensagem.</param>
        /// <param name="addressesToCopy">Endereços para cópia de e-mail.</param>
        /// <param name="bodyMessage">Corpo da mensagem.</param>
        /// <param name="attachedFileName">Arquivos para serem anexo na mensagem.</param>
        public MailTraceListener(Properties.LoggingSetting settings,
            MailCredential credential,
            string addressFrom,
            string addressTo,
            string subject,
            string[] addressesToCopy,
            string bodyMessage,
            List<string> attachedFileName)
            : base(settings)
        {
            _addressTo = addressTo;
            _addressFrom = addressFrom;
            _subject = subject;
            _addressesToCopy = addressesToCopy;
            _bodyMessage = bodyMessage;
            _attachedFileName = attachedFileName;
            _credential = credential;
        }

        /// <summary>
        /// Recupera instancia do objeto internal MailMessage.
        /// </summary>
        /// <returns>Mensagem criada.</returns>
        private MailMessage GetMailMessage(MailCredential credential)
        {
            try
            {
                // Replaces the mail field on every call. WriteLog relies on this call running
                // before it uses mail.
                mail = new MailHelper(credential);
                // WriteLog reads only From, the first To and CC from this message. The subject and
                // body that are actually sent are built in WriteLog.
                MailMessage msg = MailHelper.CreateMailMessage(_addressFrom, _addressTo, _subject, _addressesToCopy, _bodyMessage, _attachedFileName);
                return msg;
            }
            catch (Exception ex)
            {
                throw new TraceSourceException(ex);
            }
        }

        /// <summary>
        /// Gera log, enviando a mensagem por e-mail.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        public void WriteLog(AssemblyLogEntry logEntry)
        {
            try
            {
                // Repeats are dropped before any formatting or message building.
                AssemblyLogEntry newLog = this.GetNewestLogEntry(logEntry);
                if (newLog != null)
                {
                    MailLogFormatter format = new MailLogFormatter();
                    string message = format.GetFormattedLogEntry(logEntry);
                    MailMessage msg = this.GetMailMessage(_credential);

                    // With no CC addresses the array stays empty, and the overload without copies
                    // is used.
                    string[] emails = new String[msg.CC.Count];
                    for (int p = 0; p < msg.CC.Count; p++)
                    {
                        emails[p] = msg.CC[p].Address;
                    }

                    // The sent subject is the log name, e.g. "log.erro." plus the date digits. It
                    // takes the place of the configured subject.
                    string subject = GetLogName(logEntry);

                    if (msg.CC == null || msg.CC.Count <= 0)
                        mail.SendMessage(msg.From.Address, msg.To.First().Address, subject, message);
                    else
                        mail.SendMessage(msg.From.Address, msg.To.First().Address, subject, emails, message);
                }
            }
            catch (Exception ex)
            {
                throw new TraceSourceException(ex);
            }
        }

        /// <summary>
        /// Gera log, enviando a mensagem por e-mail.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        /// <returns>Retorna true caso a operação tenha o efeito desejado.</returns>
        public bool TryWriteLog(AssemblyLogEntry logEntry)
        {
            try
            {
                this.WriteLog(logEntry);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
