/*
 * Creates the base log entry for an exception: an AssemblyLogEntry for the given assembly and
 * method, with Error severity and the settings' CATEGORY, which ExceptionLogger later overwrites
 * with the handler's category.
 */
using System.Reflection;
using Draberix.Framework.Handling.Properties;
using Draberix.Framework.Log;

namespace Draberix.Framework.Handling
{
    public static class HandlingFactory
    {
        public static AssemblyLogEntry CreateExceptionEntry(Assembly ass, MethodBase caller, ExceptionSetting settings)
        {
            AssemblyLogEntry newEntry = new AssemblyLogEntry(ass, caller);
            newEntry.Category = settings.CATEGORY;
            newEntry.Severity = TraceLogEventType.Error;
            return newEntry;
        }
    }
}
