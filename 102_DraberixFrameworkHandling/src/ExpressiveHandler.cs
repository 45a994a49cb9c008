/*
 * Logs a UIException and returns a new ExpressiveException that pairs a message for the caller
 * with the original inner exception. It records the outcome in LastHandledException and
 * LastHandledLogEntry. The message defaults to the configured SECURE_MESSAGE and is replaced by
 * any non-empty message passed in. When logging or wrapping throws, the call returns false with an
 * UnhandledException.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using Draberix.Framework.Log.Properties;
using System;

namespace Draberix.Framework.Handling
{
    public class ExpressiveHandler : IHandler
    {
        #region Members

        protected ExceptionLogger Logger { get; set; }

        #endregion Members
        
        #region Interfaces Properties
        
        private ExceptionSetting settings;

        public ExceptionSetting Settings
        {
            get { return settings; }
            // Only the field changes; the logger built in the constructor keeps the settings
            // object it was given.
            set { this.settings = value; }
        }

        public string Message { get; set; }
        public string Category { get; set; }
        public int Priority { get; set; }
        public Exception LastHandledException { get; set; }
        public AssemblyLogEntry LastHandledLogEntry { get; set; }

        public IBaseConnection Connection { get; set; }
        #endregion Interfaces Properties

        #region Constructor

        public ExpressiveHandler(IBaseConnection conn, HandlerOutput outputs)
        {
            Connection = conn ;
            settings = new ExceptionSetting();
            Globals.Settings.CopyInstance(settings);
            this.Category = settings.CATEGORY;
            // The fallback text used when Handle gets a null or empty message.
            this.Message = settings.SECURE_MESSAGE;
            if (outputs == null)
                outputs = new HandlerOutput();
            Logger = new ExceptionLogger(Settings, conn, outputs);
        }

        #endregion Constructor
        
        #region Interface Methods

        public void Handle(UIException exception)
        {
            // The null argument selects the string overload, so the handler falls back to Message.
            Handle(exception, null);
        }

        public void Handle(UIException exception, string message)
        {
            Exception newException = null;
            Handle(exception, message, out newException);
        }

        public bool Handle(UIException exception, out Exception newException)
        {
            return Handle(exception, null, out newException);
        }

        public bool Handle(UIException exception, string message, out Exception newException)
        {
            bool handled = true;
            newException = null;
            this.LastHandledException = null;
            this.LastHandledLogEntry = null;

            string msg = Message;
            try
            {
                if(!string.IsNullOrEmpty(message))
                    msg = message;

                // The same msg is appended to the logged message and used as the
                // ExpressiveException's message.
                Logger.LogException(exception, Category, msg);
                ExpressiveException newExpressiveException = new ExpressiveException(msg, exception.InnerException);
                newException = newExpressiveException;
                // The entry is built from the ExpressiveException, so it carries msg and the inner
                // exception's stack trace; it is null when the inner exception has no TargetSite.
                LastHandledLogEntry = newExpressiveException.CreateLogEntry(settings);
            }
            
            catch (Exception unknowException)
            {
                handled = false;
                UnhandledException newUnhandledException = new UnhandledException(unknowException);
                // The report starts with UnhandledException's default text, then a blank line and
                // the text of the error that interrupted handling.
                string unhandledMessage = newUnhandledException.Message + Environment.NewLine + Environment.NewLine
                                          + unknowException.Message;
                newUnhandledException.SetMessage(unhandledMessage);
                newException = newUnhandledException;
                LastHandledLogEntry = newUnhandledException.CreateLogEntry(settings);
            }

            this.LastHandledException = newException;
            return handled;
        }

        #endregion Interface Methods
    }
}
