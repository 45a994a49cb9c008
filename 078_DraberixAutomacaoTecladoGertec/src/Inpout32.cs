/*
 * Binds Out32 and Inp32 from Inpout32.dll for port I/O, and GT44TEC reads port 0x64 before writing
 * each command or character byte to port 0x60.
 */
using System.Runtime.InteropServices;

namespace Draberix.Automacao.Teclado.Gertec
{
    /// <summary>
    /// Metodos para utilizar nos terminais Gertec GT44.
    /// </summary>
    internal sealed class Inpout32
    {
        [DllImport(@"\Drivers\Teclado\Gertec\Inpout32.dll", EntryPoint = "Out32")]
        public static extern void Escrever(int endereco, byte valor);

        [DllImport(@"\Drivers\Teclado\Gertec\Inpout32.dll", EntryPoint = "Inp32")]
        public static extern byte Ler(int endereco);
    }
}
