/*
 * Declares static P/Invoke bindings to one native library for serial port setup, plain and
 * formatted text, paper cutting, status reads, linear, PDF417 and QR barcodes, and logging. The
 * class holds no state or logic of its own. Callers invoke these methods directly and get back the
 * raw int each native function returns.
 */
using System.Runtime.InteropServices;

namespace Draberix.Automacao.Dual.Epson.Drivers
{
    /// <summary>
    /// No access modifier is given, so the class is internal and only this assembly can call the
    /// bindings.
    /// </summary>
    class EpsonFrameWork
    {
        /// <summary>
        /// The leading backslash makes Windows resolve this path from the root of the current
        /// drive, not from the application folder. The library is loaded on the first call to any
        /// of these methods.
        /// </summary>
        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ConfiguraTaxaSerial(int dwTaxa);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int IniciaPorta(string pszPorta);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int FechaPorta();

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeTexto(string pszTexto);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeTextoTag(string pszTexto);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int FormataTX(string psxTexto, int dwTipoLetra, int dwItalico, int dwSublinhado, int dwExpandido, int dwEnfatizado);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int AcionaGuilhotina(int dwTipoCorte);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int Le_Status();

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int Le_Status_Gaveta();

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ConfiguraCodigoBarras(int dwAltura, int dwLargura, int dwHRI, int dwFonte, int dwMargem);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasCODABAR(string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasCODE128(string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasCODE39(string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasCODE93(string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasEAN13(string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasEAN8(string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasITF(string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasUPCA(string pszCodigo);

        /// <summary>
        /// No EntryPoint is set, so the runtime looks up this exact method name, including the
        /// lowercase "b", in the library's exports.
        /// </summary>
        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigobarrasUPCE(string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoBarrasPDF417(int dwCorrecao, int dwAltura, int dwLargura, int dwColunas, string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int ImprimeCodigoQRCODE(int dwRestauracao, int dwModulo, int dwTipo, int dwVersao, int dwModo, string pszCodigo);

        [DllImport(@"\Drivers\Dual\Epson\InterfaceEpsonNF.dll")]
        public static extern int Habilita_Log(int dwEstado, string pszCaminho);
    }
}
