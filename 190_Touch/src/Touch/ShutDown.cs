/*
 * Thin wrapper over the Windows ExitWindowsEx call; ExitWin passes its flags and reason unchanged
 * and returns whether the request was accepted.
 */
using System.Runtime.InteropServices;

namespace Touch
{
    // Desliga o Windows (ExitWindowsEx do user32).
    public static class ShutDown
    {
        [System.Flags]
        public enum ExitWindows : uint
        {
            LogOff = 0x00,
            ShutDown = 0x01,
            Reboot = 0x02,
            Force = 0x04,
            PowerOff = 0x08
        }

        [System.Flags]
        public enum ShutdownReason : uint
        {
            FlagUserDefined = 0x40000000
        }

        /// <summary>
        /// SetLastError lets a caller read the failure code with Marshal.GetLastWin32Error after a
        /// false return.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ExitWindowsEx(ExitWindows uFlags, ShutdownReason dwReason);

        public static bool ExitWin(ExitWindows exitWindows, ShutdownReason reason)
        {
            return ExitWindowsEx(exitWindows, reason);
        }
    }

    public class NumPRILANO
    {
    }
}
