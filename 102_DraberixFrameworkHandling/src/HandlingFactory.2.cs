using System.Reflection;
using Draberix.Framework.Log;
using Draberix.Framework.Log.Properties;
using Draberix.Framework.Handling.Properties;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Create handling util methods.
    /// </summary>
    public static class HandlingFactory
    {
        /// <summary>
        /// Method to create an exception entry.
        /// </summary>
        /// <param name="ass">Assembly caller of the exception.</param>
        /// <param name="caller">MethodBase instance caller of the exception.</param>
        /// <param name="settings">ExceptionSetting instance.</param>
        /// <returns>Returns an AssemblyLogEntry log entry.</returns>
        public static AssemblyLogEntry CreateExceptionEntry(Assembly ass, MethodBase caller, ExceptionSetting settings)
        {
            // Every entry gets Critical severity and the category from the settings. Callers may
            // replace the category afterwards, as ExceptionLogger does.
            AssemblyLogEntry entry = new AssemblyLogEntry(ass, caller);
            entry.Category = settings.CATEGORY;
            entry.Severity = TraceLogEventType.Critical;

            return entry;
        }
	}
}
