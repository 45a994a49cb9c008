/*
 * Sends one log entry to up to four outputs: a text file, an XML file, a database and the Windows
 * event log, with all four listeners created by the constructors. SendLog picks the outputs from
 * setting flags, tries each selected one in turn and collects the error text of any that fail.
 * Once all have run, it throws the collected text as a single ArgumentException. The entry becomes
 * LastWroteLog when at least one output succeeded, even if another failed. The Try methods turn
 * any exception into a false result.
 */
using System;
using System.Text;
using System.Diagnostics;

using Draberix.Framework.Log.TraceListeners;
using Draberix.Framework.Data;
using Draberix.Framework.Log.Properties;

namespace Draberix.Framework.Log
{
    public class TraceSource
    {

        #region "Variables"
        private DataTraceListener dataTrace;
        private TextFileStorageTraceListener txtFileStorageTrace;
        private XmlFileStorageTraceListener xmlFileStorageTrace;
        private WindowsLogEventTraceListener windowsLogTrace;
        
        private LoggingSetting _settings;

        /// <summary>
        /// Set only by SendLog, and only when at least one output wrote the entry. It stays null
        /// until then and keeps the previous entry when a call writes nowhere. The single-output
        /// Send methods never change it.
        /// </summary>
        private AssemblyLogEntry lastWroteLog;
        public AssemblyLogEntry LastWroteLog
        {
            get { return lastWroteLog; }
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Each Send method reads its listener through these properties, so a listener assigned
        /// here is used from the next call on.
        /// </summary>
        public DataTraceListener DataTrace
        {
            get { return dataTrace; }
            set { this.dataTrace = value; }
        }

        public TextFileStorageTraceListener TxtFileStorageTrace
        {
            get { return txtFileStorageTrace; }
            set { this.txtFileStorageTrace = value; }
        }

        public XmlFileStorageTraceListener XmlFileStorageTrace
        {
            get { return xmlFileStorageTrace; }
            set { this.xmlFileStorageTrace = value; }
        }

        public WindowsLogEventTraceListener WindowsLogTrace
        {
            get { return windowsLogTrace; }
            set { this.windowsLogTrace = value; }
        }
        #endregion

        #region "Constructor"

        public TraceSource(LoggingSetting settings, IBaseConnection conn)
        {
            _settings = settings;
            dataTrace = new DataTraceListener(settings, conn);
            txtFileStorageTrace = new TextFileStorageTraceListener(settings);
            xmlFileStorageTrace = new XmlFileStorageTraceListener(settings);
            windowsLogTrace = new WindowsLogEventTraceListener(settings);
        }

        /// <summary>
        /// Without a connection, the data listener is built from null alone, not from the settings.
        /// The three other listeners are built as in the constructor above.
        /// </summary>
        public TraceSource(LoggingSetting settings)
        {
            _settings = settings;

            dataTrace = new DataTraceListener(null);
            txtFileStorageTrace = new TextFileStorageTraceListener(settings);
            xmlFileStorageTrace = new XmlFileStorageTraceListener(settings);
            windowsLogTrace = new WindowsLogEventTraceListener(settings);
        }
        #endregion

        #region "SendTrace"

        /// <summary>
        /// Hands the entry straight to one listener, and any exception reaches the caller.
        /// </summary>
        public void SendTextStorageTrace(AssemblyLogEntry logEntry)
        {
            TxtFileStorageTrace.WriteLog(logEntry);
        }
        public void SendXmlStorageTrace(AssemblyLogEntry logEntry)
        {
            XmlFileStorageTrace.WriteLog(logEntry);
        }
        public void SendDataTrace(AssemblyLogEntry logEntry)
        {
            DataTrace.WriteLog(logEntry);
        }
        public void SendWindowsLogTrace(AssemblyLogEntry logEntry)
        {
            WindowsLogTrace.WriteLog(logEntry);
        }

        public void SendLog(AssemblyLogEntry logEntry)
        {
            // The four flags are read from the settings on each call, so a change to them applies
            // to the next entry.
            SendLog(logEntry, _settings.USE_DATABASE_TRACE, _settings.USE_TEXT_FILE_TRACE, _settings.USE_XML_FILE_TRACE, _settings.USE_WIN_LOG_TRACE);
        }

        /// <summary>
        /// Outputs run in a fixed order: text file, XML file, database, then Windows log. Each one
        /// sits in its own try, so a failing output does not stop the later ones. With every flag
        /// false, nothing runs and the method returns without error.
        /// </summary>
        public void SendLog(AssemblyLogEntry logEntry, bool useDatabaseTrace, bool useTextFileTrace, bool useXmlFileTrace, bool useWindowsLogTrace)
        {
            ArgumentException ex = null;
            StringBuilder sb = new StringBuilder();
            int successCount = 0;
            try
            {
                if (useTextFileTrace)
                {
                    SendTextStorageTrace(logEntry);
                    successCount++;
                }
            }
            catch (Exception exTraceLog)
            {
                // The full exception text, including the stack trace, is appended with no
                // separator between failures.
                sb.Append(exTraceLog.ToString());
            }

            try
            {
                if (useXmlFileTrace)
                {
                    SendXmlStorageTrace(logEntry);
                    successCount++;
                }
            }
            catch (Exception exTraceLog)
            {
                sb.Append(exTraceLog.ToString());
            }

            try
            {
                if (useDatabaseTrace)
                {
                    SendDataTrace(logEntry);
                    successCount++;
                }
            }
            catch (Exception exTraceLog)
            {
                sb.Append(exTraceLog.ToString());
            }

            try
            {
                if (useWindowsLogTrace)
                {
                    SendWindowsLogTrace(logEntry);
                    successCount++;
                }
            }
            catch (Exception exTraceLog)
            {
                sb.Append(exTraceLog.ToString());
            }
            // Example: the text output succeeds and the database throws, so successCount is 1. The
            // entry becomes LastWroteLog, and the database error is still thrown below.
            if (successCount > 0)
            {
                lastWroteLog = logEntry;
            }

            if (sb.Length > 0)
            {

                // All failures surface as one ArgumentException whose message is the collected
                // text, with no inner exception attached.
                ex = new ArgumentException(sb.ToString());
                throw ex;
            }


        }

        /// <summary>
        /// Catches every exception, so false is the only sign of failure and its cause is not
        /// returned.
        /// </summary>
        public bool TrySendTextStorageTrace(AssemblyLogEntry logEntry)
        {
            try
            {
                SendTextStorageTrace(logEntry);
                return true;
            }
            catch
            {
                return false;
            }

        }


        public bool TrySendDataTrace(AssemblyLogEntry logEntry)
        {
            try
            {
                SendDataTrace(logEntry);
                return true;
            }
            catch
            {
                return false;
            }

        }


        public bool TrySendWindowsLogTrace(AssemblyLogEntry logEntry)
        {
            try
            {
                SendWindowsLogTrace(logEntry);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// False means at least one selected output failed. Others may still have written the
        /// entry, so LastWroteLog may already hold it.
        /// </summary>
        public bool TrySendLog(AssemblyLogEntry logEntry)
        {
            try
            {
                SendLog(logEntry);
                return true;
            }
            catch
            {
                return false;
            }

        }


        #endregion
    }
}
