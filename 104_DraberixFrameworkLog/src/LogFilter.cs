/*
 * Decides whether an entry is written by checking its severity against the matching flag in a
 * LoggingSetting, and hands accepted entries to a TraceSource with the caller's choice of sinks.
 * The settings object is kept by reference and the same object goes to the TraceSource, so later
 * changes to it are seen by both.
 */
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Management;
using Draberix.Framework.Log.Properties;
using Draberix.Framework.IO;
using Draberix.Framework.Data;

namespace Draberix.Framework.Log
{
    class LogFilter
    {
        TraceSource traceSource;
        LoggingSetting _settings;
        public AssemblyLogEntry LastWroteLog
        {
            get { if (this.traceSource != null) return this.traceSource.LastWroteLog; else return null; }
        }

        /// <summary>
        /// LogWriter's connection constructor always uses this overload, even when its connection
        /// is null.
        /// </summary>
        public LogFilter(IBaseConnection conn, LoggingSetting settings)
        {
            this._settings = settings;
            this.traceSource = new TraceSource(settings, conn);
        }
        public LogFilter(LoggingSetting settings)
        {
            this._settings = settings;
            this.traceSource = new TraceSource(settings);
        }

        /// <summary>
        /// A null entry is ignored rather than rejected. Severities outside the five cases leave
        /// allowWrite false, so those entries are dropped; with WRITE_LOG_ON_WARNING_ENTRY false,
        /// for example, a Warning entry is never sent. The four sink flags pass through unchanged.
        /// </summary>
        public void FilterTrace(AssemblyLogEntry logEntry, bool useDatabaseTrace, bool useTextFileTrace, bool useXmlFileTrace, bool useWindowsLogTrace)
        {
            try
            {
                if (logEntry != null)
                {
                    bool allowWrite = false;
                    switch (logEntry.Severity)
                    {
                        case TraceLogEventType.Error:
                            allowWrite = this._settings.WRITE_LOG_ON_ERROR_ENTRY;
                            break;
                        case TraceLogEventType.Information:
                            allowWrite = this._settings.WRITE_LOG_ON_INFO_ENTRY;
                            break;
                        case TraceLogEventType.Warning:
                            allowWrite = this._settings.WRITE_LOG_ON_WARNING_ENTRY;
                            break;
                        case TraceLogEventType.Failure:
                            allowWrite = this._settings.WRITE_LOG_ON_FAILURE_ENTRY;
                            break;
                        case TraceLogEventType.Success:
                            allowWrite = this._settings.WRITE_LOG_ON_SUCCESS_ENTRY;
                            break;
                    }

                    if (allowWrite)
                        this.traceSource.SendLog(logEntry, useDatabaseTrace, useTextFileTrace, useXmlFileTrace, useWindowsLogTrace);
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
