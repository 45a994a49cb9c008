/*
 * Declares P/Invoke entry points: one int function from DllInscE32.dll taking two strings, and
 * kernel32's LoadLibrary, GetProcAddress and FreeLibrary to load a native module, look up an
 * export and release it.
 */
using System.Runtime.InteropServices; 


namespace Draberix.Framework.Core
{

    public static class NativeMethods
    {
        [DllImport("DllInscE32.dll")]
        public static extern int ConsisteInscricaoEstadual(string ie, string uf);

        //kernel32.dll
        [DllImport("kernel32.dll")]
        public static extern System.IntPtr GetProcAddress(System.IntPtr hModule, string procedureName);

        /// <summary>
        /// SetLastError lets callers read the Win32 error code after a false return.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern bool FreeLibrary(System.IntPtr hModule);

        [DllImport("kernel32", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern System.IntPtr LoadLibrary(
        [System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPStr)] string lpFileName);

    }
}
