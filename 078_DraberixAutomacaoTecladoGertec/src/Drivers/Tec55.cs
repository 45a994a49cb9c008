/*
 * Declares static entry points into the native GT55 keyboard library, each bound by DllImport to a
 * fixed path, so GT55TEC can clear the display, move the cursor and write characters. GT55TEC
 * first checks that DLL_TEC_55.dll exists in the working directory, and wraps most calls between
 * EstruturaPastas(true, "Gertec") and EstruturaPastas(false, "Gertec").
 */
using System.Runtime.InteropServices;

namespace Draberix.Automacao.Teclado.Gertec.Drivers
{
    internal class Tec55
    {
        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "OpenTec55")]
        public static extern void OpenTec55();

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "Reset")]
        public static extern void Reset();

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "CloseTec55")]
        public static extern void CloseTec55();

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "DispStr")]
        public static extern void DispStr(char[] c);

        /// <summary>
        /// GT55TEC calls this once per character after accents are normalized, and TrataRetorno
        /// maps a return of 1 to success and any other value to failure.
        /// </summary>
        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "DispCh")]
        public static extern int DispCh(char c);

        /// <summary>
        /// ApagaLetra calls this once per repetition, and Limpa(linha) moves to column 33, writes a
        /// space and then issues 33 backspaces to empty the line.
        /// </summary>
        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "BackSpace")]
        public static extern int BackSpace();

        /// <summary>
        /// Limpa() uses this single call to clear the whole display.
        /// </summary>
        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "FormFeed")]
        public static extern int FormFeed();

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "LineFeed")]
        public static extern void LineFeed();

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "CarRet")]
        public static extern void CarRet();

        /// <summary>
        /// PosicionaCursor passes the row clamped to 1..4 first, then the column clamped to 0..32
        /// plus one, so column 0 arrives as 1 and column 32 as 33.
        /// </summary>
        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "GoToXY")]
        public static extern int GoToXY(int x, int y);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "Contraste")]
        public static extern void Contraste(int x);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "DispGraph")]
        public static extern void DispGraph(int x, char[] c, int y, int z);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "SetEcho")]
        public static extern void SetEcho(int x, int y);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "SetCursorON")]
        public static extern void SetCursorON(int x);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "SetFontExtendida")]
        public static extern void SetFontExtendida(int x);

        [DllImport(@"\Drivers\Teclado\Gertec\tec55.dll", EntryPoint = "SetNumL")]
        public static extern void SetNumL(int x);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "SetCapsL")]
        public static extern void SetCapsL(int x);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "BeepOn")]
        public static extern void BeepOn(int x);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "BeepKeyOn")]
        public static extern void BeepKeyOn(int x);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "SetAutoRepeat")]
        public static extern void SetAutoRepeat(int x);

        [DllImport(@"\Drivers\Teclado\Gertec\DLL_TEC_55.dll", EntryPoint = "SetCard")]
        public static extern void SetCard(int x);
    }
}
