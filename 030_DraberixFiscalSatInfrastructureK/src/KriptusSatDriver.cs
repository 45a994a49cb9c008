/*
 * Declares the Windows entry points of the Kriptus native library as static P/Invoke methods,
 * which KriptusSatService calls when it is not in Linux mode. Each method takes a session number
 * and, in most cases, an activation code and command data. Each returns a pointer to a native
 * string holding the pipe-separated response, and the caller must read that string itself. The
 * signatures match KriptusSatDriverLinux one for one, so the service can call either class with
 * the same arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Kriptus
{
    /// <summary>
    /// Holds no state. The runtime loads the library on the first call, so a missing DLL or export
    /// shows up as an exception from that call rather than at startup.
    /// </summary>
    sealed class KriptusSatDriver
    {
        /// <summary>
        /// The leading backslash roots the path at the current drive, not at the application
        /// folder. Cdecl must match the library's export convention.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarSAT(int numeroSessao);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        /// <summary>
        /// AnsiBStr passes each string as a length-prefixed ANSI BSTR, while subComando and cUf
        /// cross as plain 32-bit integers.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("\\Drivers\\Sat\\Kriptus\\sat.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
