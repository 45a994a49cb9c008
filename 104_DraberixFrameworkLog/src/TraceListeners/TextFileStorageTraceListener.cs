using System;
using Draberix.Framework;
using Draberix.Framework.IO;
using Draberix.Framework.Log.Formatters;
using System.Collections.Generic;

namespace Draberix.Framework.Log.TraceListeners
{
    /// <summary>
    /// Appends text-formatted entries to "&lt;LOG_EVENT_FILE_DIRECTORY&gt;\&lt;log name&gt;.txt".
    /// </summary>
    public class TextFileStorageTraceListener : TraceListener
    {
        /// <summary>
        /// Formatador de log para texto.
        /// </summary>
        private TextFileLogFormatter formatter;

        /// <summary>
        /// Construtor de carga utilizado, para inicializar os valores, na classe 
        /// TraceSource.
        /// </summary>
        /// <param name="settings">Configurações para criação do log, de acordo com o web.config.</param>
        public TextFileStorageTraceListener(Properties.LoggingSetting settings)
            : base(settings)
        {
            formatter = new TextFileLogFormatter();
        }

        /// <summary>
        /// Gera log em texto.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        public void WriteLog(AssemblyLogEntry logEntry)
        {
            try
            {
                string logTotalPath = string.Empty;
                string logPath = _settings.LOG_EVENT_FILE_DIRECTORY;

                // A backslash is added only when a directory is configured, e.g. "C:\logs" becomes
                // "C:\logs\log.erro.<date>.txt". With no directory the path is relative to the
                // working directory.
                if (!string.IsNullOrEmpty(logPath))
                {
                    if (!logPath.EndsWith("\\"))
                        logPath += "\\";
                }

                logTotalPath = logPath + GetLogName(logEntry);

                this.WriteTextLog(logEntry, logTotalPath + ".txt");
            }
            catch (Exception ex)
            {
                throw new TraceSourceException(ex);
            }
        }

        /// <summary>
        /// Gera log em texto.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        /// <param name="filePath">Caminho do arquivo de log.</param>
        public void WriteTextLog(AssemblyLogEntry logEntry, string filePath)
        {
            try
            {
                // Filtering lives here, so direct calls with an explicit path are filtered as
                // well. All paths share one last-entry state.
                AssemblyLogEntry newLog = this.GetNewestLogEntry(logEntry);
                if (newLog != null)
                {
                    // Always appends. With CREATE_LOG_BY_DATE, every entry with the same name on
                    // the same day goes into one file.
                    bool isNewLinesToAppend = true; // Consequência da diretiva "_settings.CREATE_LOG_BY_DATE" 
                    // Table format is on. HeaderFooterChar and SkipGroupWithNewLine are never set,
                    // so there is no header and no blank line between groups.
                    List<string> listLog = formatter.CreateTextFileContent(logEntry, true);
                    FileHelper.Write(filePath, listLog, isNewLinesToAppend, true, true);
                }
            }
            catch (Exception ex)
            {
                throw new TraceSourceException(ex);
            }
        }

        /// <summary>
        /// Gera log texto.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        /// <param name="filePath">Caminho do arquivo de log.</param>
        /// <returns>Retorna verdadeiro caso a operação seja efetuada, falso caso contrário.</returns>
        public bool TryWriteTextLog(AssemblyLogEntry logEntry, string filePath)
        {
            try
            {
                this.WriteTextLog(logEntry, filePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gera log em texto.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        /// <returns>Retorna verdadeiro caso a operação seja efetuada, falso caso contrário.</returns>
        public bool TryWriteLog(AssemblyLogEntry logEntry)
        {
            try
            {
                this.WriteLog(logEntry);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
