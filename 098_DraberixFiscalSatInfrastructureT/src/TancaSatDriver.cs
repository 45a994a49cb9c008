/*
 * Declares the Windows entry points of the native SAT library found at TancaSatService.DllPath,
 * with one static extern per device command. TancaSatService calls these when it is built for
 * Windows. Each call takes the session number and, for most commands, the activation code and
 * command text. It returns a pointer that the service either parses as an ANSI reply string or
 * hands back to its caller as is.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Tanca
{
    /// <summary>
    /// Holds no state. The library is bound on the first call to one of these methods, so a missing
    /// or unloadable DLL shows up as an exception at that call and not when the service is built.
    /// </summary>
    internal sealed class TancaSatDriver
    {
        /// <summary>
        /// No CallingConvention is set, so the platform default (Winapi) applies, and it must match
        /// how the library exports its functions.
        /// </summary>
        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr ConsultarSAT(Int32 numeroSessao);

        /// <summary>
        /// AnsiBStr marshals the string as a length-prefixed BSTR of ANSI characters. The Linux
        /// declarations use plain null-terminated strings instead.
        /// </summary>
        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr ConsultarStatusOperacional(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao);

        /// <summary>
        /// P/Invoke binds by entry name only and does not check the parameters, so the order and
        /// types here, including the two plain Int32 values, must match the native signature
        /// exactly.
        /// </summary>
        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr AtivarSAT(
            Int32 numeroSessao,
            Int32 subComando,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String CNPJ,
            Int32 cUF);

        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr TesteFimAFim(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String dadosVenda);

        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr EnviarDadosVenda(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String dadosVenda);

        /// <summary>
        /// The key and the cancel data follow the activation code in this order, and
        /// TancaSatService passes them through unchanged.
        /// </summary>
        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr CancelarUltimaVenda(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String chave,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String dadosCancelamento);

        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr AssociarAssinatura(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string CNPJ,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string assinaturaCNPJ);

        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr BloquearSAT(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao);

        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr DesbloquearSAT(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao);

        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr ExtrairLogs(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao);

        [DllImport(TancaSatService.DllPath)]
        public static extern IntPtr AtualizarSoftwareSAT(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            String codigoDeAtivacao);
    }
}
