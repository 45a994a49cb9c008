using System;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using Draberix.Framework.Core;
using Draberix.Framework.Log.Properties;
using Draberix.Framework.Data;
using System.Runtime.InteropServices;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Helper class to handle loggings.
    /// </summary>
    public class ExceptionLogger
    {
        private TraceSource trace;
        private HandlerOutput _outputs;
        private IBaseConnection _conn;
        private ExceptionSetting _settings;
        private LoggingSetting _loggingSettings;

        /// <summary>
        /// Gets the last log wrote.
        /// </summary>
        public AssemblyLogEntry LastWroteLog
        {
            get
            {
                if (trace != null)
                    return trace.LastWroteLog;
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets or sets a instance of ExceptionSetting class, that set all properties of the library. 
        /// </summary>
        public ExceptionSetting Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ExceptionLogger class.
        /// </summary>
        /// <param name="settings">ExceptionSetting instance.</param>
        /// <param name="conn">IBaseConnection instance.</param>
        /// <param name="outputs">HandlerOutput parameter it self.</param>
        public ExceptionLogger(ExceptionSetting settings, IBaseConnection conn, HandlerOutput outputs)
        {
            _settings = settings;
            // The logging settings are filled from the global logging settings first, and then two
            // values are overridden from the exception settings. Reversing the order would let the
            // copy overwrite those overrides.
            _loggingSettings = _settings.LOG_SETTINGS;
            Draberix.Framework.Log.Globals.Settings.CopyInstance(_loggingSettings);
            _loggingSettings.CREATE_LOG_BY_DATE = _settings.CREATE_LOG_BY_DATE;
            _loggingSettings.LOG_EVENT_FILE_DIRECTORY = _settings.LOG_FILE_DIRECTORY;

            _conn = conn;
            // conn may be null here, but outputs may not.
            if(outputs == null) throw new ArgumentNullException("outputs");
            _outputs = outputs;
        }

        /// <summary>
        /// Method to execute a exception log.
        /// </summary>
        /// <param name="exception">Exception it self.</param>
        /// <param name="category">Category of the log.</param>
        public void LogException(Exception exception, string category)
        {
            LogException(exception, category, null, _outputs);
        }
        public void LogException(Exception exception, string category, string message)
        {
            LogException(exception, category, message, _outputs);
        }
        /// <summary>
        /// Returns null when the exception has no target site, as for one created but never thrown.
        /// Such exceptions are not logged.
        /// </summary>
        private AssemblyLogEntry CreateLogEntry(_Exception exception, string message)
        {
            var callerMethod = exception.TargetSite;
            if (callerMethod != null)
            {
                var calledMethod = _settings.ENTRY_ASSEMBLY;
                var entry = HandlingFactory.CreateExceptionEntry(calledMethod, callerMethod, _settings);
                entry.Message = exception.Message;

                if (message != null)
                {
                    // With message "Save failed" and exception message "Timeout", the entry reads
                    // "Timeout Save failed".
                    entry.Message += " " + message;
                }
                entry.StackTrace = exception.StackTrace;
                return entry;
            }

            return null;
        }

        /// <summary>
        /// Method to execute a exception log.
        /// </summary>
        /// <param name="exception">Exception it self.</param>
        /// <param name="category">Category of the log.</param>
        public void LogException(Exception exception, string category, string message, HandlerOutput outputs)
        {
            if(outputs == null) throw new ArgumentNullException("outputs");
            var entry = CreateLogEntry(exception, message);

            // A null entry means nothing is logged and no error is raised.
            if (entry != null)
            {
                entry.Category = category;
                LogExceptionEntry(entry, outputs);
            }
        }

        /// <summary>
        /// Method to log a exception log entry.
        /// </summary>
        /// <param name="log">A AssemblyLogEntry log entry instance.</param>
        public void LogExceptionEntry(AssemblyLogEntry log)
        {
            LogExceptionEntry(log, _outputs);
        }

        /// <summary>
        /// Method to log a exception log entry.
        /// </summary>
        /// <param name="log">A AssemblyLogEntry log entry instance.</param>
        public void LogExceptionEntry(AssemblyLogEntry log, HandlerOutput outputs)
        {
            if(outputs == null) throw new ArgumentNullException("outputs");
            // A new TraceSource is created for every entry, so LastWroteLog reflects only the most
            // recent call.
            // The directory and by-date switch are read from the handler's settings at write
            // time, so values set after the policies were added still apply.
            _loggingSettings.CREATE_LOG_BY_DATE = _settings.CREATE_LOG_BY_DATE;
            _loggingSettings.LOG_EVENT_FILE_DIRECTORY = _settings.LOG_FILE_DIRECTORY;
            trace = new TraceSource(_loggingSettings, _conn);
            trace.SendLog(log, outputs.WriteInDatabase, outputs.WriteInTextFile, outputs.WriteInXmlFile, outputs.WriteInWindows);
        }
    }
}
