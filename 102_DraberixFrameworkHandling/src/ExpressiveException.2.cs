using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Draberix.Framework.Log;
using Draberix.Framework.Handling.Properties;
using System.Reflection;

namespace Draberix.Framework.Handling
{
   [Serializable]
   public class ExpressiveException : Exception 
   {
      /// <summary>
      /// Data belongs to the inner exception, so entries added here land on the original error;
      /// with no inner exception this returns null instead of an empty dictionary.
      /// </summary>
      public override IDictionary Data
      {
         get
         {
            if (InnerException != null)
               return InnerException.Data;
            else
               return null;
         }
      }

      public override string HelpLink
      {
         get
         {
            if (InnerException != null)
               return InnerException.HelpLink;
            else
               return null;
         }
         // Writes go to the inner exception; with no inner exception the value is dropped and the
         // getter keeps returning null.
         set
         {
            if (InnerException != null)
               InnerException.HelpLink = value;
         }
      }

      //
      // Zusammenfassung:
      //     Gets a message that describes the current exception.
      //
      // Rückgabewerte:
      //     The error message that explains the reason for the exception, or an empty string
      //     ("") if no error message was supplied.
      public override string Message
      {
         get
         {
            return base.Message;
         }
      }

      //
      // Zusammenfassung:
      //     Gets or sets the name of the application or the object that causes the error.
      //
      // Rückgabewerte:
      //     The name of the application or the object that causes the error.
      public override string Source
      {
         get
         {
            if (InnerException != null)
               return InnerException.Source;
            else
               return null;
         }
         set
         {
            if (InnerException != null)
               InnerException.Source = value;
         }
      }
      //
      // Zusammenfassung:
      //     Gets a string representation of the immediate frames on the call stack.
      //
      // Rückgabewerte:
      //     A string that describes the immediate frames of the call stack.
      public override string StackTrace
      {
         // Reports where the original error was thrown, not where this wrapper was thrown.
         get
         {
            if (InnerException != null)
               return InnerException.StackTrace;
            else
               return null;
         }
      }
      //
      // Zusammenfassung:
      //     Gets the method that throws the current exception.
      //
      // Rückgabewerte:
      //     The System.Reflection.MethodBase that threw the current exception.
      //
      // Ausnahmen:
      //   System.Security.SecurityException:
      //     The caller does not have the required reflection permission.
      public MethodBase TargetSite
      {
         // Hides the base TargetSite with the inner exception's method, so a call through an
         // Exception reference still gets the base value.
         get
         {
            if (InnerException != null)
               return InnerException.TargetSite;
            else
               return null;
         }
      }


      public ExpressiveException(string message, Exception innerException) : base(message, innerException) { }

      public override Exception GetBaseException()
      {
         return base.GetBaseException();
      }

      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         base.GetObjectData(info, context);
      }

      /// <summary>
      /// Builds a log entry only when the wrapped exception has a throwing method; without an inner
      /// exception, or when TargetSite is null, the result is null.
      /// </summary>
      public AssemblyLogEntry CreateLogEntry(ExceptionSetting settings)
      {
         if (TargetSite != null)
         {
            // The log entry is attributed to the entry assembly held in the settings, not to the
            // assembly that threw.
            var assembly = settings.ENTRY_ASSEMBLY;

            AssemblyLogEntry entry = HandlingFactory.CreateExceptionEntry(assembly, TargetSite, settings);
            // Message comes from this wrapper, while the stack trace comes from the inner
            // exception.
            entry.Message = Message;
            entry.StackTrace = StackTrace;

            return entry;
         }
         else
            return null;
      }
   }
}
