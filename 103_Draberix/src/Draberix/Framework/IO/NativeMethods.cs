/*
 * Declares P/Invoke entry points into the Windows kernel32 library for opening a file with the
 * ANSI CreateFileA call and for closing the handle it returns.
 */
using System.Runtime.InteropServices;

namespace Draberix.Framework.IO
{
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll")]
        public static extern uint CreateFileA(
            string lpFileName,
            uint dwDesiredAccess,
            uint dwShareMode,
            uint lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            uint hTemplateFile
            );

        [DllImport("kernel32.dll")]
        public static extern int CloseHandle(uint hObject);
    }
}
