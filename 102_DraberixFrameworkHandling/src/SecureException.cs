/*
 * Exception carrying only a message for the caller and no inner exception, so the original error's
 * details are not passed on. Without a message argument it uses a fixed placeholder text.
 */
using System;
using System.Runtime.Serialization;

namespace Draberix.Framework.Handling
{
    [Serializable]
    public class SecureException : Exception
    {
        public SecureException(string message) : base(message)
        {

        }
        public SecureException() : base("not defined secure message")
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
