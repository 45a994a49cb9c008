/*
 * Declares the platform-invoke entry points of a native SAT library loaded from a path under the
 * current drive's root. Every function takes a session number, nearly all also take an activation
 * code, and every one returns a pointer to a native ANSI string, with strings passed across as
 * ANSI BSTRs. No parsing happens here, so callers must read the returned pointer themselves, as
 * DimepSatService does through Marshal.PtrToStringAnsi.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Dimep
{
    /// <summary>
    /// Holds no state, and each member maps one-to-one onto the native export named in its
    /// EntryPoint.
    /// </summary>
    internal sealed class DimepSatDriver
    {
        /// <summary>
        /// The path begins with a backslash, so Windows resolves it against the root of the current
        /// drive rather than the application folder, and it must stay equal to
        /// DimepSatService.DllPath, which reports the same library.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string  dadosVenda);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "CancelarUltimaVenda")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "AssociarAssinatura")]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "BloquearSAT")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "DesbloquearSAT")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "ExtrairLogs")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
        [DllImport("\\Drivers\\Sat\\Dimep\\dllsat.dll", EntryPoint = "AtualizarSoftwareSAT")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
