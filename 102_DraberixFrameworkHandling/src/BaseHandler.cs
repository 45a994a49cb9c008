/*
 * Logs a UIException through an ExceptionLogger and hands back the exception it wraps, keeping the
 * result of the latest call in LastHandledException and LastHandledLogEntry. The constructor
 * builds its own ExceptionSetting and logger. The shorter Handle overloads all lead into the
 * overload that takes a message and an out exception. If logging throws, the error does not
 * propagate; the call returns false with an UnhandledException.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using Draberix.Framework.Log.Properties;
using System;

namespace Draberix.Framework.Handling
{
    public class BaseHandler : IHandler
    {
        #region Members

        protected ExceptionLogger Logger { get; set; }
       
        
        #endregion Members
        
        #region Interfaces Properties
        
        private ExceptionSetting settings;
        /// <summary>
        /// Setting this also pushes the new object into the logger, so
        /// ExceptionHandler.AddHandlerPolicy can make this handler share one settings instance; the
        /// logger's logging settings stay those captured when it was constructed.
        /// </summary>
        public ExceptionSetting Settings
        {
            get { return settings; }
            set
            {
                this.settings = value;

                if (Logger != null)
                    Logger.Settings = value;
            }
        }
        
        public string Category { get; set; }
	
        public int Priority{ get; set; }
	
        public Exception LastHandledException { get; set; }
	
        public AssemblyLogEntry LastHandledLogEntry { get; set; }

        public IBaseConnection Connection { get; set; }
        #endregion Interfaces Properties

        #region Constructor

        public BaseHandler(IBaseConnection conn, HandlerOutput outputs)
        {
            Connection = conn;
            settings = new ExceptionSetting();
            Globals.Settings.CopyInstance(settings);
            // Category is read after the CopyInstance call, so it reflects whatever that call
            // leaves in settings.
            this.Category = settings.CATEGORY;
            
            // A null outputs becomes a HandlerOutput with all four flags false, because
            // ExceptionLogger throws ArgumentNullException on null.
            if (outputs == null)
                outputs = new HandlerOutput();
            Logger = new ExceptionLogger(Settings, conn, outputs);
        }

        #endregion Constructor

        #region Interface Methods
        
        public virtual void Handle(UIException exception)
        {
            // The configured CATEGORY text is passed as the message argument, so ExceptionLogger
            // appends it to the logged exception message.
            Handle(exception, this.settings.CATEGORY);
        }
        
        public virtual void Handle(UIException exception, string message)
        {
            Exception newException = null;
            Handle(exception, message, out newException);
        }

        
        public virtual bool Handle(UIException exception, out Exception newException)
        {
            return Handle(exception, null, out newException);
        }
        
        public virtual bool Handle(UIException exception, string message, out Exception newException)
        {
            bool handled = true;
            newException = null;
            this.LastHandledException = null;
            this.LastHandledLogEntry = null;

            string msg = message;
            try
            {
                if(!string.IsNullOrEmpty(message))
                    msg = message;

                Logger.LogException(exception, Category, msg); 
                // On success the caller gets the original exception that the UIException wraps,
                // not a new one.
                newException = exception.InnerException;
                // LastWroteLog reads the logger's most recent TraceSource, so when no entry was
                // sent for this exception it may be null or an entry from an earlier call.
                LastHandledLogEntry = Logger.LastWroteLog;
            }
            catch (Exception unknowException)
            {
                handled = false;
                UnhandledException newUnhandledException = new UnhandledException(unknowException);
                // Keeps UnhandledException's default text and adds the logging error after a blank
                // line, e.g. "An exception was not successfully handled." + two newlines +
                // "Timeout expired".
                string unhandledMessage = newUnhandledException.Message + Environment.NewLine + Environment.NewLine 
                                          + unknowException.Message;
                newUnhandledException.SetMessage(unhandledMessage);
                newException = newUnhandledException;
                LastHandledLogEntry = newUnhandledException.CreateLogEntry(settings);
            }

            // Assigned on both paths, so after a failed call it holds the UnhandledException.
            this.LastHandledException = newException;
            return handled;
        }

        #endregion Interface Methods
    }
}
