/*
 * Declares the native entry points of GERSAT.dll as static extern methods that managed code calls
 * through P/Invoke. Every function takes a session number, most also take an activation code, and
 * each returns an IntPtr to a native ANSI string holding the device's pipe-separated response. The
 * class keeps no state. EpsonSatService is the only caller shown: it either parses the returned
 * pointer or hands it back unread. Strings are marshalled as AnsiBStr and calls use Cdecl, so both
 * must match how the library actually exports these functions.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Epson
{
    /// <summary>
    /// Internal and made only of static externs, so nothing outside this assembly can reach the raw
    /// pointers directly, and calls go straight to the native library with no managed wrapper
    /// logic.
    /// </summary>
    internal sealed class EpsonSatDriver
    {
        /// <summary>
        /// Every attribute repeats the literal path that EpsonSatService.DllPath also holds. Moving
        /// the library means editing each declaration here as well as that constant. Cdecl means
        /// the caller pops the arguments, so a mismatch with the export would corrupt the stack.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /// <summary>
        /// AnsiBStr passes each string as a length-prefixed ANSI BSTR, not a bare char pointer. The
        /// native side must read that layout, or codes and payloads arrive truncated or garbled.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// subComando and cUf are passed by value as plain ints. ActivateSat forwards them
        /// unchanged and gives the caller the raw response pointer.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                                       [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                                                       [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                                                           [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                                          [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// The responses from this call and from CancelarUltimaVenda are parsed with
        /// ReturnTreatment's extra-field skip turned on. Their layout carries one more field than
        /// the consult calls.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
                                             [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
                                             [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

        /// <summary>
        /// The pointers returned by blocking, unblocking, log extraction and software update reach
        /// callers unparsed, so decoding those responses is left to the caller.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("\\Drivers\\Sat\\Epson\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

    }
}
