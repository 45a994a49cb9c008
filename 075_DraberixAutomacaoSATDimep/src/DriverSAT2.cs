/*
 * Declares a second, separate set of P/Invoke bindings for DimepSAT2, with the same library name,
 * entry points, parameter types and marshaling as DriverSAT. Calls through either class therefore
 * reach the same native functions in dllsat.dll. Because the class is internal and sealed with
 * only static members, DimepSAT2 is the public route to these imports.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.Dimep
{
    /// <summary>
    /// Driver para acesso ao SAT DimepII 
    /// </summary>
    internal sealed class DriverSAT2
    {
        /// <summary>
        /// The explicit EntryPoint ties this binding to the exported name, whatever the C# method
        /// is called.
        /// </summary>
        [DllImport("dllsat.dll", EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        [DllImport("dllsat.dll", EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// codigoDeAtivacao and CNPJ become AnsiBStr values, while subComando and cUF cross as
        /// 32-bit integers.
        /// </summary>
        [DllImport("dllsat.dll", EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF);

        [DllImport("dllsat.dll", EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// The default marshaling here sends plain null-terminated ANSI strings instead of
        /// AnsiBStr. Any change must be matched by what the native function expects.
        /// </summary>
        [DllImport("dllsat.dll", EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport("dllsat.dll", EntryPoint = "CancelarUltimaVenda")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport("dllsat.dll", EntryPoint = "AssociarAssinatura")]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ);

        [DllImport("dllsat.dll", EntryPoint = "ConfigurarInterfaceDeRede")]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        [DllImport("dllsat.dll", EntryPoint = "ComunicarCertificadoICPBRASIL")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        [DllImport("dllsat.dll", EntryPoint = "BloquearSAT")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("dllsat.dll", EntryPoint = "DesbloquearSAT")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("dllsat.dll", EntryPoint = "ExtrairLogs")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("dllsat.dll", EntryPoint = "AtualizarSoftwareSAT")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// The returned IntPtr is not converted at this layer. It goes back through DimepSAT2 to
        /// its caller.
        /// </summary>
        [DllImport("dllsat.dll", EntryPoint = "ConsultarUltimaSessaoFiscal")]
        public static extern IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
