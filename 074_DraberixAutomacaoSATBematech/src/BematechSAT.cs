/*
 * Connects the abstract SAT contract to BemaSAT32.dll. The constructor tags the instance with a
 * maker name. Two methods pass the library name to inherited helpers for presence and version
 * checks. Every device operation forwards its arguments unchanged to the matching static import in
 * DriverSAT and returns the native result as is. Apart from the maker name and the dependency
 * list, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Draberix.Automacao.SAT;

namespace Draberix.Automacao.SAT.Bematech
{
    public class BematechSAT : SAT, ISAT
    {
        #region Dll

        /// <summary>
        /// Only the verification and version helpers below read this value. The imports in
        /// DriverSAT carry their own copy of the file name, so changing this constant does not
        /// change which library the device calls load.
        /// </summary>
        public const String dll = "BemaSAT32.dll";

        // Armazena somente as Dlls de dependencia usadas na classe.
        // Ex: LibFgcomm.dll Qrencode.dll lFgcom.dll
        List<String> dlls_dependencias = new List<String>();

        #endregion

        public BematechSAT()
        {
            // Fabricante is inherited from SAT. The name written here is what tells this adapter
            // apart from BematechSAT2, which sets a different one.
            Fabricante = "Bematech";
        }

        public override RetornoSAT VerificaDllFabricante()
        {
            // Nothing in this class adds to the dependency list. The check therefore receives the
            // main library name with an empty list, and the helper's RetornoSAT is returned
            // without inspection.
            RetornoSAT result = VerificarDlls(dll, dlls_dependencias);
            return result;
        }

        public override RetornoSAT LeVersaoDLL(out String versaoDll)
        {
            // versaoDll is filled by the inherited LerVersaoDLL through its own out parameter.
            RetornoSAT result = LerVersaoDLL(dll, out versaoDll);
            return result;
        }

        public override IntPtr ConsultarSAT(Int32 numeroSessao)
        {
            // The pointer from the library is neither read nor released here, so converting it and
            // any cleanup fall to the caller.
            return DriverSAT.ConsultarSAT(numeroSessao);
        }

        /// <summary>
        /// MarshalAs on these override parameters has no effect on managed-to-managed calls.
        /// Conversion to an ANSI BSTR happens at the DriverSAT declaration, so marshalling changes
        /// belong there.
        /// </summary>
        public override IntPtr ConsultarStatusOperacional(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtivarSAT(Int32 numeroSessao, Int32 subComando, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ, Int32 cUF)
        {
            return DriverSAT.AtivarSAT(numeroSessao,
                subComando,
                codigoDeAtivacao,
                CNPJ,
                cUF);
        }

        public override IntPtr TesteFimAFim(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosVenda)
        {
            return DriverSAT.TesteFimAFim(numeroSessao,
                codigoDeAtivacao,
                dadosVenda);
        }

        public override IntPtr EnviarDadosVenda(Int32 numeroSessao, String codigoDeAtivacao, String dadosVenda)
        {
            // Its strings reach a DriverSAT import declared without MarshalAs, so they cross as
            // null-terminated ANSI pointers rather than as AnsiBStr.
            return DriverSAT.EnviarDadosVenda(numeroSessao,
                codigoDeAtivacao,
                dadosVenda);
        }

        public override IntPtr CancelarUltimaVenda(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String chave, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosCancelamento)
        {
            return DriverSAT.CancelarUltimaVenda(numeroSessao,
                codigoDeAtivacao,
                chave,
                dadosCancelamento);
        }

        public override IntPtr AssociarAssinatura(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] String assinaturaCNPJ)
        {
            return DriverSAT.AssociarAssinatura(numeroSessao,
                codigoDeAtivacao,
                CNPJ,
                assinaturaCNPJ);
        }

        public override IntPtr ConfigurarInterfaceDeRede(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosConfiguracao)
        {
            return DriverSAT.ConfigurarInterfaceDeRede(numeroSessao,
                codigoDeAtivacao,
                dadosConfiguracao);
        }

        public override IntPtr ComunicarCertificadoICPBRASIL(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String certificado)
        {
             return DriverSAT.ComunicarCertificadoICPBRASIL(numeroSessao,
                codigoDeAtivacao,
                certificado);
        }

        public override IntPtr BloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.BloquearSAT(numeroSessao,
                codigoDeAtivacao);
        }

        public override IntPtr DesbloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.DesbloquearSAT(numeroSessao,
                codigoDeAtivacao);
        }

        public override IntPtr ExtrairLogs(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.ExtrairLogs(numeroSessao,
                codigoDeAtivacao);
        }

        public override IntPtr AtualizarSoftwareSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.AtualizarSoftwareSAT(numeroSessao,
                codigoDeAtivacao);
        }

        public override IntPtr ConsultarUltimaSessaoFiscal(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            // None of these operations check their arguments. A missing library or entry point
            // surfaces as the runtime's exception thrown from the DriverSAT call.
            return DriverSAT.ConsultarUltimaSessaoFiscal(numeroSessao,
                codigoDeAtivacao);
        }
    }
}
