/*
 * Declares P/Invoke entry points into the native sign_bema.dll for key generation, file signing,
 * signature validation and MD5 hashing. Each one returns the native int status. Parameters marked
 * VBByRefStr pass the managed string by reference, so text the native side writes into it comes
 * back to the caller.
 */
using System.Runtime.InteropServices;

namespace Draberix.Automacao.ECF.Drivers
{
    public class AssinaturaEAD
    {
        [DllImport("sign_bema.dll")]
        public static extern int genkkey([MarshalAs(UnmanagedType.VBByRefStr)] ref string cChavePublica, [MarshalAs(UnmanagedType.VBByRefStr)] ref string cChavePrivada);

        [DllImport("sign_bema.dll")]
        public static extern int setLibType(int iTipo);

        [DllImport("sign_bema.dll")]
        public static extern int generateEAD(string cNomeArquivo, string cChavePublica, string cChavePrivada, [MarshalAs(UnmanagedType.VBByRefStr)] ref string cEAD, int iSign);

        [DllImport("sign_bema.dll")]
        public static extern int validateFile(string cNomeArquivo, string cChavePublica, string cChavePrivada);

        [DllImport("sign_bema.dll")]
        public static extern int md5FromFile(string NomeArq, [MarshalAs(UnmanagedType.VBByRefStr)] ref string MD5);
    }
}
