using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Gertec
{
    /// <summary>
    /// Every import loads the same rooted driver path, which must stay in step with
    /// GertecSatService.DllPath. Each export uses the cdecl convention and returns a pointer to a
    /// native ANSI reply string that callers read but never free here. The session number passed in
    /// is the one the device echoes back at the start of its pipe-separated reply.
    /// </summary>
    internal sealed class GertecSatDriver
    {
        /// <summary>
        /// GERTEC SAT Executes the previous ConsultarSAT SAT command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /// <summary>
        /// GERTEC SAT Executes the ConsultarStatusOperacional SAT command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// GERTEC SAT Executes the 'AtivarSAT' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="subComando">The subcommand field currently comes with the number 1</param>
        /// <param name="codigoDeAtivacao">Activation code to be set</param>
        /// <param name="cnpj">Taxpayer's code (CNPJ)</param>
        /// <param name="cUf">SEFAZ UF code (for details see Table 3)</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtivarSAT(Int32 numeroSessao, Int32 subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, Int32 cUf);

        /// <summary>
        /// GERTEC SAT Executes the 'ConfigurarInterfaceDeRede' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <param name="dadosConfiguracao">Network Settings (in XML format)</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConfigurarInterfaceDeRede(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        /// <summary>
        /// GERTEC SAT Executes the 'ComunicarCertificadoICPBRASIL' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <param name="certificado">External buffer receiving a certificate in B64 format</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        /// <summary>
        /// GERTEC SAT Executes the 'TesteFimAFim' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <param name="dadosVenda">Sales data (in XML Format)</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TesteFimAFim(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// GERTEC SAT Executes the 'EnviarDadosVenda' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <param name="dadosVenda">Sales data (in XML format)</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// GERTEC SAT Executes the 'CancelarUltimaVenda' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <param name="chave">CFe key with 44 characters</param>
        /// <param name="dadosCancelamento">Cancellation data (in XML format)</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        /// <summary>
        /// GERTEC SAT Executes the 'AssociarAssinatura' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <param name="cnpj">CNPJ of the commercial application</param>
        /// <param name="assinaturaCnpj">Commercial application's digital signature</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AssociarAssinatura(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

        /// <summary>
        /// GERTEC SAT Executes the 'BloquearSAT' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr BloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// GERTEC SAT Executes the 'DesbloquearSAT' command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DesbloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// GERTEC SAT Executes the ExtrairLogs command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ExtrairLogs(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// GERTEC SAT Executes the AtualizarSoftware command
        /// </summary>
        /// <param name="numeroSessao">Sequence Number</param>
        /// <param name="codigoDeAtivacao">Activation Code</param>
        /// <returns></returns>
        [DllImport("\\Drivers\\Sat\\Gertec\\GERSAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtualizarSoftwareSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
