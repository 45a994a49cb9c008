/*
 * Serializable value type carrying SMTP connection settings: server, port, SSL and authentication
 * flags, user name and password. Being a struct, assigning it copies all six fields, so changing a
 * copy leaves the original as it was.
 */
using System;

namespace Draberix.Framework.Net
{
    [Serializable]
    public struct MailCredential
    {
        private string userName;
        private string password;
        private string smtpServer;

        private bool requireAuthentication;
        private bool enableSSL;
        private int port;

        public string UserName { get { return userName; } set { userName = value; } }
        public string Password { get { return password; } set { password = value; } }
        public string SmtpServer { get { return smtpServer; } set { smtpServer = value; } }
        public bool EnableSSL { get { return enableSSL; } set { enableSSL = value; } }
        public bool RequireAuthentication { get { return requireAuthentication; } set { requireAuthentication = value; } }
        public int Port { get { return port; } set { port = value; } }

        /// <summary>
        /// Takes enableSSL before requireAuthentication. A default instance has null strings, both
        /// flags false and port 0.
        /// </summary>
        public MailCredential(string userName, string password, string smtpServer,
            bool enableSSL, bool requireAuthentication, int port)
        {
            this.userName = userName;
            this.password = password;
            this.smtpServer = smtpServer;

            this.enableSSL = enableSSL;
            this.requireAuthentication = requireAuthentication;
            this.port = port;
        }
    }
}
