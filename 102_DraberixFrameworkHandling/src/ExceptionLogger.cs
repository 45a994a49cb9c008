/*
 * Turns a UIException into an AssemblyLogEntry and sends it through a TraceSource to the
 * destinations a HandlerOutput selects. The constructor derives the logging settings from the
 * exception settings. LogException builds the entry from the wrapped inner exception plus request
 * context, then LogExceptionEntry creates a new TraceSource for each send. LastWroteLog reads the
 * TraceSource of the latest send, so it is null until something has been sent.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Log;
using Draberix.Framework.Log.Properties;
using Draberix.Framework.Handling.Properties;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Wraps a tracelog to provide exception logging
    /// </summary>
    public class ExceptionLogger
    {
        #region Members

        private TraceSource trace;
        private HandlerOutput _outputs;
        private IBaseConnection _conn;
        private ExceptionSetting _settings;
        private LoggingSetting _loggingSettings;
        
        public AssemblyLogEntry LastWroteLog
        {
            get 
            {
                if (trace != null)
                    return trace.LastWroteLog;

                return null;
            }
        }
	
        #endregion Members

        #region Properties

        /// <summary>
        /// A new value is used by later CreateLogEntry calls but does not change _loggingSettings,
        /// which was fixed in the constructor.
        /// </summary>
        public ExceptionSetting Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
        #endregion Properties

        #region Constructor

        public ExceptionLogger(ExceptionSetting settings, IBaseConnection conn, HandlerOutput outputs)
        {
            _settings = settings;
            // This is the same object as _settings.LOG_SETTINGS, so the changes below also show in
            // the ExceptionSetting it came from.
            _loggingSettings = _settings.LOG_SETTINGS;

            Draberix.Framework.Log.Globals.Settings.CopyInstance(_loggingSettings);
            // These two values come from the exception settings and are applied after
            // CopyInstance, so they are the ones left in the logging settings.
            _loggingSettings.CREATE_LOG_BY_DATE = _settings.CREATE_LOG_BY_DATE;
            _loggingSettings.LOG_EVENT_FILE_DIRECTORY = _settings.LOG_FILE_DIRECTORY;
            
            _conn = conn;

            // Checked after the settings work, so a null settings argument throws
            // NullReferenceException first.
            if (outputs == null)
                throw new ArgumentNullException("outputs");

            _outputs = outputs;
        }

        #endregion Constructor

        #region GExceptionLogger methods

        public void LogException(UIException exception, string category)
        {
            LogException(exception, category, null, _outputs); 
        }

        public void LogException(UIException exception, string category, string message)
        {
            LogException(exception, category, message, _outputs);
        }

        #endregion ExceptionLogger methods

        #region Private LogException methods

        private AssemblyLogEntry CreateLogEntry(UIException exception, string message)
        {
            // Requires an inner exception, since a null one throws NullReferenceException.
            // TargetSite is null for an exception that was never thrown, and then no entry is
            // made.
            MethodBase caller = exception.InnerException.TargetSite;

            if (caller != null)
            {
                Assembly ass = _settings.ENTRY_ASSEMBLY;
                AssemblyLogEntry log = HandlingFactory.CreateExceptionEntry(ass, caller, _settings);
                log.Message = exception.InnerException.Message;

                if (message != null)
                {   
                    // The caller's text is appended after a space, e.g. inner message "Timeout"
                    // and message "Retry later" give "Timeout Retry later".
                    log.Message = log.Message +" "+  message;
                }

                log.StackTrace = exception.InnerException.StackTrace; //Constructor AssemblyLogEntry set a new StackTrace, but I want the exception original
                
                return log;
            }

            return null;
        }

        public void LogException(UIException exception, string category, string message, HandlerOutput outputs)
        {
            if (outputs == null)
                throw new ArgumentNullException("outputs");

            AssemblyLogEntry log = CreateLogEntry(exception, message);

            // A null entry means nothing is sent and LastWroteLog keeps its previous value.
            if (log != null)
            {
                log.Category = category;
                log.RequestedUrl = exception.RequestedUrl;
                log.OrganizationID = exception.OrganizationID;
                log.BrowserName = exception.BrowserName;
                log.UserID = exception.UserID;

                LogExceptionEntry(log, outputs);
            }
        }

        public void LogExceptionEntry(AssemblyLogEntry log)
        {
            LogExceptionEntry(log, _outputs);
        }

        public void LogExceptionEntry(AssemblyLogEntry log, HandlerOutput outputs)
        {
            if (outputs == null)
                throw new ArgumentNullException("outputs");

            // A new TraceSource is built on each send from the stored logging settings and
            // connection.
            this.trace = new TraceSource(_loggingSettings, _conn);
            
            // The four flags are passed in the order database, text file, XML file, Windows.
            trace.SendLog(log, outputs.WriteInDatabase, outputs.WriteInTextFile, outputs.WriteInXmlFile, outputs.WriteInWindows);
        }

        #endregion Private LogException methods

    }
}
