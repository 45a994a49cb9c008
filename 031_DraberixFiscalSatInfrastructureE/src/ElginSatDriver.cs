/*
 * Declares P/Invoke entry points into the native SAT library at ElginSatService.DllPath, one per
 * device command. Each takes a session number, and most also take the activation code. Strings are
 * marshalled as ANSI BSTRs, and each call returns a pointer to the library's reply text, which
 * ElginSatService either parses or hands back raw.
 */
namespace Draberix.Fiscal.Sat.Infrastructure.Elgin
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Internal, so callers outside this assembly go through ElginSatService; every entry point
    /// uses the same path constant, so relocating the DLL means changing only
    /// ElginSatService.DllPath.
    /// </summary>
    internal sealed class ElginSatDriver
    {
        [DllImport(ElginSatService.DllPath)]
        public static extern nint ConsultarSAT(int numeroSessao);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// Besides the activation code, takes a sub-command, a CNPJ and a numeric state code, all
        /// passed to the library as given.
        /// </summary>
        [DllImport(ElginSatService.DllPath)]
        public static extern nint AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint EnviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(ElginSatService.DllPath)]
        public static extern nint AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
