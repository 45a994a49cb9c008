using Draberix.Solus.GB;

namespace PDV.SYNOZA
{
    /// <summary>
    /// The Concentrador settings file (App_Data\db_concentrador.xml): the server database of DbConfigFile plus
    /// the console's own options, read by the Synoza service and the Concentrador.
    /// </summary>
    public class ConfigFile : DbConfigFile
    {
        public bool SetMaxMemorySQL { get; set; }
        public bool ConfirmOnExit { get; set; }
        public bool MinimizeOnStart { get; set; }
        public bool ShowSystemTrayIcon { get; set; }
        public string UpdateFolder { get; set; }
        public string ServerFileUrl { get; set; }
        public string ServerUsername { get; set; }
        public string ServerPassword { get; set; }
    }
}
