using System;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using Draberix.Framework.Data;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// SecureHandler class to handle an exception with secure features.
    /// </summary>
    public class SecureHandler : IHandler, IHandlerMethod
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
        /// Initializes a new instance of SecureHandler class.
        /// </summary>
        /// <param name="conn">IBaseConnection object instance.</param>
        /// <param name="outputs">HandlerOutput parameter it self.</param>
        public SecureHandler(IBaseConnection conn, HandlerOutput outputs)
        {
            Connection = conn;

            settings = new ExceptionSetting();
            Globals.Settings.CopyInstance(settings);

            Category = settings.CATEGORY;
            // SECURE_MESSAGE is the default message for end users. A non-empty message argument
            // replaces it.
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
            // The category is passed as the message, so it replaces the secure message for this
            // call.
            Handle(exception, settings.CATEGORY);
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

            string logMessage = Message;
            if (!string.IsNullOrEmpty(message))
                logMessage = message;

            // Created before logging so the same object is returned on success and wrapped on
            // failure.
            SecureException secureException = new SecureException(logMessage);

            try
            {
                //Defines the logEntry operation
                Logger.LogException(exception, Category, logMessage);
                
                //Instantiates a new exception for the exception to be throwed
                newException = secureException;
                // No entry is kept on success, so the logged details are not readable through this
                // handler.
                LastHandledLogEntry = null;
            }
            catch
            {
                // Even on failure the original exception is not exposed; the result wraps only the
                // secure message.
                returnValue = false;
                UnhandledException unHandledException = new UnhandledException(secureException);
                string unHandledMessage = unHandledException.Message + Environment.NewLine + Environment.NewLine + secureException.Message;
                unHandledException.SetMessage(unHandledMessage);

                newException = unHandledException;
                // The secure exception was never thrown, so it has no target site and this gives
                // null.
                LastHandledLogEntry = unHandledException.CreateLogEntry(settings);
            }

            LastHandledException = newException;

            return returnValue;
        }
    }
}
