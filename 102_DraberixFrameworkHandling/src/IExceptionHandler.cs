/*
 * Contract for a dispatcher that sends exceptions to handlers by policy. The six UIException
 * overloads are mirrored by six that take a plain Exception. The bool forms report whether
 * handling succeeded and give back a replacement exception; in ExceptionHandler, forms without a
 * policy use Settings.POLICY.
 */
using System;

namespace Draberix.Framework.Handling
{
    public interface IExceptionHandler
    {
        void Handle(UIException exception);
        
        void Handle(UIException exception, string policy);
        
        void Handle(UIException exception, string policy, string message);
        
        bool Handle(UIException exception,out Exception newException);
        
        bool Handle(UIException exception, string policy, out Exception newException);

        bool Handle(UIException exception, string policy, string message, out Exception newException);

        void Handle(Exception exception);

        void Handle(Exception exception, string policy);

        void Handle(Exception exception, string policy, string message);

        bool Handle(Exception exception, out Exception newException);

        bool Handle(Exception exception, string policy, out Exception newException);

        bool Handle(Exception exception, string policy, string message, out Exception newException);
    }
}
