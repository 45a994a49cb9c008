using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Draberix.Framework.Log;
using Draberix.Framework.Handling.Properties;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Represents the error that occurs when no other part of the Draberix Handling or non-draberix code can successfully handle an
    /// exception.
    /// </summary>
    [Serializable]
	public class UnhandledException : Exception
	{
        /// <summary>
        /// The message is kept in this field, not in the base class, so Message ignores any message
        /// passed to a constructor. SetMessage is the only way to change it.
        /// </summary>
        private string message = "An exception was not successfully handled.";

        /// <summary>
        /// Initializes a new instance of the UnhandledException class.
        /// </summary>
        public UnhandledException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UnhandledException class.
        /// </summary>
        /// <param name="message">Message of the exception.</param>
        public UnhandledException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UnhandledException class.
        /// </summary>
        /// <param name="innerException">Exception to be the inner exception of this one.</param>
        public UnhandledException(Exception innerException)
            : base(null, innerException)
		{	
		}

        /// <summary>
        /// Initializes a new instance of the UnhandledException class.
        /// </summary>
        /// <param name="message">Message of the exception.</param>
        /// <param name="innerException">Exception to be the inner exception of this one.</param>
        public UnhandledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Gets a collection of key/value pairs that provide additional user-defined information about the
        /// exception.
        /// </summary>
        public override IDictionary Data
        {
            // Data, HelpLink, Source and StackTrace all come from the inner exception. Without
            // one, Data is the exception's own and the others return null or do nothing.
            get
            {
                if (this.InnerException != null)
                    return this.InnerException.Data;

                return base.Data;
            }
        }

        /// <summary>
        /// Gets or sets a link to the help file associated with this exception.
        /// </summary>
        public override string HelpLink
        {
            get
            {
                if (this.InnerException != null)
                    return this.InnerException.HelpLink;
                return null;
            }
            set
            {
                if (this.InnerException != null)
                    this.InnerException.HelpLink = value;
            }
        }

        /// <summary>
        /// Gets a message describing the current exception.
        /// </summary>
		public override string Message 
		{
			get 
			{
                return message;
			}
		}

        /// <summary>
        /// Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        public override string Source
        {
            get
            {
                if (this.InnerException != null)
                    return this.InnerException.Source;
                return null;
            }
            set
            {
                if (this.InnerException != null)
                    this.InnerException.Source = value;
            }
        }

        /// <summary>
        /// Gets a string representation of the immediate frames on the call stack.
        /// </summary>
        public override string StackTrace
        {
            get
            {
                if (this.InnerException != null)
                    return this.InnerException.StackTrace;
                return null;
            }
        }

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        public MethodBase TargetSite
        {
            // This hides Exception.TargetSite rather than overriding it. Code holding the object
            // as Exception sees the base property instead.
            get
            {
                if (this.InnerException != null)
                    return this.InnerException.TargetSite;

                return null;
            }
        }

        /// <summary>
        /// Set a new message to the exception.
        /// </summary>
        /// <param name="value">Message of the exception.</param>
        public void SetMessage(string value)
        {
            this.message = value;
        }

        /// <summary>
        /// Creates a log entry from an exception settings.
        /// </summary>
        /// <param name="settings">Exception settings instance.</param>
        /// <returns>An AssemblyLogEntry log entry instance.</returns>
        public AssemblyLogEntry CreateLogEntry(ExceptionSetting settings)
        {
            // Uses the inner exception's target site. Without a thrown inner exception, no entry
            // is created and null is returned.
            if (this.TargetSite != null)
            {
                var calledMethod = settings.ENTRY_ASSEMBLY;
                var entry = HandlingFactory.CreateExceptionEntry(calledMethod, this.TargetSite, settings);

                entry.Message = this.Message;
                entry.StackTrace = this.StackTrace;

                return entry;
            }

            return null;
        }
	}
}
