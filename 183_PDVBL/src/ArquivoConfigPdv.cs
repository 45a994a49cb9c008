/*
 * Holds the settings of one point of sale: its code, company id, a service URL, two matching
 * groups of database connection fields (local and server) and an update directory. Marked
 * Serializable so the whole object can be written and read as one unit.
 */
using System;

namespace PDV.BL
{
    [Serializable]
    public class ArquivoConfigPdv
    {
        public string CodigoPdv { get; set; }
        public int IdEmpresa { get; set; }

        public string UrlSrvSynoza { get; set; }

        /// <summary>
        /// The Local and Server groups have the same six fields, and the port is kept as a string.
        /// </summary>
        public string LocalDbName { get; set; }
        public string LocalDbUserName { get; set; }
        public string LocalDbHostName { get; set; }
        public string LocalDbHostPort { get; set; }
        public string LocalDbProviderName { get; set; }
        public string LocalDbPassword { get; set; }

        public string ServerDbName { get; set; }
        public string ServerDbUserName { get; set; }
        public string ServerDbHostName { get; set; }
        public string ServerDbHostPort { get; set; }
        public string ServerDbProviderName { get; set; }
        public string ServerDbPassword { get; set; }

        public string DiretorioUpdate { get; set; }
    }
}
