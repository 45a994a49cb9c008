using System;
using System.Diagnostics;
using System.Threading;

namespace Draberix.Framework.Windows.Management
{
    /// <summary>
    /// Process, thread and machine facts for log entries. The GetSafe methods never throw: what
    /// cannot be read comes back as an empty string.
    /// </summary>
    public static class Hardware
    {
        private static string Safe(Func<string> read)
        {
            try
            {
                return read() ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string GetSafeProcessId() { return Safe(() => Process.GetCurrentProcess().Id.ToString()); }
        public static string GetSafeProcessName() { return Safe(() => Process.GetCurrentProcess().ProcessName); }
        public static string GetSafeThreadName() { return Safe(() => Thread.CurrentThread.Name); }
        public static string GetSafeThreadId() { return Safe(() => Thread.CurrentThread.ManagedThreadId.ToString()); }
        public static string GetSafeMachineName() { return Safe(() => Environment.MachineName); }
        public static string GetSafeUserName() { return Safe(() => Environment.UserName); }

        /// <summary>
        /// When the current session began: the start time of its earliest process still running.
        /// Null when no process start time can be read.
        /// </summary>
        public static DateTime? GetLastLoginToMachine()
        {
            DateTime? inicio = null;
            int sessao = Process.GetCurrentProcess().SessionId;
            foreach (var p in Process.GetProcesses())
            {
                try
                {
                    if (p.SessionId == sessao && (inicio == null || p.StartTime < inicio))
                        inicio = p.StartTime;
                }
                catch (Exception) { }
            }
            return inicio;
        }
    }
}
