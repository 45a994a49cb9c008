/*
 * Serializable service settings: a company id, two timing values, a log-trace switch, and the
 * database name, user, host, port, provider and password needed to connect.
 */
using System;
using Draberix.Framework.Handling;
using Draberix.Framework.Data;

namespace Draberix.Solus.SRV
{
    [Serializable]
    public class ConfigSrv
    {
        public int IdEmpresa { get; set; }
        public int RequestAdditionalTime { get; set; }
        public int OnStartSleepTime { get; set; }
        public bool EnableLogTrace { get; set; }
        public string ServerDbName { get; set; }
        public string ServerDbUserName { get; set; }
        public string ServerDbHostName { get; set; }
        /// <summary>
        /// The port is kept as a string, like the other connection fields.
        /// </summary>
        public string ServerDbHostPort { get; set; }
        public string ServerDbProviderName{ get; set; }
        public string ServerDbPassword{ get; set; }
    }
}
