/*
 * Holds process-wide static slots for the exception handler and the IIS ServerManager.
 * SetupHandler's constructor fills Handler, and ServerManager must be assigned before
 * RemoveWebApplication runs.
 */
using Microsoft.Web.Administration;
using Draberix.Framework.Handling;

namespace Draberix.Framework.Setup
{
    /// <summary>
    /// Global vars and objects
    /// </summary> 
    public static class Globals
    {
        private static ExceptionHandler handler;
        public static ExceptionHandler Handler { get { return Globals.handler; } set { Globals.handler = value; } }        
        
        private static ServerManager serverManager;
        public static ServerManager ServerManager { get { return Globals.serverManager; } set { Globals.serverManager = value; } }
    }
}
