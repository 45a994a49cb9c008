/*
 * Wraps an exception together with request context (browser, organization, requested URL, user
 * ID), which ExceptionLogger copies into each log entry. Data, HelpLink, Source, StackTrace and
 * TargetSite forward to the inner exception and give null without one, while Message is its own.
 * ExceptionLogger reads InnerException without a null check, so every UIException it logs needs
 * one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;

namespace Draberix.Framework.Handling
{
    [Serializable]
    public class UIException : Exception
    {
        /// <summary>
        /// Set by the code that builds the UIException; ExceptionLogger copies each one into the
        /// log entry field of the same name.
        /// </summary>
        public string BrowserName { get; set; }
        public string OrganizationID { get; set; }
        public string RequestedUrl { get; set; }
        public string UserID { get; set; }

        public override System.Collections.IDictionary Data
        {
            get
            {
                if(InnerException!= null)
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
        /// Hides Exception.TargetSite instead of overriding it, so only a UIException-typed
        /// reference gets the forwarded value.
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

        /// <summary>
        /// Reuses the inner exception's message; a null argument throws NullReferenceException
        /// before the base constructor runs.
        /// </summary>
        public UIException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        public UIException(string message, Exception innerException)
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
    }
}
