using System;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using Draberix.Framework.Data;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// ExpressiveHandler class to handle an exception with expressive features.
    /// </summary>
    public class ExpressiveHandler : IHandler, IHandlerMethod
    {
        private ExceptionSetting settings;

        /// <summary>
        /// Gets or sets the secure message for all handlings.
        /// </summary>
        public string Message { get; set; }

        public string Category { get; set; }

        public int Priority { get; set; }

        public Exception LastHandledException { get; set; }

        public AssemblyLogEntry LastHandledLogEntry { get; set; }

        public IBaseConnection Connection { get; set; }

        /// <summary>
        /// Gets or sets a ExceptionSettings instance.
        /// </summary>
        public ExceptionSetting Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }

        /// <summary>
        /// Gets or sets a ExceptionLogger instance.
        /// </summary>
        protected ExceptionLogger Logger { get; set; }

        /// <summary>
        /// Initializes a new instance of ExpressiveHandler class.
        /// </summary>
        /// <param name="conn">IBaseConnection object instance.</param>
        /// <param name="outputs">HandlerOutput parameter it self.</param>
        public ExpressiveHandler(IBaseConnection conn, HandlerOutput outputs)
        {
            Connection = conn;

            settings = new ExceptionSetting();
            Globals.Settings.CopyInstance(settings);

            Category = settings.CATEGORY;
            Message = settings.SECURE_MESSAGE;

            if (outputs == null) outputs = new HandlerOutput();
            Logger = new ExceptionLogger(Settings, conn, outputs);
        }

        /// <summary>
        /// Default Handle method.
        /// </summary>
        /// <param name="exception">Exception object instance.</param>
        public void Handle(Exception exception)
        {
            // Passing null makes the call fall back to the secure message.
            Handle(exception, null);
        }

        /// <summary>
        /// Default Handle method with a custom message.
        /// </summary>
        /// <param name="exception">Exception object instance.</param>
        public void Handle(Exception exception, string message)
        {
            Exception newException = null;
            Handle(exception, message, out newException);
        }

        /// <summary>
        /// Default Handle method that defines another exception it self.
        /// </summary>
        /// <param name="exception">Exception object instance.</param>
        /// <param name="newException">New exception object instance.</param>
        /// <returns>Returns a value assigined in true case of a successfull handling or false by a fail.</returns>
        public bool Handle(Exception exception, out Exception newException)
        {
            return Handle(exception, null, out newException);
        }

        /// <summary>
        /// Default Handle method that defines another exception it self.
        /// </summary>
        /// <param name="exception">Exception object instance.</param>
        /// <param name="newException">New exception object instance.</param>
        /// <returns>Returns a value assigined in true case of a successfull handling or false by a fail.</returns>
        public bool Handle(Exception exception, string message, out Exception newException)
        {
            var returnValue = true;
            newException = null;
            LastHandledException = null;
            LastHandledLogEntry = null;

            // Without a non-empty message, the secure message is used, as in SecureHandler.
            string logMessage = Message;

            try
            {
                if (!string.IsNullOrEmpty(message))
                    logMessage = message;


                //Defines the logEntry operation
                Logger.LogException(exception, Category, logMessage);

                //Instantiates a new exception for the exception to be throwed
                ExpressiveException expressiveException = new ExpressiveException(logMessage, exception);
                // The wrapper keeps the original exception as its inner exception, so its details
                // stay available to the caller.
                newException = expressiveException;
                LastHandledLogEntry = expressiveException.CreateLogEntry(settings);
            }
            catch(Exception ex)
            {
                returnValue = false;
                UnhandledException unHandledException = new UnhandledException(ex);

                // Wrapped the same way as in BaseHandler: the fixed text, a blank line, then the
                // error's message.
                string unHandledMessage = unHandledException.Message + Environment.NewLine + Environment.NewLine + ex.Message;
                unHandledException.SetMessage(unHandledMessage);

                newException = unHandledException;
                LastHandledLogEntry = unHandledException.CreateLogEntry(settings);
            }

            LastHandledException = newException;

            return returnValue;
        }
    }
}
