/*
 * Declares the native entry points of a SAT driver library so BematechGoSatService can call them
 * through platform invoke. Every function takes a session number first and returns an IntPtr to a
 * response string, which the caller reads and splits itself. Most string arguments are marshaled
 * as ANSI BSTRs.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.BematechGo
{
    /// <summary>
    /// Holds only extern declarations and no state, so calls share nothing here beyond the session
    /// numbers the caller passes.
    /// </summary>
    internal sealed class BematechGoSatDriver
    {
        /// <summary>
        /// Every declaration repeats this library path, which is the same value as
        /// BematechGoSatService.DllPath, so the two must change together.
        /// </summary>
        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// Activation also takes a subcommand, the cnpj and the cUf value, which are passed through
        /// unchanged.
        /// </summary>
        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// The service parses this response with the extra CCCC field expected, the same as the
        /// response from CancelarUltimaVenda.
        /// </summary>
        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(@"\Drivers\Sat\BematechGo\BemaSAT32.dll")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
