/*
 * Gives the SAT base class a second Dimep implementation, labelled "DimepII", that routes every
 * device operation through DriverSAT2 instead of DriverSAT. Each override passes its arguments
 * through unchanged and returns the raw IntPtr from the native call. The DLL check and version
 * read go to inherited base-class helpers, using the library name and dependency list held in this
 * class. Apart from the name of its driver class and its label, the code matches DimepSAT line for
 * line.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.Dimep
{
    public class DimepSAT2: SAT, ISAT
    {
        /// <summary>
        /// Has to match the library named in the DriverSAT2 attributes, so the file that is checked
        /// and versioned is the one the calls actually load.
        /// </summary>
        public const string dll = "dllsat.dll";
        /// <summary>
        /// Dependency list handed to VerificarDlls together with dll. It is a separate instance
        /// from the list in DimepSAT, so each class can be changed on its own.
        /// </summary>
        List<string> dlls_dependencias = new List<string>() { "zlib.dll" };

        public DimepSAT2() : base(){
            // Only this value separates the instance from a DimepSAT object. Both reach the same
            // dllsat.dll exports.
            Fabricante = "DimepII";
        }

        public override RetornoSAT VerificaDllFabricante()
        {            
            // The result comes straight from the inherited VerificarDlls call and is not examined
            // here.
            var ret = VerificarDlls(dll, dlls_dependencias);
            return ret;
        }

        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            // Delegates to LerVersaoDLL with the same library name used by the calls. versaoDll
            // receives whatever that helper assigns.
            var ret = LerVersaoDLL(dll, out versaoDll);
            return ret;
        }

        public override IntPtr ConsultarSAT(int numeroSessao)
        {
            // The pointer returned by the native call goes back untouched. Turning it into managed
            // data is the caller's job.
            return DriverSAT2.ConsultarSAT(numeroSessao);
        }

        public override IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT2.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF)
        {
            // subComando and cUF pass through as plain ints. Neither is range-checked here, so
            // values the library rejects come back only through its returned data.
            return DriverSAT2.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
        }

        public override IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda)
        {
            return DriverSAT2.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        public override IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            // The matching DriverSAT2 import marshals these strings as null-terminated ANSI
            // pointers, not the AnsiBStr form used by the other operations.
            return DriverSAT2.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        public override IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento)
        {
            return DriverSAT2.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);
        }

        public override IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ)
        {
            return DriverSAT2.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ);
        }

        public override IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao)
        {
            return DriverSAT2.ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao);
        }

        public override IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado)
        {
            return DriverSAT2.ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado);
        }

        public override IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT2.BloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT2.DesbloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT2.ExtrairLogs(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT2.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            // As with every override here, exceptions from loading dllsat.dll or finding this
            // export propagate to the caller unchanged.
            return DriverSAT2.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao);
        }        
    }
}
