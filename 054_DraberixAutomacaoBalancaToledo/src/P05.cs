/*
 * Binds the native P05 driver's open-port, close-port and weight-read functions that TLP05BP
 * calls, treating a return of 1 as success.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.Balanca.Toledo
{
    internal sealed class P05
    {
        /// <summary>
        /// The leading backslash roots this path at the current drive.
        /// </summary>
        [DllImport(@"\Drivers\Balanca\Toledo\P05.dll")]
        public static extern int AbrePorta(int porta, int baudRate, int dataBits, int paridade);

        [DllImport(@"\Drivers\Balanca\Toledo\P05.dll")]
        public static extern int FechaPorta();

        [DllImport(@"\Drivers\Balanca\Toledo\P05.dll")]
        public static extern int PegaPeso(int opcaoEscrita, StringBuilder peso, string local);
    }
}
