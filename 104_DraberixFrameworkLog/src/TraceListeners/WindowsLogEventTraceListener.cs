/*
 * Writes log entries to the Windows event log. WriteLog drops repeats through the inherited
 * GetNewestLogEntry filter. It registers the entry's SourceName as an event source under a log
 * named by EntryName when the source is not yet registered. It then formats the entry as plain
 * text through WindowsLogFormatter and writes it with an entry type chosen from the severity.
 * TryWriteLog wraps WriteLog and returns false instead of throwing.
 */
using System;
using Draberix.Framework.Log.Formatters;

namespace Draberix.Framework.Log.TraceListeners
{
    public class WindowsLogEventTraceListener : TraceListener
    {
        /// <summary>
        /// Construtor padrão para inicializar os valores, na classe 
        /// TraceSource.
        /// </summary>
        public WindowsLogEventTraceListener(Properties.LoggingSetting settings) : base(settings)
        {
        
        }

        /// <summary>
        /// Gera log no event log do Windows, pelo event host.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        public void WriteLog(AssemblyLogEntry logEntry)
        {
            try
            {
                AssemblyLogEntry newLog = this.GetNewestLogEntry(logEntry);
                if (newLog != null)
                {
                    WindowsLogFormatter format = new WindowsLogFormatter();

                    // Checking and creating an event source need rights to read and write the
                    // event log registration. If either call fails, the exception is wrapped below
                    // and nothing is written.
                    if (!System.Diagnostics.EventLog.SourceExists(logEntry.SourceName))
                        System.Diagnostics.EventLog.CreateEventSource(logEntry.SourceName, logEntry.EntryName);

                    string message = format.GetFormattedLogEntry(logEntry);

                    // Error maps to Error, Failure to FailureAudit, Warning to Warning,
                    // Information to Information and Success to SuccessAudit. Any other severity
                    // matches no case, so nothing is written, yet the entry still counts as the
                    // last one for the repeat filter.
                    switch (logEntry.Severity)
                    {
                        case TraceLogEventType.Error:
                            System.Diagnostics.EventLog.WriteEntry(logEntry.SourceName, message, System.Diagnostics.EventLogEntryType.Error);
                            break;
                        case TraceLogEventType.Failure:
                            System.Diagnostics.EventLog.WriteEntry(logEntry.SourceName, message, System.Diagnostics.EventLogEntryType.FailureAudit);
                            break;
                        case TraceLogEventType.Warning:
                            System.Diagnostics.EventLog.WriteEntry(logEntry.SourceName, message, System.Diagnostics.EventLogEntryType.Warning);
                            break;
                        case TraceLogEventType.Information:
                            System.Diagnostics.EventLog.WriteEntry(logEntry.SourceName, message, System.Diagnostics.EventLogEntryType.Information);
                            break;
                        case TraceLogEventType.Success:
                            System.Diagnostics.EventLog.WriteEntry(logEntry.SourceName, message, System.Diagnostics.EventLogEntryType.SuccessAudit);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TraceSourceException(ex);
            }
        }

        /// <summary>
        /// Gera log no Windows Event host.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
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
