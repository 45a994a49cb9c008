/*
 * The exception returned when handling fails. Its Message comes from a private field that starts
 * with a fixed default and changes only through SetMessage, so the text given to a constructor is
 * not what Message returns. Data, HelpLink, Source, StackTrace and TargetSite forward to the inner
 * exception when there is one. CreateLogEntry turns the exception into a log entry when a
 * TargetSite is available.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Draberix.Framework.Log;
using Draberix.Framework.Handling.Properties;

namespace Draberix.Framework.Handling
{
    [Serializable]
    public class UnhandledException : Exception
    {
        /// <summary>
        /// Handlers build their reports on this default, e.g. the default text, a blank line, then
        /// the message of the error that stopped handling.
        /// </summary>
        private string message = "An exception was not successfully handled.";
        
        public override System.Collections.IDictionary Data
        {
            get
            {
                if (InnerException != null)
                    return InnerException.Data;
                // Unlike UIException and ExpressiveException, this falls back to the base
                // dictionary instead of returning null.
                return base.Data;
            }
        }

        public override string HelpLink
        {
            get
            {
                if (InnerException != null)
                    return InnerException.HelpLink;
                return null;
            }
            set
            {
                if (InnerException != null)
                    InnerException.HelpLink = value;
            }
        }

        public override string Message
        {
            get
            {
                return message;
            }
        }

        public override string Source
        {
            get
            {
                if (InnerException != null)
                    return InnerException.Source;
                return null;
            }
            set
            {
                if (InnerException != null)
                    InnerException.Source = value;
            }
        }

        public override string StackTrace
        {
            get
            {
                if (InnerException != null)
                    return InnerException.StackTrace;
                return null;
            }
        }

        public MethodBase TargetSite
        {
            get
            {
                if (InnerException != null)
                    return InnerException.TargetSite;
                return null;
            }
        }

        /// <summary>
        /// The base message passed here is stored by Exception but hidden by the Message override.
        /// </summary>
        public UnhandledException():base("not defined unhandled message")
        {
        }

        public UnhandledException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// With no inner exception, Source, StackTrace and TargetSite all return null.
        /// </summary>
        public UnhandledException(Exception innerException)
            : base(null, innerException)
        {
        }

        public UnhandledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Replaces the text that Message returns; the base exception message is left as it was.
        /// </summary>
        public void SetMessage(string value)
        {
            this.message = value;
        }

        /// <summary>
        /// Returns null unless the inner exception exists and has a TargetSite; the entry's Message
        /// is the current field value, including any SetMessage change.
        /// </summary>
        public AssemblyLogEntry CreateLogEntry(ExceptionSetting settings)
        {
            if (TargetSite != null)
            {
                Assembly ass = settings.ENTRY_ASSEMBLY;
                AssemblyLogEntry log = HandlingFactory.CreateExceptionEntry(ass, TargetSite, settings);
                log.Message = Message;
                log.StackTrace = StackTrace; //Constructor AssemblyLogEntry set a new StackTrace, but I want the exception original
                return log;
            }

            return null;
        }
    }
}
