using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Draberix.Framework.Windows.Management
{
    /// <summary>
    /// Releases memory held by the process: a full garbage collection, then, on Windows, a trim
    /// of the working set.
    /// </summary>
    public static class MemoryManagement
    {
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);

        public static void FlushMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, (IntPtr)(-1), (IntPtr)(-1));
        }
    }
}
