/*
 * Builds HTML mail messages and sends each one through a new SmtpClient set up from the
 * MailCredential this instance holds. Every SendMessage overload goes through CreateMailMessage
 * and then the private Send, which disposes the message and the client after a single send. Only
 * the overload with an error out parameter turns failures into a false return. The others let
 * exceptions from building or sending reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace Draberix.Framework.Net
{
    /// <summary>
    /// Sends mail through the SMTP server named in the MailCredential, as HTML.
    /// </summary>
    public class MailHelper
    {
        /// <summary>
        /// Read on every send and never changed after construction; each SmtpClient takes its
        /// server, port, SSL flag and login from it.
        /// </summary>
        private readonly MailCredential _credential;

        public MailHelper(MailCredential credential)
        {
            _credential = credential;
        }

        /// <summary>
        /// Builds a message: one recipient, optional copies and attachments, HTML body.
        /// </summary>
        public static MailMessage CreateMailMessage(string addressFrom, string addressTo, string subject,
            string[] addressesToCopy, string bodyMessage, List<string> attachedFileName)
        {
            MailMessage msg = new MailMessage(addressFrom, addressTo, subject, bodyMessage);
            msg.IsBodyHtml = true;
            // A null array is skipped, and so are null or empty entries, so callers can pass
            // sparse copy lists; each remaining address goes to CC.
            if (addressesToCopy != null)
                foreach (string copy in addressesToCopy)
                    if (!string.IsNullOrEmpty(copy)) msg.CC.Add(copy);
            // Same skipping rule as the copies; each non-empty entry is a file path that becomes
            // an Attachment.
            if (attachedFileName != null)
                foreach (string file in attachedFileName)
                    if (!string.IsNullOrEmpty(file)) msg.Attachments.Add(new Attachment(file));
            return msg;
        }

        public void SendMessage(string addressFrom, string addressTo, string subject, string bodyMessage)
        {
            Send(CreateMailMessage(addressFrom, addressTo, subject, null, bodyMessage, null));
        }

        public void SendMessage(string addressFrom, string addressTo, string subject, string[] addressesToCopy, string bodyMessage)
        {
            Send(CreateMailMessage(addressFrom, addressTo, subject, addressesToCopy, bodyMessage, null));
        }

        /// <summary>
        /// Returns false with the reason in error instead of throwing.
        /// </summary>
        public bool SendMessage(string addressFrom, string addressTo, string subject, string bodyMessage,
            List<string> attachedFileName, out string error)
        {
            error = null;
            try
            {
                Send(CreateMailMessage(addressFrom, addressTo, subject, null, bodyMessage, attachedFileName));
                return true;
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; the stack trace and any inner exceptions are
                // dropped.
                error = ex.Message;
                return false;
            }
        }

        private void Send(MailMessage msg)
        {
            // Disposing the message also disposes its attachments. The port falls back to 25 when
            // the credential's port is zero or negative.
            using (msg)
            using (SmtpClient client = new SmtpClient(_credential.SmtpServer, _credential.Port > 0 ? _credential.Port : 25))
            {
                client.EnableSsl = _credential.EnableSSL;
                // Credentials are set only when the credential asks for authentication; otherwise
                // the client sends with none.
                if (_credential.RequireAuthentication)
                    client.Credentials = new NetworkCredential(_credential.UserName, _credential.Password);
                client.Send(msg);
            }
        }
    }
}
