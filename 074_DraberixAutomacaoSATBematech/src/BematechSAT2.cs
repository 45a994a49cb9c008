/*
 * Implements the same SAT contract as BematechSAT over BemaSAT32.dll, but routes every device
 * operation through the DriverSAT2 imports. It also reports a different maker name, so both
 * adapters can exist side by side. The library checks use the inherited helpers with this class's
 * own constant and dependency list. Results from the native calls come back to the caller
 * untouched, and the only state kept is the maker name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Draberix.Automacao.SAT;

namespace Draberix.Automacao.SAT.Bematech
{
    public class BematechSAT2 : SAT, ISAT
    {
        #region Dll

        /// <summary>
        /// This constant feeds only VerificarDlls and LerVersaoDLL. DriverSAT2 names the library in
        /// its own attributes, so editing this value does not retarget the device calls.
        /// </summary>
        public const String dll = "BemaSAT32.dll";

        // Armazena somente as Dlls de dependencia usadas na classe.
        // Ex: LibFgcomm.dll Qrencode.dll lFgcom.dll
        List<String> dlls_dependencias = new List<String>();

        #endregion

        public BematechSAT2()
        {
            // This maker name is the only value set at construction, and it is what distinguishes
            // this instance from a BematechSAT one.
            Fabricante = "BematechII";
        }

        public override RetornoSAT VerificaDllFabricante()
        {
            // The dependency list is empty in this class, so only the main library name carries
            // content into the inherited check.
            RetornoSAT result = VerificarDlls(dll, dlls_dependencias);
            return result;
        }

        public override RetornoSAT LeVersaoDLL(out String versaoDll)
        {
            // Whatever LerVersaoDLL assigns to versaoDll is passed straight back through this
            // method's out parameter.
            RetornoSAT result = LerVersaoDLL(dll, out versaoDll);
            return result;
        }

        public override IntPtr ConsultarSAT(Int32 numeroSessao)
        {
            // The returned IntPtr is the native library's own pointer. It is not copied or freed
            // here.
            return DriverSAT2.ConsultarSAT(numeroSessao);
        }

        /// <summary>
        /// Parameter attributes on this managed override do not drive marshalling; the AnsiBStr
        /// conversion is set by the DriverSAT2 declaration.
        /// </summary>
        public override IntPtr ConsultarStatusOperacional(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT2.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtivarSAT(Int32 numeroSessao, Int32 subComando, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ, Int32 cUF)
        {
            return DriverSAT2.AtivarSAT(numeroSessao,
                subComando,
                codigoDeAtivacao,
                CNPJ,
                cUF);
        }

        public override IntPtr TesteFimAFim(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosVenda)
        {
            return DriverSAT2.TesteFimAFim(numeroSessao,
                codigoDeAtivacao,
                dadosVenda);
        }

        public override IntPtr EnviarDadosVenda(Int32 numeroSessao, String codigoDeAtivacao, String dadosVenda)
        {
            // The DriverSAT2 import for this call has no MarshalAs, so these strings use default
            // ANSI null-terminated marshalling instead of AnsiBStr.
            return DriverSAT2.EnviarDadosVenda(numeroSessao,
                codigoDeAtivacao,
                dadosVenda);
        }

        public override IntPtr CancelarUltimaVenda(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String chave, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosCancelamento)
        {
            return DriverSAT2.CancelarUltimaVenda(numeroSessao,
                codigoDeAtivacao,
                chave,
                dadosCancelamento);
        }

        public override IntPtr AssociarAssinatura(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] String assinaturaCNPJ)
        {
            return DriverSAT2.AssociarAssinatura(numeroSessao,
                codigoDeAtivacao,
                CNPJ,
                assinaturaCNPJ);
        }

        public override IntPtr ConfigurarInterfaceDeRede(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosConfiguracao)
        {
            return DriverSAT2.ConfigurarInterfaceDeRede(numeroSessao,
                codigoDeAtivacao,
                dadosConfiguracao);
        }

        public override IntPtr ComunicarCertificadoICPBRASIL(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String certificado)
        {
             return DriverSAT2.ComunicarCertificadoICPBRASIL(numeroSessao,
                codigoDeAtivacao,
                certificado);
        }

        public override IntPtr BloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT2.BloquearSAT(numeroSessao,
                codigoDeAtivacao);
        }

        public override IntPtr DesbloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT2.DesbloquearSAT(numeroSessao,
                codigoDeAtivacao);
        }

        public override IntPtr ExtrairLogs(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT2.ExtrairLogs(numeroSessao,
                codigoDeAtivacao);
        }

        public override IntPtr AtualizarSoftwareSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT2.AtualizarSoftwareSAT(numeroSessao,
                codigoDeAtivacao);
        }

        public override IntPtr ConsultarUltimaSessaoFiscal(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            // Like the other forwarders, this performs no validation, and any exception from the
            // native binding propagates to the caller.
            return DriverSAT2.ConsultarUltimaSessaoFiscal(numeroSessao,
                codigoDeAtivacao);
        }
    }
}
