/*
 * Wraps another exception and forwards its message, stack trace, source, help link and other
 * members to it. Members are hidden with new rather than overridden, so a caller holding an
 * Exception-typed reference sees the base Exception's own values. Only ToString is a true
 * override.
 */
using System;
using System.Text;

namespace Draberix.Framework.Log
{
    [Serializable]
    public class TraceSourceException : Exception
    {
        private Exception originalException = null;

        /// <summary>
        /// Wrapping a TraceSourceException takes the exception it holds instead, so nested wrapping
        /// collapses to a single level.
        /// </summary>
        public TraceSourceException(Exception exception)
        {
            if (exception is TraceSourceException)
                originalException = ((TraceSourceException)exception).originalException;
            else
                originalException = exception;
        }

        #region Overrides

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            // Example: wrapping an exception of type IOException whose message is "Disk full"
            // gives "IOException: Disk full" followed by a newline. The stack trace is left out.
            result.Append(originalException.GetType().Name);

            result.Append(": ");
            result.Append(Message);
            result.Append(Environment.NewLine);

            return result.ToString();
        }

        /// <summary>
        /// Delegates to the wrapped exception, so with default reference equality the result is
        /// true when obj is that exception, not this wrapper.
        /// </summary>
        public new bool Equals(object obj)
        {
            return originalException.Equals(obj);
        }

        public new Exception GetBaseException()
        {
            return originalException.GetBaseException();
        }

        public new int GetHashCode()
        {
            return originalException.GetHashCode();
        }

        public new void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            originalException.GetObjectData(info, context);
        }


        public new String HelpLink
        {
            get { return originalException.HelpLink; }
            set { originalException.HelpLink = value; }
        }

        public new Exception InnerException
        {
            get { return originalException.InnerException; }
        }

        public new String Message
        {
            get { return originalException.Message; }
        }

        public new String Source
        {
            get { return originalException.Source; }
            set { originalException.Source = value; }
        }

        public new String StackTrace
        {
            get { return originalException.StackTrace; }
        }

        public new System.Reflection.MethodBase TargetSite
        {
            get { return originalException.TargetSite; }
        }


        #endregion
    }
}
