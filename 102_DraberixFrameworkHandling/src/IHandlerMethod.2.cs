using System;
using Draberix.Framework.Handling.Properties;

namespace Draberix.Framework.Handling
{
   /// <summary>
   /// Summary description for IHandler.
   /// </summary>
   public interface IHandlerMethod
   {
      /// <summary>
      /// Handles the exception using the handler that is based the default policy(blank).
      /// NOTE: This method does not return an Exception.
      /// </summary>
      /// <param name="exception">Exception to be handled.</param>
      void Handle(Exception exception);

      ///<summary>
      ///Handles the exception using the handler that is based the default policy(blank).
      ///</summary>
      ///<param name="exception">Exception to be handled.</param>
      ///<param name="message"></param>
      void Handle(Exception exception, string message);

      /// <summary>
      /// Handles the exception using the handler that is based the default policy(blank).
      /// NOTE: This method does returns an Exception.
      /// </summary>
      /// <param name="exception">Exception to be handled.</param>
      /// <param name="newException">Returning new Exception instance create by the handler.</param>
      bool Handle(Exception exception, out Exception newException);

      ///<summary>
      ///Handles the exception using the handler that is based the default policy(blank).
      ///</summary>
      ///<param name="exception">Exception to be handled.</param>
      ///<param name="message"></param>
      ///<param name="newException">Returning new Exception instance create by the handler.</param>
      bool Handle(Exception exception, string message, out Exception newException);
   }
}
