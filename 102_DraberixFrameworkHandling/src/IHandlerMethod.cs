/*
 * The four Handle overloads of one handler; ExceptionHandler calls only the one taking a message
 * and an out exception.
 */
using System;

namespace Draberix.Framework.Handling
{
    public interface IHandlerMethod
    {
        void Handle(UIException exception);

        void Handle(UIException exception, string message);

        bool Handle(UIException exception, out Exception newException);

        bool Handle(UIException exception, string message, out Exception newException);
    }
}
