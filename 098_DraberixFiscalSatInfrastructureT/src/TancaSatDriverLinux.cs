/*
 * Declares the Linux counterparts of the Windows SAT driver entry points, loaded from the shared
 * library named by TancaSatService.LinuxDllPath. The functions and parameter order are the same as
 * the Windows set, so TancaSatService can switch between the two with a single flag. Strings are
 * passed as null-terminated ANSI char pointers instead of BSTRs. Every method returns a pointer to
 * the library's reply for the service to read.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Tanca
{
    /// <summary>
    /// Holds no state. Binding happens lazily on the first call, so a missing shared library fails
    /// at that call with an exception.
    /// </summary>
    internal sealed class TancaSatDriverLinux
    {
        /// <summary>
        /// The library name has no directory, so the runtime's native loader search decides which
        /// file is opened.
        /// </summary>
        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr ConsultarSAT(Int32 numeroSessao);

        /// <summary>
        /// LPStr converts the managed string to a temporary null-terminated ANSI buffer for the
        /// duration of the call.
        /// </summary>
        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr ConsultarStatusOperacional(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao);

        /// <summary>
        /// The entry point is found by name only, so the argument list must match the native
        /// function exactly. Nothing checks a mismatch here, and it only shows up as wrong
        /// behaviour or a crash at run time.
        /// </summary>
        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr AtivarSAT(
            Int32 numeroSessao,
            Int32 subComando,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)]
            String CNPJ,
            Int32 cUF);

        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr TesteFimAFim(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)]
            String dadosVenda);

        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr EnviarDadosVenda(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)]
            String dadosVenda);

        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr CancelarUltimaVenda(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)]
            String chave,
            [MarshalAs(UnmanagedType.LPStr)]
            String dadosCancelamento);

        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr AssociarAssinatura(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao,
            [MarshalAs(UnmanagedType.LPStr)]
            String CNPJ,
            [MarshalAs(UnmanagedType.LPStr)]
            String assinaturaCNPJ);

        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr BloquearSAT(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao);

        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr DesbloquearSAT(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao);

        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr ExtrairLogs(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao);

        [DllImport(TancaSatService.LinuxDllPath)]
        public static extern IntPtr AtualizarSoftwareSAT(
            Int32 numeroSessao,
            [MarshalAs(UnmanagedType.LPStr)]
            String codigoDeAtivacao);
    }
}
