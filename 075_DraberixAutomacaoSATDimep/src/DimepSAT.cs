/*
 * Adapts the shared SAT base class to the Dimep native library. Each device operation is
 * overridden to pass its arguments unchanged to the matching static import in DriverSAT and to
 * return the native IntPtr untouched. The two file-related overrides instead hand the library name
 * and its dependency list to helpers inherited from the base class. No state is kept beyond those
 * names and the Fabricante value set at construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.Dimep
{
    public class DimepSAT: SAT, ISAT
    {
        /// <summary>
        /// Must stay equal to the name in the DriverSAT DllImport attributes. The version and
        /// dependency checks use this constant, while the actual calls load the name written in the
        /// attributes.
        /// </summary>
        public const string dll = "dllsat.dll";
        /// <summary>
        /// Extra files passed to VerificarDlls along with the main library. A new dependency of
        /// dllsat.dll is added here by file name.
        /// </summary>
        List<string> dlls_dependencias = new List<string>() { "zlib.dll" };

        public DimepSAT ()
            : base ()
        {
            // Label for this implementation. DimepSAT2 sets a different one but calls the same
            // native entry points.
            Fabricante = "Dimep";
        }

        /// <summary>
        /// Returns the RetornoSAT produced by the inherited VerificarDlls for dllsat.dll and its
        /// dependency list, without inspecting it.
        /// </summary>
        public override RetornoSAT VerificaDllFabricante()
        {
            var ret = VerificarDlls(dll, dlls_dependencias);
            return ret;
        }

        /// <summary>
        /// versaoDll is filled by the inherited LerVersaoDLL for the same library name, and that
        /// call's result is passed back as is.
        /// </summary>
        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            var ret = LerVersaoDLL(dll, out versaoDll);
            return ret;
        }

        /// <summary>
        /// This and every operation below pass numeroSessao and their other arguments straight
        /// through. The returned IntPtr points at native memory and is not read or converted here;
        /// that is left to the caller.
        /// </summary>
        public override IntPtr ConsultarSAT(int numeroSessao)
        {
            return DriverSAT.ConsultarSAT(numeroSessao);
        }

        /// <summary>
        /// Native string conversion is decided by the matching DriverSAT declaration, not by the
        /// attributes repeated on this managed override. Any change to marshaling belongs there.
        /// </summary>
        public override IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF)
        {
            return DriverSAT.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
        }

        public override IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda)
        {
            return DriverSAT.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        /// <summary>
        /// The DriverSAT import for this call has no MarshalAs, so both strings reach the library
        /// as default null-terminated ANSI pointers rather than AnsiBStr.
        /// </summary>
        public override IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            return DriverSAT.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        public override IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento)
        {
            return DriverSAT.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);
        }

        public override IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ)
        {
            return DriverSAT.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ);
        }

        public override IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao)
        {
            return DriverSAT.ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao);
        }

        public override IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado)
        {
            return DriverSAT.ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado);
        }

        public override IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT.BloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT.DesbloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT.ExtrairLogs(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao);
        }
    }
}
