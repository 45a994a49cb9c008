/*
 * Adapts the program's SAT abstraction to one vendor's native library by routing every device
 * command through P/Invoke into dllsat.dll. DarumaSAT inherits from SAT, records the vendor name
 * in SAT's static Fabricante property when it is constructed, and uses the base helpers
 * VerificarDlls and LerVersaoDLL with its own library name. Each command override passes its
 * arguments unchanged to the matching static extern in DriverSAT and returns the raw IntPtr from
 * the native function. Reading or converting that pointer is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Draberix.Automacao.SAT;

namespace Draberix.Automacao.SAT.Daruma
{
    /// <summary>
    /// Only the library name and the vendor name are specific to this class; none of the overrides
    /// add validation or conversion, so behaviour on null or empty arguments is whatever the native
    /// function does.
    /// </summary>
    public class DarumaSAT : SAT, ISAT
    {
        /// <summary>
        /// This is a const because DllImport attribute arguments must be compile-time constants,
        /// and every extern in DriverSAT resolves against this same name.
        /// </summary>
        public const string dll = "dllsat.dll";
        /// <summary>
        /// The list starts empty and nothing in this class adds to it, so VerificaDllFabricante
        /// checks only the main library.
        /// </summary>
        private List<string> dlls_dependencias = new List<string>();

        public DarumaSAT()
            : base()
        {
            // Fabricante is static on SAT, so it is shared by every instance, and the most
            // recently constructed vendor class sets its value.
            Draberix.Automacao.SAT.SAT.Fabricante = "Daruma";
        }

        /// <summary>
        /// Uses the same file name that DllImport loads, so this check looks at the library that
        /// the commands below will actually call.
        /// </summary>
        public override RetornoSAT VerificaDllFabricante()
        {
            RetornoSAT retorno = VerificarDlls(dll, dlls_dependencias);
            return retorno;
        }

        /// <summary>
        /// versaoDll is filled by the base helper from the same library file; the returned
        /// RetornoSAT carries that helper's status.
        /// </summary>
        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            RetornoSAT retorno = LerVersaoDLL(dll, out versaoDll);
            return retorno;
        }

        /// <summary>
        /// Each override below follows the same pattern: one direct call into DriverSAT and no
        /// state kept between calls. numeroSessao passes through untouched.
        /// </summary>
        public override IntPtr ConsultarSAT(int numeroSessao)
        {
            return DriverSAT.ConsultarSAT(numeroSessao);
        }

        /// <summary>
        /// On these managed overrides the MarshalAs attributes do not change how strings are
        /// marshaled. The marshaling that applies is the one declared on the DriverSAT extern that
        /// each override calls.
        /// </summary>
        public override IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF)
        {
            // subComando and cUF go to the native function as plain 32-bit integers. No range
            // check is made on this side.
            return DriverSAT.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
        }

        public override IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda)
        {
            return DriverSAT.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        /// <summary>
        /// Its DriverSAT extern has no MarshalAs, so the strings use default DllImport string
        /// marshaling rather than AnsiBStr like the other commands.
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

        /// <summary>
        /// Like the other overrides, this returns the native pointer as is. Any failure shows up
        /// only in the data it points to, or as a load or entry-point exception on the call.
        /// </summary>
        public override IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            return DriverSAT.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);
        }

    }

    /// <summary>
    /// Holds only static extern declarations. The native library is loaded the first time one of
    /// them is called, so a missing file or export surfaces as an exception at that call, not at
    /// construction.
    /// </summary>
    internal sealed class DriverSAT
    {

        /// <summary>
        /// EntryPoint names the export explicitly, and no CharSet or CallingConvention is set, so
        /// the DllImport defaults apply.
        /// </summary>
        [DllImport(DarumaSAT.dll, EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        [DllImport(DarumaSAT.dll, EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(DarumaSAT.dll, EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ, int cUF);

        [DllImport(DarumaSAT.dll, EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// This declaration has no MarshalAs on its strings, so it differs from the AnsiBStr
        /// parameters used by every other string-taking extern here.
        /// </summary>
        [DllImport(DarumaSAT.dll, EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        [DllImport(DarumaSAT.dll, EntryPoint = "CancelarUltimaVenda")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport(DarumaSAT.dll, EntryPoint = "AssociarAssinatura")]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ);

        [DllImport(DarumaSAT.dll, EntryPoint = "ConfigurarInterfaceDeRede")]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        [DllImport(DarumaSAT.dll, EntryPoint = "ComunicarCertificadoICPBRASIL")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        [DllImport(DarumaSAT.dll, EntryPoint = "BloquearSAT")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(DarumaSAT.dll, EntryPoint = "DesbloquearSAT")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(DarumaSAT.dll, EntryPoint = "ExtrairLogs")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(DarumaSAT.dll, EntryPoint = "AtualizarSoftwareSAT")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

    }

}
