using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Handling;
using Draberix.Solus.GB;
using PDV.SYNOZA;
using System;
using System.Diagnostics;
using System.IO;

namespace Concentrador
{
    /// <summary>
    /// The console's shared state: its settings file (App_Data\db_concentrador.xml, the same one the hosted
    /// Synoza service reads), the server database built from it, the error handlers and the log.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// The settings the hosted ServiceSynoza also reads: one object for both.
        /// </summary>
        public static ConfigFile ArquivoConfig
        {
            get { return ServiceSynoza.ArquivoConfig; }
            set { ServiceSynoza.ArquivoConfig = value; }
        }

        public static DatabaseConnection DbServer { get; set; }
        public static WindowExceptionHandler WinHandler { get; set; }
        public static ExceptionHandler Handler { get; set; }
        public static AssemblyData assData { get; set; }
        public static LogWriter Log { get; set; }

        /// <summary>
        /// Reads the settings file. A missing file returns true and leaves ArquivoConfig as it was.
        /// </summary>
        public static bool CarregarArquivoDbConfig()
        {
            return ServiceSynoza.CarregarArquivoDbConfig();
        }

        /// <summary>
        /// True only when the settings file was read into ArquivoConfig.
        /// </summary>
        public static bool TryCarregarArquivoDbConfig()
        {
            return CarregarArquivoDbConfig() && ArquivoConfig != null;
        }

        /// <summary>
        /// Reads the settings and builds DbServer from them (password decrypted). Without a settings file
        /// ArquivoConfig starts empty, DbServer stays null and the result is false.
        /// </summary>
        public static bool LoadDbConfigFile()
        {
            if (!TryCarregarArquivoDbConfig())
            {
                if (ArquivoConfig == null)
                    ArquivoConfig = new ConfigFile();
                return false;
            }

            DbServer = new DatabaseConnection(ArquivoConfig.DbProvider, ArquivoConfig.DbServerName, ArquivoConfig.DbName, ArquivoConfig.DbUserName, bsSeguranca.Decriptar(ArquivoConfig.DbPassword), ArquivoConfig.DbServerPort);
            return true;
        }

        /// <summary>
        /// Writes ArquivoConfig back to the settings file; false on any error.
        /// </summary>
        public static bool TrySaveData()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ServiceSynoza.DatabaseFilePath));
                XmlFileHelper.Serialize<ConfigFile>(ServiceSynoza.DatabaseFilePath, ArquivoConfig);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static LogWriter DefineLog()
        {
            var log = new LogWriter();
            log.Settings.CREATE_LOG_BY_DATE = true;
            log.Settings.LOG_EVENT_FILE_DIRECTORY = DirectoryHelper.GetCurrentDirectoryPath() + @"Logs\";
            log.Settings.USE_DATABASE_TRACE = false;
            log.Settings.USE_TEXT_FILE_TRACE = true;
            if (Debugger.IsAttached)
                log.Settings.USE_WIN_LOG_TRACE = false;
            log.Settings.USE_XML_FILE_TRACE = false;
            log.Settings.WRITE_LOG_ON_ERROR_ENTRY = true;
            log.Settings.WRITE_LOG_ON_FAILURE_ENTRY = true;
            log.Settings.WRITE_LOG_ON_INFO_ENTRY = true;
            log.Settings.WRITE_LOG_ON_SUCCESS_ENTRY = true;
            log.Settings.WRITE_LOG_ON_WARNING_ENTRY = true;
            return log;
        }

        public static void GravaLog(TraceLogEventType severity, string msg)
        {
            var logEntry = new AssemblyLogEntry();
            logEntry.Category = "Concentrador";
            logEntry.Date = DateTime.Now;
            logEntry.Message = msg;
            logEntry.Severity = severity;
            Log.Write(logEntry);
        }
    }
}
