/*
 * Logs a UIException but returns to the caller a SecureException that holds only a message, so the
 * original exception is not passed on. The message is the configured SECURE_MESSAGE unless a
 * non-empty one is given, and it is also appended to the logged entry. On success
 * LastHandledLogEntry stays null. If logging throws, the result is false with an
 * UnhandledException wrapping the SecureException.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using Draberix.Framework.Log.Properties;
using System;

namespace Draberix.Framework.Handling
{
    public class SecureHandler : IHandler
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

        public SecureHandler(IBaseConnection conn, HandlerOutput outputs)
        {
            Connection =  conn;
            settings = new ExceptionSetting();
            Globals.Settings.CopyInstance(settings);
            this.Category = settings.CATEGORY;
            this.Message = settings.SECURE_MESSAGE;
            if (outputs == null)
                outputs = new HandlerOutput();
            Logger = new ExceptionLogger(Settings, conn, outputs);
        }

        #endregion Constructor

        #region Interface Methods

        public void Handle(UIException exception)
        {
            // The configured CATEGORY text is passed as the message, so it replaces SECURE_MESSAGE
            // in both the log and the returned exception.
            Handle(exception, this.settings.CATEGORY);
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
            if (!string.IsNullOrEmpty(message))
                msg = message;

            // Built before the try so that the catch block can wrap it.
            SecureException newSecureException = new SecureException(msg);
            try
            {
                Logger.LogException(exception, Category, msg);
                newException = newSecureException;
                // No entry is exposed on success, even though LogException may have written one.
                this.LastHandledLogEntry = null;
            }
            catch 
            {
                handled = false;
                // The logging error itself is not kept: the UnhandledException wraps the
                // SecureException, and its message ends with the secure text, not with the
                // failure's text.
                UnhandledException newUnhandledException = new UnhandledException(newSecureException);
                string unhandledMessage = newUnhandledException.Message + Environment.NewLine + Environment.NewLine
                                          + newSecureException.Message;
                newUnhandledException.SetMessage(unhandledMessage);
                newException = newUnhandledException;
                // The SecureException was created here and never thrown, so its TargetSite is null
                // and CreateLogEntry returns null.
                LastHandledLogEntry = newUnhandledException.CreateLogEntry(settings);
            }

            this.LastHandledException = newException;
            return handled;
        }

        #endregion Interface Methods

    }
}
