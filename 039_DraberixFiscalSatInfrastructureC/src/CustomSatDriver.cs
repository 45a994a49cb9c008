/*
 * Declares P/Invoke bindings to the native SAT library whose path is CustomSatService.DllPath,
 * with one static extern method per exported function, each bound by its explicit EntryPoint name.
 * Every function takes the session number first and returns an IntPtr to native memory rather than
 * a managed string. CustomSatService parses some of these pointers with ReturnTreatment and
 * returns the rest to its callers unread.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Custom
{
    /// <summary>
    /// Internal, so only this assembly calls the library directly; no CallingConvention or CharSet
    /// is set, so the DllImport defaults apply to every entry.
    /// </summary>
    internal sealed class CustomSatDriver
    {
        /// <summary>
        /// Only the session number is passed here, while every other entry also takes the
        /// activation code.
        /// </summary>
        [DllImport(CustomSatService.DllPath, EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /// <summary>
        /// UnmanagedType.AnsiBStr marshals a string as a length-prefixed ANSI BSTR, the form used
        /// for every string argument in this class.
        /// </summary>
        [DllImport(CustomSatService.DllPath, EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// subComando and cUf are passed as plain ints, unlike the string arguments.
        /// </summary>
        [DllImport(CustomSatService.DllPath, EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

        [DllImport(CustomSatService.DllPath, EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        [DllImport(CustomSatService.DllPath, EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        [DllImport(CustomSatService.DllPath, EntryPoint = "CancelarUltimaVenda")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport(CustomSatService.DllPath, EntryPoint = "AssociarAssinatura")]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

        [DllImport(CustomSatService.DllPath, EntryPoint = "BloquearSAT")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(CustomSatService.DllPath, EntryPoint = "DesbloquearSAT")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(CustomSatService.DllPath, EntryPoint = "ExtrairLogs")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(CustomSatService.DllPath, EntryPoint = "AtualizarSoftwareSAT")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
