/*
 * Connects the shared SAT abstraction to the native library libsatid.dll. ControlIDSAT checks that
 * the library is present and reads its version through helpers it inherits. It then forwards each
 * fiscal command, arguments unchanged, to the matching static extern in DriverSAT. The runtime
 * binds each extern to the DLL export of the same name the first time it is called. Every
 * forwarded command takes a session number, all but ConsultarSAT also take the activation code,
 * and each hands back the native pointer unread.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.ControlID
{
    /// <summary>
    /// Each override returns whatever DriverSAT returns, so a missing library or export surfaces as
    /// an exception from the extern call, not as a return value.
    /// </summary>
    public class ControlIDSAT : SAT, ISAT
    {
        /// <summary>
        /// Must stay a compile-time constant because every DllImport attribute in DriverSAT names
        /// it; changing the value moves all fourteen entry points to another library at once.
        /// </summary>
        public const string dll = "libsatid.dll";
        /// <summary>
        /// Nothing in this class adds to this list, so VerificaDllFabricante passes VerificarDlls
        /// an empty set of extra libraries to check besides libsatid.dll.
        /// </summary>
        private List<string> dlls_dependencias = new List<string>();
        public ControlIDSAT()
        {
            // Fabricante is the only value this class sets on its base; it is assigned once here
            // and read elsewhere.
            Fabricante = "ControlID";
        }
        /// <summary>
        /// Calling this before any command lets a caller learn that the library is missing through
        /// a RetornoSAT rather than through the exception the first extern call would raise.
        /// </summary>
        public override RetornoSAT VerificaDllFabricante()
        {
            RetornoSAT retorno = VerificarDlls(ControlIDSAT.dll, dlls_dependencias);
            return retorno;
        }
        /// <summary>
        /// The version string comes out through the out parameter while the RetornoSAT reports
        /// whether the read succeeded, so versaoDll is only meaningful when the result says so.
        /// </summary>
        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            RetornoSAT retorno = LerVersaoDLL(ControlIDSAT.dll, out versaoDll);
            return retorno;
        }
		#region METODOS
		/// <summary>
		/// The only command that takes no activation code; it passes just the session number
		/// through.
		/// </summary>
		public override IntPtr ConsultarSAT(Int32 numeroSessao)
        {
            // The IntPtr is not dereferenced or freed here; turning it into a string is left to
            // the caller.
            return DriverSAT.ConsultarSAT(numeroSessao);
        }
        public override IntPtr ConsultarStatusOperacional(Int32 numeroSessao, string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }
        /// <summary>
        /// MarshalAs attributes on an ordinary managed override have no effect on this call; the
        /// marshalling that applies is the one declared on the matching DriverSAT extern.
        /// </summary>
        public override IntPtr AtivarSAT(Int32 numeroSessao, Int32 subComando, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ, Int32 cUF)
        {
            // subComando and cUF are passed through as plain 32-bit integers with no range check
            // in this method.
            return DriverSAT.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
        }
        /// <summary>
        /// dadosVenda is passed through as given, so any building or validation of the sale data
        /// has to happen before this call.
        /// </summary>
        public override IntPtr EnviarDadosVenda(Int32 numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            return DriverSAT.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);
        }
        /// <summary>
        /// The key and the cancellation data travel together with the activation code in a single
        /// native call.
        /// </summary>
        public override IntPtr CancelarUltimaVenda(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string chave, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosCancelamento)
        {
            return DriverSAT.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);
        }
        public override IntPtr AssociarAssinatura(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)]string assinaturaCNPJ)
        {
            return DriverSAT.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ);
        }
        public override IntPtr BloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.BloquearSAT(numeroSessao, codigoDeAtivacao);
        }
        public override IntPtr DesbloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.DesbloquearSAT(numeroSessao, codigoDeAtivacao);
        }
        public override IntPtr ExtrairLogs(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.ExtrairLogs(numeroSessao, codigoDeAtivacao);
        }
        public override IntPtr AtualizarSoftwareSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);
        }
        /// <summary>
        /// Like the other forwarders, this does no checking of its own, so an empty or null
        /// activation code reaches the native library as is.
        /// </summary>
        public override IntPtr ConsultarUltimaSessaoFiscal(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao);
        }
		#endregion METODOS
	}
    /// <summary>
    /// Static extern bindings to libsatid.dll, one per export named in each EntryPoint. The comment
    /// above each declaration gives the native signature it binds to. Of the fourteen declarations,
    /// eleven are reached through ControlIDSAT; TesteFimAFim, ConfigurarInterfaceDeRede and
    /// ComunicarCertificadoICPBRASIL are called directly on this class. The library is loaded
    /// lazily on the first call to any member, not when the type is referenced.
    /// </summary>
    public class DriverSAT
    {
        #region METODOS
        //IPTR __stdcall ConsultarSAT(UINT32 numeroSessao)
        [DllImport(ControlIDSAT.dll, EntryPoint="ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(Int32 numeroSessao);
        //IPTR __stdcall ConsultarStatusOperacional(UINT32 numeroSessao, const char* codigoDeAtivacao)
        [DllImport(ControlIDSAT.dll, EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional(Int32 numeroSessao, string codigoDeAtivacao);
        //IPTR __stdcall AtivarSAT(UINT32 numeroSessao, UINT32 subComando, const char* codigoDeAtivacao,const char *CNPJ, UINT32 cUF)
        [DllImport(ControlIDSAT.dll, EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT(Int32 numeroSessao, Int32 subComando, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string cnpj, Int32 cUf);
        //IPTR __stdcall TesteFimAFim(UINT32 numeroSessao, const char* codigoDeAtivacao, const char* dadosVenda)
        [DllImport(ControlIDSAT.dll, EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosVenda);
        //IPTR __stdcall EnviarDadosVenda(UINT32 numeroSessao, const char* codigoDeAtivacao, const char* dadosVenda)
        [DllImport(ControlIDSAT.dll, EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda(Int32 numeroSessao, string codigoDeAtivacao, string dadosVenda);
        //IPTR __stdcall CancelarUltimaVenda(UINT32 numeroSessao, const char* codigoDeAtivacao, const char* chave,const char* dadosCancelamento)
        [DllImport(ControlIDSAT.dll, EntryPoint = "CancelarUltimaVenda")]
        public static extern IntPtr CancelarUltimaVenda(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string chave, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosCancelamento);
        //IPTR __stdcall AssociarAssinatura(UINT32 numeroSessao, const char* codigoDeAtivacao, const char* cnpj,const char* assinaturaCnpj)
        [DllImport(ControlIDSAT.dll, EntryPoint = "AssociarAssinatura")]
        public static extern IntPtr AssociarAssinatura(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)]string assinaturaCnpj);
        //IPTR __stdcall ConfigurarInterfaceDeRede(UINT32 numeroSessao, const char* codigoDeAtivacao,const char* dadosConfiguracao)
        [DllImport(ControlIDSAT.dll, EntryPoint = "ConfigurarInterfaceDeRede")]
        public static extern IntPtr ConfigurarInterfaceDeRede(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosConfiguracao);
        //IPTR __stdcall ComunicarCertificadoICPBRASIL(uint32_t numeroSessao,const char *codigoDeAtivacao,const char *certificado);
        [DllImport(ControlIDSAT.dll, EntryPoint = "ComunicarCertificadoICPBRASIL")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string certificado);
        //IPTR __stdcall BloquearSAT(uint32_t numeroSessao, const char *codigoDeAtivacao);
        [DllImport(ControlIDSAT.dll, EntryPoint = "BloquearSAT")]
        public static extern IntPtr BloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);
        //IPTR __stdcall DesbloquearSAT(uint32_t numeroSessao, const char *codigoDeAtivacao);
        [DllImport(ControlIDSAT.dll, EntryPoint = "DesbloquearSAT")]
        public static extern IntPtr DesbloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);
        //IPTR __stdcall ExtrairLogs(uint32_t numeroSessao, const char *codigoDeAtivacao);
        [DllImport(ControlIDSAT.dll, EntryPoint = "ExtrairLogs")]
        public static extern IntPtr ExtrairLogs(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);
        //IPTR __stdcall AtualizarSoftwareSAT(uint32_t numeroSessao, const char *codigoDeAtivacao);
        [DllImport(ControlIDSAT.dll, EntryPoint = "AtualizarSoftwareSAT")]
        public static extern IntPtr AtualizarSoftwareSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);
        //IPTR __stdcall ConsultarUltimaSessaoFiscal(uint32_t numeroSessao,  const char *codigoDeAtivacao);
        [DllImport(ControlIDSAT.dll, EntryPoint = "ConsultarUltimaSessaoFiscal")]
        public static extern IntPtr ConsultarUltimaSessaoFiscal(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);
		#endregion METODOS
	}
}
