/*
 * Declares a managed entry point for a native report function via P/Invoke.
 */
using System.Runtime.InteropServices;



namespace Draberix.Report

{
    public static class AdoWebReport
    {
        /// <summary>
        /// The DLL is loaded on first call, which throws if it cannot be found.
        /// </summary>
        [DllImport("AdoWebreport.dll")]

        public static extern string ExecuteReport(int hnd, string ArwFile, string Arguments);
    }
}
