/*
 * Declares the same native entry points as KriptusSatDriver, bound to the Linux shared library,
 * for KriptusSatService to call when it was constructed with the Linux flag. Parameters,
 * marshaling and the returned string pointer are identical in both classes. Any signature change
 * therefore has to be made in both classes, or the service's paired calls stop compiling.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Kriptus
{
    /// <summary>
    /// Stateless static bindings. The shared object is loaded on first use, so a missing library
    /// shows up as an exception from the first call.
    /// </summary>
    sealed class KriptusSatDriverLinux
    {

        /// <summary>
        /// Unlike the rooted Windows path, the bare file name is resolved through the platform's
        /// library search, so the .so must sit where the loader looks.
        /// </summary>
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarSAT(int numeroSessao);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        /// <summary>
        /// The argument order here fixes the native order: session, subcommand, activation code,
        /// cnpj string, then the integer cUf.
        /// </summary>
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);
        /// <summary>
        /// Each AnsiBStr argument is marshaled inward only, as an ANSI length-prefixed string.
        /// </summary>
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        /// <summary>
        /// Like every method here, returns the raw pointer; reading and parsing the response is
        /// left to KriptusSatService.
        /// </summary>
        [DllImport("libsatkriptus_pi.so", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
