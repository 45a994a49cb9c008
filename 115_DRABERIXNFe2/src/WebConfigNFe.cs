/*
 * Reads database, file-location and formatting settings from the application's appSettings when
 * constructed and exposes them through read-only properties. The connection settings fall into a
 * Cfg group for the configuration database and an Nfe group for company databases. These are read
 * without a guard, and AppSettingsReader.GetValue throws when a key is missing, so a missing one
 * makes the constructor throw; the four optional keys fall back to defaults instead. Values are
 * read once per instance, so only instances created afterwards see a settings change, and
 * GlobalNfe creates a new one on each connection request.
 */
using System.Configuration;

namespace DRABERIX.NFe2
{
    public class WebConfigNFe
    {

        private string _ArquivosLogo = "";
        private string _DbTypeCfg = "";
        private string _ServerCfg = "";
        private string _DatabaseCfg = "";
        private string _UserCfg = "";
        private string _PasswordCfg = "";
        private string _DbTypeNfe = "";
        private string _ServerNfe = "";
        private string _UserNfe = "";
        private string _PasswordNfe = "";
        private string _ConsultaServico = "";
        private string _FormatoData = "";
        private string _ArquivosNFe = "";


        public WebConfigNFe()
        {
            AppSettingsReader ap = new AppSettingsReader();

            try
            {
                // The key arquivosLogo starts with a lowercase letter, unlike the other keys; when
                // it is absent the logo path is empty.
                _ArquivosLogo = Draberix.Class.ConvertValue.ToString(ap.GetValue("arquivosLogo", typeof(string)));
            }
            catch
            {
                _ArquivosLogo = "";
            }
            // From here through PasswordNfe there is no catch, so a missing key ends construction
            // with an exception, which GlobalNfe's connectors turn into a null connection.
            _DbTypeCfg = Draberix.Class.ConvertValue.ToString(ap.GetValue("DbTypeCfg", typeof(string)));
            _ServerCfg = Draberix.Class.ConvertValue.ToString(ap.GetValue("ServerCfg", typeof(string)));
            _DatabaseCfg = Draberix.Class.ConvertValue.ToString(ap.GetValue("DatabaseCfg", typeof(string)));
            _UserCfg = Draberix.Class.ConvertValue.ToString(ap.GetValue("UserCfg", typeof(string)));
            _PasswordCfg = Draberix.Class.ConvertValue.ToString(ap.GetValue("PasswordCfg", typeof(string)));
            _DbTypeNfe = Draberix.Class.ConvertValue.ToString(ap.GetValue("DbTypeNfe", typeof(string)));
            _ServerNfe = Draberix.Class.ConvertValue.ToString(ap.GetValue("ServerNfe", typeof(string)));
            _UserNfe = Draberix.Class.ConvertValue.ToString(ap.GetValue("UserNfe", typeof(string)));
            _PasswordNfe = Draberix.Class.ConvertValue.ToString(ap.GetValue("PasswordNfe", typeof(string)));

            try
            {
                _ConsultaServico = Draberix.Class.ConvertValue.ToString(ap.GetValue("ConsultaServico", typeof(string)));
            }
            catch
            {
                // When the key is absent the service-status query is off, since GlobalNfe turns it
                // on only for "s".
                _ConsultaServico = "n";
            }

            try
            {
                _FormatoData = Draberix.Class.ConvertValue.ToString(ap.GetValue("FormatoData", typeof(string)));
            }
            catch
            {
                // The fallback is a .NET day/month/year format string with a two-digit day and
                // month and a four-digit year.
                _FormatoData = "dd/MM/yyyy";
            }

            try
            {
                _ArquivosNFe = Draberix.Class.ConvertValue.ToString(ap.GetValue("ArquivosNFe", typeof(string)));
            }
            catch
            {
                // Unlike the other optional keys this one falls back to null rather than an empty
                // string, so callers must handle both.
                _ArquivosNFe = null;
            }
        }

        /// <summary>
        /// Atributo ArquivosLogo
        /// </summary>
        public string ArquivosLogo
        {
            get
            {
                return _ArquivosLogo;
            }
        }        
        /// <summary>
        /// Atributo DbTypeCfg
        /// </summary>
        public string DbTypeCfg
        {
            get
            {
                return _DbTypeCfg;
            }
        }
        /// <summary>
        /// Atributo ServerCfg
        /// </summary>
        public string ServerCfg
        {
            get
            {
                return _ServerCfg;
            }
        }
        /// <summary>
        /// Atributo DatabaseCfg
        /// </summary>
        public string DatabaseCfg
        {
            get
            {
                return _DatabaseCfg;
            }
        }
        /// <summary>
        /// Atributo UserCfg
        /// </summary>
        public string UserCfg
        {
            get
            {
                return _UserCfg;
            }
        }
        /// <summary>
        /// Atributo PasswordCfg
        /// </summary>
        public string PasswordCfg
        {
            get
            {
                return _PasswordCfg;
            }
        }
        /// <summary>
        /// Atributo DbTypeNfe
        /// </summary>
        public string DbTypeNfe
        {
            get
            {
                // GlobalNfe uses only the first letter: S or s selects SQL Server, and anything
                // else selects MySQL.
                return _DbTypeNfe;
            }
        }
        /// <summary>
        /// Atributo ServerNfe
        /// </summary>
        public string ServerNfe
        {
            get
            {
                return _ServerNfe;
            }
        }        
        /// <summary>
        /// Atributo UserNfe
        /// </summary>
        public string UserNfe
        {
            get
            {
                return _UserNfe;
            }
        }
        /// <summary>
        /// Atributo PasswordNfe
        /// </summary>
        public string PasswordNfe
        {
            get
            {
                return _PasswordNfe;
            }
        }
        /// <summary>
        /// Atributo ConsultaServico
        /// </summary>
        public string ConsultaServico
        {
            get
            {
                // GlobalNfe compares this with "s" exactly, so "S" or "sim" count as off.
                return _ConsultaServico;
            }
        }
        /// <summary>
        /// Atributo FormatoData
        /// </summary>
        public string FormatoData
        {
            get
            {
                return _FormatoData;
            }
        }

        public string ArquivosNFe
        {
            get
            {
                // Null when the ArquivosNFe key is absent from the settings.
                return _ArquivosNFe;
            }
        }
    }
}
