using System.Diagnostics;
using System.Linq;

namespace Draberix.Framework.Windows.Management
{
    /// <summary>
    /// Process checks for programs that must run once per machine.
    /// </summary>
    public static class Diagnostics
    {
        /// <summary>
        /// True when another process with this program's name and executable is already running.
        /// </summary>
        public static bool IsRunningInstance()
        {
            var atual = Process.GetCurrentProcess();
            return Process.GetProcessesByName(atual.ProcessName).Any(p => p.Id != atual.Id && MesmoArquivo(p, atual));
        }

        private static bool MesmoArquivo(Process p, Process atual)
        {
            try
            {
                return p.MainModule.FileName == atual.MainModule.FileName;
            }
            catch
            {
                return false;
            }
        }
    }
}
