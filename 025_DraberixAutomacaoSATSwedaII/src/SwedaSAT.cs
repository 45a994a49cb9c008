/*
 * Adapts a SAT fiscal device reached through a native library to the common SAT base class. Each
 * override passes its arguments unchanged to a matching P/Invoke in the nested Driver class and
 * hands back the native pointer without reading it. The manufacturer name is set at construction,
 * and the DLL check and the version read go to base-class helpers along with the library name. The
 * library is bound by name, so nothing loads until the first device call. A missing library or
 * entry point only shows up at that point, as an exception.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.Sweda
{
    /// <summary>
    /// Sweda SAT: forwards every device command to SATDLL.dll, which exports the standard SAT calls.
    /// </summary>
    public class SwedaSAT : SAT, ISAT
    {
        /// <summary>
        /// One constant names the library for the DllImport attributes and for the check and
        /// version helpers, so changing it moves all of them together. It has to stay a
        /// compile-time constant to be usable inside the attributes.
        /// </summary>
        public const string dll = "SATDLL.dll";

        /// <summary>
        /// Stays empty, so the dependency check is given no libraries beyond the main one.
        /// </summary>
        private List<string> dlls_dependencias = new List<string>();

        public SwedaSAT()
        {
            // Fabricante is reached through the type, so it is shared state: constructing any
            // other device class that sets it overwrites this value.
            SAT.Fabricante = "Sweda";
        }

        /// <summary>
        /// The result comes from the base-class helper, called with this class's library name and
        /// dependency list.
        /// </summary>
        public override RetornoSAT VerificaDllFabricante() { return this.VerificarDlls(dll, this.dlls_dependencias); }
        /// <summary>
        /// The version string comes back through the helper's out parameter, read from the same
        /// library name.
        /// </summary>
        public override RetornoSAT LeVersaoDLL(out string versaoDll) { return this.LerVersaoDLL(dll, out versaoDll); }

        /// <summary>
        /// Every command returns an IntPtr to the library's reply without reading it; turning it
        /// into a string and any release of that memory are left to the caller.
        /// </summary>
        public override IntPtr ConsultarSAT(int numeroSessao) { return Driver.ConsultarSAT(numeroSessao); }
        public override IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao) { return Driver.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao); }
        /// <summary>
        /// Arguments pass through in the order of the native export, so this signature's order must
        /// match the library's.
        /// </summary>
        public override IntPtr AtivarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string CNPJ, int cUF) { return Driver.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF); }
        public override IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda) { return Driver.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda); }
        /// <summary>
        /// The sale XML goes to the library as-is; no parsing or checking happens on this side.
        /// </summary>
        public override IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda) { return Driver.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda); }
        public override IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento) { return Driver.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento); }
        public override IntPtr AssociarAssinatura(int numeroSessao, string codigoDeAtivacao, string CNPJ, string assinaturaCNPJ) { return Driver.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ); }
        public override IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao, string dadosConfiguracao) { return Driver.ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao); }
        public override IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao, string certificado) { return Driver.ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado); }
        public override IntPtr BloquearSAT(int numeroSessao, string codigoDeAtivacao) { return Driver.BloquearSAT(numeroSessao, codigoDeAtivacao); }
        public override IntPtr DesbloquearSAT(int numeroSessao, string codigoDeAtivacao) { return Driver.DesbloquearSAT(numeroSessao, codigoDeAtivacao); }
        public override IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao) { return Driver.ExtrairLogs(numeroSessao, codigoDeAtivacao); }
        public override IntPtr AtualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao) { return Driver.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao); }
        public override IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, string codigoDeAtivacao) { return Driver.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao); }

        /// <summary>
        /// Private and static so the native entry points can be reached only through the overrides
        /// above.
        /// </summary>
        private static class Driver
        {
            /// <summary>
            /// Cdecl must match how the library exports its functions; a mismatched convention
            /// leaves the stack unbalanced in 32-bit processes. Strings use DllImport's default
            /// marshalling, which passes them as ANSI char pointers.
            /// </summary>
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr ConsultarSAT(int numeroSessao);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao);
            /// <summary>
            /// subComando and cUF cross as plain 32-bit integers.
            /// </summary>
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string CNPJ, int cUF);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr AssociarAssinatura(int numeroSessao, string codigoDeAtivacao, string CNPJ, string assinaturaCNPJ);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao, string dadosConfiguracao);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao, string certificado);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr BloquearSAT(int numeroSessao, string codigoDeAtivacao);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr DesbloquearSAT(int numeroSessao, string codigoDeAtivacao);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao);
            [DllImport(dll, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, string codigoDeAtivacao);
        }
    }
}
