using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Automacao.Balanca.ToledoExe
{
    /// <summary>
    /// Entry points of the scale driver DLL, called straight into native code; each path starts at
    /// the root of the current drive.
    /// </summary>
    public class P05
    {
        [DllImport("\\Drivers\\Balanca\\Toledo\\P05.DLL", EntryPoint = "AbrePorta")]
        public static extern int AbrePorta(int porta, int baudRate, int dataBits, int paridade);

        [DllImport("\\Drivers\\Balanca\\Toledo\\P05.DLL", EntryPoint = "FechaPorta")]
        public static extern int FechaPorta();

        //IN: CMD (1 = PEGA PESO FORMATADO, OUTROS = PEGA PESO)
        //OUT: PESO E UNIDADE (1 = GRAMAS, 2 = KG, 3 = GIRO)
        [DllImport("\\Drivers\\Balanca\\Toledo\\P05.DLL", EntryPoint = "PegaPeso")]
        public static extern int PegaPeso(int opcaoEscrita, StringBuilder peso, string local);}
}
