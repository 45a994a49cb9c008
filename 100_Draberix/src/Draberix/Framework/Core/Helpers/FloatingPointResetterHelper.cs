/*
 * Calls the C runtime's _fpreset through P/Invoke to reinitialize floating-point state; the DLL
 * must be loadable when Reset first runs.
 */
using System.Runtime.InteropServices;

namespace Draberix.Framework.Core.Helpers
{
    //https://social.msdn.microsoft.com/Forums/en-US/770d7ba2-0e2b-4150-9683-39cbcc44da88/fix-floatingpoint-precision-using-clr-40?forum=clr        
    public static class FloatingPointResetterHelper
    {
        [DllImport("msvcr110.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int _fpreset();

        public static void Reset() {_fpreset();}
    }
}
