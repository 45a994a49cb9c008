/* Acesso as funções do SAT.                      
*/

using System;
using System.Collections.Generic;

namespace Draberix.Automacao.SAT.Gertec
{
    /// <summary>
    /// Gertec-specific implementation of SAT and ISAT: the utility methods hand the library name to
    /// helpers of the base class, and every device method is a one-line pass-through to DriverSAT.
    /// </summary>
    public class GertecSAT : SAT, ISAT
    {
        /// <summary>
        /// Used only to name the library for the base-class checks; the DllImport attributes in
        /// DriverSAT carry their own literal, so renaming the library means changing both.
        /// </summary>
        public const string dll = "GERSAT.dll";
        /// <summary>
        /// No code in this class adds to the list, so VerificarDlls receives it empty for this
        /// manufacturer.
        /// </summary>
        private List<string> dlls_dependencias = new List<string>();               

        public GertecSAT()
        {
            // Sets the inherited manufacturer name at construction, before any other method can
            // run.
            Fabricante = "Gertec";  
        }

        #region Funções utilitárias que não são do SAT.

        #region VerificaDllFabricante

        public override RetornoSAT VerificaDllFabricante()
        {
            // The base helper decides how the library and its dependencies are checked; this
            // override only supplies the Gertec file name and the dependency list.
            RetornoSAT ret = base.VerificarDlls(GertecSAT.dll, dlls_dependencias);
            return ret;
        }
        #endregion

        #region LeVersaoDLL
        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            // versaoDll is filled by the base helper, which must assign it as an out argument; its
            // RetornoSAT is returned as is.
            RetornoSAT ret = base.LerVersaoDLL(GertecSAT.dll, out versaoDll);
            return ret;
        }
        #endregion

        #endregion
        #region Funções do Driver do dispositivo SAT.

        public override IntPtr ConsultarSAT(int numeroSessao)
        {
            // Each device method forwards its arguments in the same order and returns the native
            // IntPtr unchanged, adding no validation or exception handling, so checks are left to
            // the caller and the driver.
            return DriverSAT.ConsultarSAT(numeroSessao);
        }

        public override IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtivarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string CNPJ, int cUF)
        {
            // subComando and cUF reach the driver exactly as given; this layer does not
            // range-check them.
            return DriverSAT.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
        }

        public override IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            return DriverSAT.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        public override IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            // This wrapper reaches the one binding besides ConsultarStatusOperacional whose
            // strings use default marshaling rather than AnsiBStr.
            return DriverSAT.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);
        }

        public override IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento)
        {
            return DriverSAT.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);
        }

        public override IntPtr AssociarAssinatura(int numeroSessao, string codigoDeAtivacao, string CNPJ, string assinaturaCNPJ)
        {
            return DriverSAT.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ);
        }

        public override IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao, string dadosConfiguracao)
        {
            return DriverSAT.ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao);
        }

        public override IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao, string certificado)
        {
            return DriverSAT.ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado);
        }

        public override IntPtr BloquearSAT(int numeroSessao, string codigoDeAtivacao)
        {
            return DriverSAT.BloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr DesbloquearSAT(int numeroSessao, string codigoDeAtivacao)
        {
            return DriverSAT.DesbloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao)
        {
            return DriverSAT.ExtrairLogs(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr AtualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao)
        {
            return DriverSAT.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);
        }

        public override IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, string codigoDeAtivacao)
        {
            return DriverSAT.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao);
        }
        #endregion
    }
}
