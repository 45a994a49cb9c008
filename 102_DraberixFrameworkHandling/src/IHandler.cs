/*
 * State a single handler exposes to its dispatcher: shared settings, a Priority that
 * ExceptionHandler sorts in ascending order, and the exception and log entry from its latest
 * Handle call.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;
using System;

namespace Draberix.Framework.Handling
{
    public interface IHandler : IHandlerMethod
    {
        ExceptionSetting Settings { get; set; }
        string Category { get; set; }
        int Priority { get; set; }
        Exception LastHandledException { get; set; }
        AssemblyLogEntry LastHandledLogEntry { get; }
        IBaseConnection Connection { get; set; }
    }
}
