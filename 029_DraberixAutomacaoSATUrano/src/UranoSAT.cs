/*
 * Plugs the Urano SAT device into the shared SAT base class and the ISAT contract by naming the
 * manufacturer and supplying its library name. The DLL checks hand the library name to base-class
 * helpers. Every device-operation override forwards its arguments unchanged to the matching
 * DriverSAT import and returns that IntPtr as is. No state is kept between calls apart from the
 * manufacturer name and the empty dependency list.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using Draberix.Automacao.SAT;


namespace Draberix.Automacao.SAT.Urano
{
    public class UranoSAT : SAT, ISAT
    {

        /// <summary>
        /// Used only by the DLL checks below. DriverSAT's DllImport attributes spell the name as
        /// their own literals, so changing this constant does not change which library the calls
        /// load.
        /// </summary>
        public const string dll = @"sat.dll"; 

        /// <summary>
        /// Empty, so VerificarDlls is given no additional libraries to look for besides the main
        /// one.
        /// </summary>
        private List<string> dlls_dependencias = new List<string>() {};

        /// <summary>
        /// The base constructor runs first, then Fabricante is set, replacing anything the base
        /// assigned to it.
        /// </summary>
        public UranoSAT() : base() 
        {
            Fabricante = "Urano";
        }

        /// <summary>
        /// Returns whatever RetornoSAT VerificarDlls produces for sat.dll and the empty dependency
        /// list, with no extra handling here.
        /// </summary>
        public override RetornoSAT VerificaDllFabricante()
        {
            RetornoSAT retorno = VerificarDlls(UranoSAT.dll, this.dlls_dependencias);
            return retorno; 
        }

        /// <summary>
        /// versaoDll is filled by LerVersaoDLL, and its value on a failed read depends on that
        /// helper.
        /// </summary>
        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            RetornoSAT retorno = LerVersaoDLL(UranoSAT.dll, out versaoDll);
            return retorno;
        }
        
        /// <summary>
        /// Pure forwarder: no argument check, no error handling and no reading of the returned
        /// pointer happen here, so callers must interpret the IntPtr themselves.
        /// </summary>
        public override IntPtr ConsultarSAT(Int32 numeroSessao)
        {
            return DriverSAT.ConsultarSAT(numeroSessao);
        }

        /// <summary>
        /// On these managed overrides the MarshalAs attributes do not affect a managed-to-managed
        /// call; the string is marshalled by the attributes on the DriverSAT import it is passed
        /// to.
        /// </summary>
        public override IntPtr ConsultarStatusOperacional(Int32 numeroSessao,
                                     [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtivarSAT(Int32 numeroSessao,
                                     Int32 subComando,
                                     [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                     [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ,
                                     Int32 cUF)
        {
            return DriverSAT.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
        }

        public override  IntPtr TesteFimAFim(Int32 numeroSessao,
                                         [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                         [MarshalAs(UnmanagedType.AnsiBStr)] String dadosVenda)
        {
            return DriverSAT.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        /// <summary>
        /// Its plain strings reach DriverSAT.EnviarDadosVenda, whose declaration uses default ANSI
        /// string marshalling rather than AnsiBStr.
        /// </summary>
        public override IntPtr EnviarDadosVenda(Int32 numeroSessao,
                                             String codigoDeAtivacao,
                                             String dadosVenda)
        {
            return DriverSAT.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        public override IntPtr CancelarUltimaVenda(Int32 numeroSessao,
                                     [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                     [MarshalAs(UnmanagedType.AnsiBStr)] String chave,
                                     [MarshalAs(UnmanagedType.AnsiBStr)] String dadosCancelamento)
        {
            return DriverSAT.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);
        }


        public override IntPtr AssociarAssinatura(Int32 numeroSessao,
                                    [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                    [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ,
                                    [MarshalAs(UnmanagedType.AnsiBStr)] String assinaturaCNPJ)
        {
            return DriverSAT.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ);
        }


        /// <summary>
        /// The modifiers and signature are split across lines but form one ordinary override of
        /// ConfigurarInterfaceDeRede.
        /// </summary>
        public override 


           IntPtr ConfigurarInterfaceDeRede(Int32 numeroSessao,
                                           [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                           [MarshalAs(UnmanagedType.AnsiBStr)] String dadosConfiguracao)
        {
            return DriverSAT.ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao);
        }

        public override IntPtr ComunicarCertificadoICPBRASIL(Int32 numeroSessao,
                                                          [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                                          [MarshalAs(UnmanagedType.AnsiBStr)] String certificado)
        {
            return DriverSAT.ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado);
        }

        public override IntPtr BloquearSAT(Int32 numeroSessao,
                                        [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.BloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr DesbloquearSAT(Int32 numeroSessao,
                                           [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.DesbloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ExtrairLogs(Int32 numeroSessao,
                                        [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.ExtrairLogs(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtualizarSoftwareSAT(Int32 numeroSessao,
                                                 [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ConsultarUltimaSessaoFiscal(Int32 numeroSessao,
                                                        [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao)
        {
            return DriverSAT.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao);
        }
    }
}
