using System;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using Draberix.Framework.Data;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// BaseHandler class to handle an exception with base simple features.
    /// </summary>
    public class BaseHandler : IHandler, IHandlerMethod
    {
        private ExceptionSetting settings;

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
                // Keeps the logger on the same settings object as the handler.
                if (Logger != null)
                    Logger.Settings = value;
            }
        }

        /// <summary>
        /// Gets or sets a ExceptionLogger instance.
        /// </summary>
        protected ExceptionLogger Logger { get; set; }

        /// <summary>
        /// Initializes a new instance of BaseHandler class.
        /// </summary>
        /// <param name="conn">IBaseConnection object instance.</param>
        /// <param name="outputs">HandlerOutput parameter it self.</param>
        public BaseHandler(IBaseConnection conn, HandlerOutput outputs)
        {
            Connection = conn;
            settings = new ExceptionSetting();
            // Each handler starts with its own settings filled from the global settings.
            // ExceptionHandler later replaces them through the Settings property.
            Globals.Settings.CopyInstance(settings);

            Category = settings.CATEGORY;

            // A null outputs becomes one with every destination off, because ExceptionLogger
            // rejects null.
            if (outputs == null) outputs = new HandlerOutput();
            Logger = new ExceptionLogger(Settings, conn, outputs);
        }

        /// <summary>
        /// Default Handle method.
        /// </summary>
        /// <param name="exception">Exception object instance.</param>
        public virtual void Handle(Exception exception)
        {
            // The category is passed as the message argument, so it is appended to the logged
            // message.
            Handle(exception, settings.CATEGORY);
        }

        /// <summary>
        /// Default Handle method with a custom message.
        /// </summary>
        /// <param name="exception">Exception object instance.</param>
        public virtual void Handle(Exception exception, string message)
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
        public virtual bool Handle(Exception exception, out Exception newException)
        {
            return Handle(exception, null, out newException);
        }

        /// <summary>
        /// Default Handle method that defines another exception it self.
        /// </summary>
        /// <param name="exception">Exception object instance.</param>
        /// <param name="newException">New exception object instance.</param>
        /// <returns>Returns a value assigined in true case of a successfull handling or false by a fail.</returns>
        public virtual bool Handle(Exception exception, string message, out Exception newException)
        {
            var returnValue = true;
            newException = null;
            // Cleared first so a failed call never leaves results from an earlier one.
            LastHandledException = null;
            LastHandledLogEntry = null;

            string logMessage = message;

            try
            {
                if (!string.IsNullOrEmpty(message))
                    logMessage = message;

                Logger.LogException(exception, Category, logMessage);
                // The original exception is passed back unchanged.
                newException = exception;
                LastHandledLogEntry = Logger.LastWroteLog;
            }
            catch (Exception ex)
            {
                returnValue = false;
                // A logging failure is wrapped as the fixed text, a blank line, then the logging
                // error's message. The original exception is not carried.
                UnhandledException unHandledException = new UnhandledException(ex);
                               
                string unHandledMessage = unHandledException.Message + Environment.NewLine + Environment.NewLine + ex.Message;
                unHandledException.SetMessage(unHandledMessage);

                newException = unHandledException;
                // This is null unless the logging error has a target site.
                LastHandledLogEntry = unHandledException.CreateLogEntry(settings);
            }

            LastHandledException = newException;

            return returnValue;
        }
    }
}
