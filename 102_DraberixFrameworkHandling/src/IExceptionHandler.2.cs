using System;
namespace Draberix.Framework.Handling
{
   /// <summary>
   /// Defines a class/handler that handles exceptions based on a pre-defined configuration.
   /// </summary>
   public interface IExceptionHandler
   {
      /// <summary>
      /// Handles the exception using the handler that is based the default policy(blank).
      /// NOTE: This method does not return an Exception.
      /// </summary>
      /// <param name="exception">Exception to be handled.</param>
      void Handle(Exception exception);

      /// <summary>
      /// Handles the exception using the handler that is based on the specified policy.
      /// NOTE: This method does not return an Exception.
      /// </summary>
      /// <param name="exception">Exception to be handled.</param>
      /// <param name="policy">Policy to be used for handling.</param>
      void Handle(Exception exception, string policy);

      /// <summary>
      /// Handles the exception using the handler that is based on the specified policy.
      /// NOTE: This method does not return an Exception.
      /// </summary>
      /// <param name="exception">Exception to be handled.</param>
      /// <param name="policy">Policy to be used for handling.</param>
      /// <param name="message">Exception message to be set.</param>
      void Handle(Exception exception, string policy, string message);

      /// <summary>
      /// Handles the exception using the handler that is based the default policy(blank).
      /// NOTE: This method does returns an Exception.
      /// </summary>
      /// <param name="exception">Exception to be handled.</param>
      /// <param name="newException">Returning new Exception instance create by the handler.</param>
      bool Handle(Exception exception, out Exception newException);

      /// <summary>
      /// Handles the exception using the handler that is based on the specified policy.
      /// NOTE: This method does not return an Exception.
      /// </summary>
      /// <param name="exception">Exception to be handled.</param>
      /// <param name="policy">Policy to be used for handling.</param>
      /// <param name="newException">Returning new Exception instance create by the handler.</param>
      bool Handle(Exception exception, string policy, out Exception newException);

      /// <summary>
      /// Handles the exception using the handler that is based on the specified policy.
      /// NOTE: This method does not return an Exception.
      /// </summary>
      /// <param name="exception">Exception to be handled.</param>
      /// <param name="policy">Policy to be used for handling.</param>
      /// <param name="message">Exception message to be set.</param>
      /// <param name="newException">Returning new Exception instance create by the handler.</param>
      bool Handle(Exception exception, string policy, string message, out Exception newException);
   }
}
