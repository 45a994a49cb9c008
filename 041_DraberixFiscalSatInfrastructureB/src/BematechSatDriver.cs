/*
 * Declares the native entry points of the Bematech SAT driver library as static P/Invoke methods,
 * each taking a session number and, for most, the activation code plus request text. The library
 * path comes from BematechSatService.DllPath, so both files load the same DLL. BematechSatService
 * is the class that calls these methods and reads the returned pointers.
 */
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Bematech
{
    /// <summary>
    /// Every method returns a pointer to a native text reply rather than a managed string;
    /// BematechSatService.ReturnTreatment parses some of them, and the rest are handed back to
    /// callers unread.
    /// </summary>
    internal sealed class BematechSatDriver
    {
        [DllImport(BematechSatService.DllPath)]
        public static extern nint ConsultarSAT(int numeroSessao);

        /// <summary>
        /// AnsiBStr makes the marshaller pass each string as an ANSI BSTR rather than a plain
        /// character pointer.
        /// </summary>
        [DllImport(BematechSatService.DllPath)]
        public static extern nint ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// Unlike the other string-taking entry points, its strings carry no MarshalAs attribute,
        /// so they use the default string marshalling of DllImport.
        /// </summary>
        [DllImport(BematechSatService.DllPath)]
        public static extern nint EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(BematechSatService.DllPath)]
        public static extern nint AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
