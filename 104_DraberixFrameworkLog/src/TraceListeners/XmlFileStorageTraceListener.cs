using System;
using System.Collections.Generic;
using Draberix.Framework.IO;
using Draberix.Framework;

namespace Draberix.Framework.Log.TraceListeners
{
    /// <summary>
    /// Each file holds all of its entries as one serialized List&lt;LogEntry&gt;. Every write reads
    /// the whole file, adds one entry and rewrites the file.
    /// </summary>
    public class XmlFileStorageTraceListener : TraceListener
    {
        /// <summary>
        /// Construtor de carga utilizado, para inicializar os valores, na classe 
        /// TraceSource.
        /// </summary>
        /// <param name="settings">Configurações para criação do log, de acordo com o web.config.</param>
        public XmlFileStorageTraceListener(Properties.LoggingSetting settings) : base(settings)
        {
        
        }

        /// <summary>
        /// Gera log em formato XML.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        public void WriteLog(AssemblyLogEntry logEntry)
        {
            try
            {
                string logTotalPath = string.Empty;
                string logPath = _settings.LOG_EVENT_FILE_DIRECTORY;

                // Same path rules as the text listener, with ".xml" as the extension.
                if (!string.IsNullOrEmpty(logPath))
                {
                    if (!logPath.EndsWith("\\"))
                        logPath += "\\";
                }

                logTotalPath = logPath + GetLogName(logEntry);

                this.WriteXmlLog(logEntry, logTotalPath + ".xml");
            }
            catch (Exception ex)
            {
                throw new TraceSourceException(ex);
            }
        }

        /// <summary>
        /// Gera log em formato XML.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        /// <param name="filePath">Caminho do arquivo de log.</param>
        public void WriteXmlLog(AssemblyLogEntry logEntry, string filePath)
        {
            try
            {
                AssemblyLogEntry newLog = this.GetNewestLogEntry(logEntry);
                if (newLog != null)
                {
                    List<LogEntry> listLog = null;

                    bool isNewLinesToAppend = true; // Consequência da diretiva "_settings.CREATE_LOG_BY_DATE" 

                    // Always true, so the existing file is always read first.
                    if (isNewLinesToAppend)
                    {
                        // lê as entradas já gravadas no arquivo
                        listLog = XmlFileHelper.TryDeserialize(filePath, typeof(List<LogEntry>)) as List<LogEntry>;
                    }

                    List<LogEntry> listLogTemp = new List<LogEntry>();
                    // When the read yields null or something other than a List<LogEntry>, the file
                    // is rewritten holding only the new entry.
                    if (listLog != null)
                    {
                        listLogTemp.AddRange(listLog);
                    }

                    // The list is typed LogEntry, so the entry is copied into a plain LogEntry
                    // instead of being added as is.
                    LogEntry logTemp = new LogEntry();

                    // copia info para estrutura temp
                    logEntry.CopyInstance(logTemp);
                    listLogTemp.Add(logTemp);

                    // The whole list is rewritten on every write, so the cost grows with the file.
                    // The format comes from the IO settings.
                    XmlFileHelper.Serialize<List<LogEntry>>(filePath, listLogTemp, Draberix.Framework.IO.Globals.Settings.XML_DEFAULT_SERIALIZE_FORMAT, true, true);
                }
            }
            catch
            {
                // Exceptions from a direct call to WriteXmlLog keep their original type. Only
                // WriteLog wraps them in TraceSourceException.
                throw;
            }
        }

        /// <summary>
        /// Gera log em formato XML.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        /// <param name="filePath">Caminho do arquivo de log.</param>
        /// <returns>Retorna verdadeiro caso a operação seja efetuada, falso caso contrário.</returns>
        public bool TryWriteXmlLog(AssemblyLogEntry logEntry, string filePath)
        {
            try
            {
                this.WriteXmlLog(logEntry, filePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gera log em formato XML.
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
