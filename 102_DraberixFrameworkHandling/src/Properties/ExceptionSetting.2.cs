using System;
using System.Reflection;
using Draberix.Framework.Log.Properties;
using Draberix.Framework.Log;
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Handling.Properties
{
    /// <summary>
    /// Class for exception settings.
    /// </summary>
    [DraberixTestAssemblySetting]
    public class ExceptionSetting : ISetting
    {
        /// <summary>
        /// Member with the default file directory.
        /// </summary>
        [DraberixTestProperty]
        public string LOG_FILE_DIRECTORY { get; set; }

        /// <summary>
        /// Gets or sets a value indicating to set log filename with a date portion or at the. 
        /// </summary>
        [DraberixTestProperty(Description = "")]
        public bool CREATE_LOG_BY_DATE { get; set; }

        /// <summary>
        /// Member with the default category.
        /// </summary>
        [DraberixTestProperty]
        public string CATEGORY { get; set; }

        /// <summary>
        /// Member with the default secure message.
        /// </summary>
        [DraberixTestProperty]
        public string SECURE_MESSAGE { get; set; }

        /// <summary>
        /// Default log policy.
        /// </summary>
        [DraberixTestProperty]
        public string POLICY { get; set; }

        /// <summary>
        /// Member with the caller assembly.
        /// </summary>
        [DraberixTestProperty]
        public Assembly ENTRY_ASSEMBLY { get; set; }

        /// <summary>
        /// Member with the log instance.
        /// </summary>
        [DraberixTestProperty]
        public LoggingSetting LOG_SETTINGS { get; set; }

        /// <summary>
        /// Initializes a new instance of the ExceptionSetting class.
        /// </summary>
        public ExceptionSetting()
        {
            // Load failures are swallowed, so a new instance may hold only part of its values.
            TryLoad();
        }

        /// <summary>
        /// Method to try to load the setting, and catch the exception if something goes wrong.
        /// </summary>
        /// <returns>Returns a boolean value indicating if the settings were successfully loaded.</returns>
        public bool TryLoad()
        {
            try
            {
                this.Load();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Method to load the exception library settings.
        /// </summary>
        public void Load()
        {
            CATEGORY = "Exceção de aplicação";
            SECURE_MESSAGE = "Se você estava no meio de alguma operação, as informações nas quais você estava trabalhando podem ter sido perdidas.";
            POLICY = "Secure";
            CREATE_LOG_BY_DATE = true;

            //Get the assembly path to set the log directory path
            Assembly asm = Assembly.GetExecutingAssembly();
            string directory = null;

            // directory is always null at this point, so the path always comes from the executing
            // assembly's module.
            if (String.IsNullOrEmpty(directory))
            {
                directory = Draberix.Framework.IO.DirectoryHelper.GetDirectoryPath(asm.ManifestModule.FullyQualifiedName);
            }

            // The folder name is appended directly, so a directory of "C:\App\" gives
            // "C:\App\Logs\".
            LOG_FILE_DIRECTORY = directory + "Logs\\";
            LOG_SETTINGS = new LoggingSetting();

            //Get the caller assembly
            try
            {
                // A failure here leaves ENTRY_ASSEMBLY null instead of stopping the load.
                ENTRY_ASSEMBLY = ReflectionAssembly.GetEntryAssembly();
            }
            catch { }
        }

        /// <summary>
        /// Method to try to save the setting, and catch the exception if something goes wrong.
        /// </summary>
        /// <returns>Returns a boolean value indicating if the settings were successfully saved.</returns>
        public bool TrySave()
        {
            // Nothing is persisted, and this always reports success.
            return true;
        }

        /// <summary>
        /// Method to save the exception library settings.
        /// </summary>
        public void Save()
        {
        }	
	}
}
