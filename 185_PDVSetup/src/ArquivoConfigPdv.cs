/*
 * Holds a PDV's settings as plain auto-properties with no logic: its code, company id, a server
 * URL, local and server database connection values, and an update directory.
 */
using System;

namespace PDV.Setup
{
    /// <summary>
    /// Marked Serializable so the whole object can be persisted or copied by a serializer.
    /// </summary>
    [Serializable]
    public class ArquivoConfigPdv
    {
        public string CodigoPdv { get; set; }

        public Int32 IdEmpresa { get; set; }

        public String UrlSrvSynoza { get; set; }

        /// <summary>
        /// Grava cópia de backup local do banco de dados do servidor.
        /// </summary>
        public Boolean GravaBkpBd { get; set; }

        public String LocalDbName { get; set; }

        public String LocalDbUserName { get; set; }

        public String LocalDbHostName { get; set; }

        /// <summary>
        /// Ports are kept as strings, like the other connection values, not as numbers.
        /// </summary>
        public String LocalDbHostPort { get; set; }

        public String LocalDbProviderName { get; set; }

        public String LocalDbPassword { get; set; }

        public String ServerDbName { get; set; }

        public String ServerDbUserName { get; set; }

        public String ServerDbHostName { get; set; }

        public String ServerDbHostPort { get; set; }

        public String ServerDbProviderName { get; set; }

        public String ServerDbPassword { get; set; }

        public String DiretorioUpdate { get; set; }
    }
}
