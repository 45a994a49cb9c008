using System;
using System.Runtime.Serialization;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Exception that represents a secure message.
    /// </summary>
    [Serializable]
    public class SecureException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the SecureException class.
        /// </summary>
        /// <param name="message">Message of the exception.</param>
        public SecureException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SecureException class.
        /// </summary>
        public SecureException()
            : base("not defined secure message")
        {
        }

        /// <summary>
        /// Gets the Exception class instance.
        /// </summary>
        /// <returns>Returns a the current Exception class instance.</returns>
        public override Exception GetBaseException()
        {
            return base.GetBaseException();
        }

        /// <summary>
        /// Publish the exception to serializer.
        /// </summary>
        /// <param name="info">SerializationInfo object instance.</param>
        /// <param name="context">StreamingContext object instance.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The class adds no fields of its own, so the base call captures all of its state.
            base.GetObjectData(info, context);
        }
    }
}
