using System.Data.SqlClient;
using System.Reflection;
using System.Xml.XPath;
using Draberix.Framework.Core;
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Core.TestTools;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log.Properties;

namespace Draberix.Framework.Handling.Properties
{
    /// <summary>
    /// Defaults are loaded in the constructor. TryLoad swallows failures, so a failed load leaves
    /// the properties after the failing step at null or false.
    /// </summary>
    [DraberixTestAssemblySetting]
    public class ExceptionSetting : ISetting
    {
        /// <summary>
        /// Directory to write the text log file
        /// </summary>
        [DraberixTestProperty]
        public string LOG_FILE_DIRECTORY { get; set; }

        /// <summary>
        /// Chose if the file log will be created by date/hour/minute name
        /// </summary>
        [DraberixTestProperty(Description = "")]
        public bool CREATE_LOG_BY_DATE { get; set; }

        [DraberixTestProperty]
        public string CATEGORY { get; set; }

        [DraberixTestProperty]
        public string SECURE_MESSAGE { get; set; }

        [DraberixTestProperty]
        public string POLICY { get; set; }

        /// <summary>
        /// If this setting was set by an company application, then the entry assembly will be defined, else will be null to a desktop or website project..
        /// </summary>
        [DraberixTestProperty]
        public Assembly ENTRY_ASSEMBLY { get; set; }
        
        [DraberixTestProperty]
        public LoggingSetting LOG_SETTINGS { get; set; }
        #region Constructor
        
        public ExceptionSetting()
        {
            TryLoad();
        }

        #endregion Constructor

        #region Interface Implementations

        /// <summary>
        /// Tries to load the default settings.
        /// If it succeeds, the method returns "true". 
        /// If something goes wrong, it returns "false".
        /// </summary>
        /// <returns>False if loading failed.</returns>
        public bool TryLoad()
        {
            try
            {
                Load();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the defaults used across the library: category, generic message, "Secure" policy
        /// and a "Logs" folder beside this assembly.
        /// </summary>
        public void Load()
        {
            CATEGORY = "Exceção de aplicação";
            SECURE_MESSAGE = "Tente esta ação novamente. Se o problema persistir, contate o suporte da DRABERIX para obter soluções."
                             +"\r\n Se você estava no meio de alguma operação, as informações nas quais você estava trabalhando podem ter sido perdidas.";
            POLICY = "Secure";
            CREATE_LOG_BY_DATE = true;
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            string fullNameWebAssembly = null;
            if (string.IsNullOrEmpty(fullNameWebAssembly))
            {
                fullNameWebAssembly = DirectoryHelper.GetDirectoryPath(currentAssembly.ManifestModule.FullyQualifiedName);
            }
            // If GetDirectoryPath returns "C:\App\bin\", this gives "C:\App\bin\Logs\".
            LOG_FILE_DIRECTORY = fullNameWebAssembly + "Logs\\" ;
            LOG_SETTINGS = new LoggingSetting();
            try
            {
                // A failure is swallowed and leaves ENTRY_ASSEMBLY null.
                ENTRY_ASSEMBLY = Draberix.Framework.Core.Reflection.ReflectionAssembly.GetEntryAssembly();
            }
            catch
            {
                
            }
            
        }

        /// <summary>
        /// Nothing is persisted, and TrySave always reports success.
        /// </summary>
        public bool TrySave()
        {
            return true;
        }

        public void Save()
        {
        }

        #endregion Interface Implementations
    }
}
