/*
 * Adapts the SwedaII SAT library to the shared SAT base class and ISAT interface. The constructor
 * records the manufacturer name. Two methods pass the library file name and its dependency list to
 * base-class helpers for presence and version checks. Every other override forwards its arguments
 * unchanged to the matching static native entry point in DriverSAT and returns that call's raw
 * pointer, leaving any decoding to the caller.
 */
using System;
using System.Collections.Generic;
using Draberix.Automacao.SAT;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.SwedaII
{
    public class SwedaSATII : SAT, ISAT 
    {

        /// <summary>
        /// File name given to the base helpers; it matches the library named in DriverSAT's
        /// DllImport attributes, so the checks inspect the same file the native calls load.
        /// </summary>
        public const string dll = "SATDLL.dll";

        /// <summary>
        /// Extra files checked together with dll by VerificaDllFabricante; the list is built per
        /// instance and never changed in this class.
        /// </summary>
        List<string> dlls_dependencias = new List<string>() { "iconv.dll", "libxml2.dll", "zlib1.dll" };

        public SwedaSATII()
            : base()
        {
            // Assigned after the base constructor has run, so code in that constructor still sees
            // the earlier value of Fabricante.
            Fabricante = "SwedaII";
        }

        public override RetornoSAT VerificaDllFabricante()
        {
            // The whole result comes from the base helper, which receives both the main library
            // name and the dependency list.
            RetornoSAT retorno = base.VerificarDlls(dll, dlls_dependencias);
            return retorno;
        }

        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            // versaoDll is filled by the base helper from the file named in dll.
            RetornoSAT retorno = base.LerVersaoDLL(dll, out versaoDll);
            return retorno;
        }

        /// <summary>
        /// The pointer comes straight from native code; this class neither reads nor frees it.
        /// </summary>
        public override IntPtr ConsultarSAT(int numeroSessao)
        {
            return DriverSAT.ConsultarSAT(numeroSessao);
        }

        /// <summary>
        /// MarshalAs on an override parameter does not affect managed calls; the string is actually
        /// marshaled as AnsiBStr by DriverSAT's extern declaration.
        /// </summary>
        public override IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }

        /// <summary>
        /// subComando and cUF are forwarded as plain ints with no range check here.
        /// </summary>
        public override IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ, int cUF)
        {
            return DriverSAT.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
        }

        public override IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosVenda)
        {
            return DriverSAT.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        /// <summary>
        /// Unlike the other calls, neither this override nor DriverSAT's declaration puts MarshalAs
        /// on these strings, so they use the DllImport's default string marshaling instead of
        /// AnsiBStr.
        /// </summary>
        public override IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            return DriverSAT.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        public override IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string chave, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosCancelamento)
        {
            return DriverSAT.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);
        }

        public override IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)]string assinaturaCNPJ)
        {
            return DriverSAT.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ);
        }

        public override IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosConfiguracao)
        {
            return DriverSAT.ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao);
        }

        public override IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string certificado)
        {
            return DriverSAT.ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado);
        }

        public override IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.BloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.DesbloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.ExtrairLogs(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao);
        }
    }
}
