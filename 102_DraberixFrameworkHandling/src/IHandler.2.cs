using System;
using Draberix.Framework.Log;
using Draberix.Framework.Data;
using Draberix.Framework.Handling.Properties;
namespace Draberix.Framework.Handling
{
   /// <summary>
   /// Defines a class/hamdler that handles exceptions based on a pre-defined configuration.
   /// </summary>
   public interface IHandler : IHandlerMethod
   {
      ExceptionSetting Settings { get; set; }

      string Category { get; set; }

      int Priority { get; set; }

      /// <summary>
      /// Kept per handler, so concurrent handling on one instance overwrites it.
      /// </summary>
      Exception LastHandledException { get; set; }

      /// <summary>
      /// Read-only: the handler produces this entry itself.
      /// </summary>
      AssemblyLogEntry LastHandledLogEntry { get; }

      IBaseConnection Connection { get; set; }
   }
}
