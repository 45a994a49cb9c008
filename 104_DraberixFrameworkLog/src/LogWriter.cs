/*
 * Each writer owns a LoggingSetting object and a LogFilter built on it; Write hands entries to the
 * filter, which applies the severity flags and forwards them to the trace source. The writer
 * remembers whether it got a connection, so replacing Settings rebuilds a filter of the same kind.
 */
using System;
using Draberix.Framework.Data;
using Draberix.Framework.Log.Properties;

namespace Draberix.Framework.Log
{
    public class LogWriter
    {
        LogFilter logFilter;
        IBaseConnection _conn;
        LoggingSetting settings;

        public AssemblyLogEntry LastWroteLog
        {
            get { if (this.logFilter != null) return this.logFilter.LastWroteLog; else return null; }
        }

        /// <summary>
        /// Assigning a new object replaces the filter, and with it the trace source and its
        /// LastWroteLog; changing properties of the current object needs no assignment, since the
        /// filter holds the same reference.
        /// </summary>
        public LoggingSetting Settings
        {
            get => settings;
            set
            {
                settings = value;
                this.logFilter = this._conn != null ? new LogFilter(this._conn, settings) : new LogFilter(settings);
            }
        }

        public LogWriter(IBaseConnection conn)
        {
            settings = new LoggingSetting();
            Globals.Settings.CopyInstance(settings);
            this._conn = conn;
            this.logFilter = new LogFilter(this._conn, settings);
        }

        public LogWriter()
        {
            settings = new LoggingSetting();
            Globals.Settings.CopyInstance(settings);
            this.logFilter = new LogFilter(settings);
        }

        public void Write(AssemblyLogEntry logEntry)
        {
            // The sink flags are read from settings on each call, so a change to them applies to
            // the next write.
            this.Write(logEntry, settings.USE_DATABASE_TRACE, settings.USE_TEXT_FILE_TRACE, settings.USE_XML_FILE_TRACE, settings.USE_WIN_LOG_TRACE);
        }

        public void Write(AssemblyLogEntry logEntry, bool useDatabaseTrace, bool useTextFileTrace, bool useXmlFileTrace, bool useWindowsLogTrace)
        {
            // Null is rejected here although FilterTrace would ignore it, so TryWrite returns
            // false for a null entry.
            if (logEntry == null)
                throw new ArgumentNullException("logEntry", "logEntry cannot be null.");

            this.logFilter.FilterTrace(logEntry, useDatabaseTrace, useTextFileTrace, useXmlFileTrace, useWindowsLogTrace);
        }
        public bool TryWrite(AssemblyLogEntry logEntry, bool useDatabaseTrace, bool useTextFileTrace, bool useXmlFileTrace, bool useWindowsLogTrace)
        {
            try
            {
                this.Write(logEntry, useDatabaseTrace, useTextFileTrace, useXmlFileTrace, useWindowsLogTrace);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
