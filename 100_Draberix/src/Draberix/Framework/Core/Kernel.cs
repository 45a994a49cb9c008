/*
 * Loads a native module by file name, turning a zero handle into an exception, and frees the first
 * module in the current process whose name matches exactly.
 */
namespace Draberix.Framework.Core
{
    using System;
    using System.Diagnostics;
using System.ComponentModel;

    public class Kernel
    {
public static void UnloadModule(string moduleName)
        {
            foreach (System.Diagnostics.ProcessModule processModule in
                     Process.GetCurrentProcess().Modules)
            {
                // The name match is case-sensitive. When no module matches, nothing is freed.
                if (processModule.ModuleName == moduleName)
                {
                    NativeMethods.FreeLibrary(processModule.BaseAddress);
                    break;
                }
            }
        }

        public static IntPtr LoadModule(string mFileName)
        {
            var hMod = NativeMethods.LoadLibrary(mFileName);
            if (IntPtr.Zero == hMod)
                throw new Win32Exception("Cannot load " + mFileName);
            return hMod;
        }
    }
}
