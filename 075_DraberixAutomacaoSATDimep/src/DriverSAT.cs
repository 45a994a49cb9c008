/*
 * Declares P/Invoke bindings to dllsat.dll for the Dimep SAT operations, called by DimepSAT. Each
 * method is static extern, so the runtime finds and loads the library on the first call. A missing
 * file or export shows up at that call as DllNotFoundException or EntryPointNotFoundException, not
 * at startup. Every binding returns the native result as a raw IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.Dimep
{
    /// <summary>
    /// Driver para acesso ao SAT Dimep 
    /// </summary>
    internal sealed class DriverSAT
    {
        /// <summary>
        /// EntryPoint names the exported symbol explicitly, so renaming the C# method does not
        /// change which native function is bound.
        /// </summary>
        [DllImport("dllsat.dll", EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        [DllImport("dllsat.dll", EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    
        /// <summary>
        /// The two ints go out as 32-bit values. codigoDeAtivacao and CNPJ are converted to
        /// AnsiBStr, a length-prefixed ANSI string the marshaler builds for the duration of the
        /// call.
        /// </summary>
        [DllImport("dllsat.dll", EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF);

        [DllImport("dllsat.dll", EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);
    
        /// <summary>
        /// With no MarshalAs and no CharSet, C# defaults marshal both strings as null-terminated
        /// ANSI char pointers. Every other string parameter in this class uses AnsiBStr.
        /// </summary>
        [DllImport("dllsat.dll", EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);
    
        /// <summary>
        /// The three strings are converted separately, and the native function sees them only in
        /// the order declared here.
        /// </summary>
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
        /// The runtime does not check a parameter list against the native export. A mismatch shows
        /// up only as wrong data or a crash during the call.
        /// </summary>
        [DllImport("dllsat.dll", EntryPoint = "ConsultarUltimaSessaoFiscal")]
        public static extern IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
