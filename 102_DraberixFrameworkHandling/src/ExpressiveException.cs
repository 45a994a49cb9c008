/*
 * Exception that carries a message chosen by the caller while reporting the diagnostic details of
 * the exception it wraps. Data, HelpLink, Source, StackTrace and TargetSite forward to
 * InnerException and give null when there is none, where the setters do nothing; Message stays its
 * own. CreateLogEntry builds a log entry that pairs that message with the inner exception's method
 * and stack trace.
 */
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Draberix.Framework.Handling
{
    [Serializable]
    public class ExpressiveException : Exception
    {
        /// <summary>
        /// Returns null, not an empty dictionary, when there is no inner exception.
        /// </summary>
        public override System.Collections.IDictionary Data
        {
            get
            {
                if (InnerException != null)
                    return InnerException.Data;
                return null;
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
                return base.Message;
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

        /// <summary>
        /// Declares a new property that hides Exception.TargetSite instead of overriding it, so
        /// code reading it through an Exception-typed reference gets the base value, not the inner
        /// exception's.
        /// </summary>
        public MethodBase TargetSite
        {
            get
            {
                if (InnerException != null)
                    return InnerException.TargetSite;
                return null;
            }
        }

        public ExpressiveException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public override Exception GetBaseException()
        {
            return base.GetBaseException();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public AssemblyLogEntry CreateLogEntry(ExceptionSetting settings)
        {
            // Returns null when there is no inner exception or the inner one was never thrown,
            // since TargetSite is then null.
            if (TargetSite != null)
            {
                Assembly ass = settings.ENTRY_ASSEMBLY;
                AssemblyLogEntry log = HandlingFactory.CreateExceptionEntry(ass, TargetSite, settings);
                // The message is the handler's text, while the stack trace is the inner
                // exception's.
                log.Message = Message;
                log.StackTrace = StackTrace; //Constructor AssemblyLogEntry set a new StackTrace, but I want the exception original
                return log;
            }

            return null;
        }
    }
}
