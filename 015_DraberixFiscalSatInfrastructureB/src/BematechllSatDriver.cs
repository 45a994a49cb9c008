/*
 * Declares the native entry points of the SAT library as static P/Invoke methods, each loaded from
 * the path held in BematechllSatService.DllPath. BematechllSatService forwards its interface calls
 * here. It either hands the returned pointer back unchanged or reads it as an ANSI string and
 * parses it. Every entry point takes a session number first, and all but ConsultarSAT also take
 * the activation code.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Bematechll
{
    internal sealed class BematechllSatDriver
    {
        /// <summary>
        /// The reply comes back as a raw pointer that the service reads with
        /// Marshal.PtrToStringAnsi; nothing in this class frees it.
        /// </summary>
        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /// <summary>
        /// AnsiBStr passes each string to the native side as a length-prefixed ANSI BSTR, the form
        /// used for string parameters in every declaration here except EnviarDadosVenda.
        /// </summary>
        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// subComando and cUf cross as plain integers, while the activation code and CNPJ cross as
        /// BSTR strings.
        /// </summary>
        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr AtivarSAT(
            int numeroSessao, 
            int subComando, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, 
            int cUf);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr TesteFimAFim(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// These strings carry no MarshalAs attribute, so they use the DllImport default
        /// marshalling, which for the default character set passes null-terminated ANSI strings
        /// rather than BSTRs.
        /// </summary>
        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr CancelarUltimaVenda(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string chave, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr AssociarAssinatura(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr ConfigurarInterfaceDeRede(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(BematechllSatService.DllPath)]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
