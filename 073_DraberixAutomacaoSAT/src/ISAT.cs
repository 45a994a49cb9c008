/*
 * Contract for operating a SAT device: sending and cancelling sales, querying the device and its
 * configuration, activation and signature association, blocking, logs and software update. Each
 * method returns a RetornoSAT, and any further data comes back through out parameters.
 */
using System.Collections.Generic;
using Draberix.Automacao.SAT;

namespace Draberix.Automacao.SAT
{
    public interface ISAT
    {
        #region FiscalMethods
        /// <summary>
        /// The last three parameters are optional and default to 0, null and 0, so callers may pass
        /// only the required data.
        /// </summary>
        RetornoSAT EnviaVenda(List<ProdutoSAT> listProduto, ConsumidorSAT consumidor,
            EntregaSAT entrega, List<PagamentoSAT> listPgto, EmitenteSAT emitente, TotalSat total,
            string ifoAdicional, out InfoRetornoCuponsSAT infoRetornoCFe, int cooUltimaVenda = 0,
            string chaveUltimaVenda = null, decimal totalVendaAtual = 0);

        /// <summary>
        /// The cpfCnpj string carries either kind of identifier; results arrive in infoRetornoCFe.
        /// </summary>
        RetornoSAT CancelaVenda(string chaveAcesso, string cpfCnpj, out InfoRetornoCuponsSAT infoRetornoCFe);
        #endregion

        RetornoSAT ConsultarSAT();

        RetornoSAT ConsultaStatus(out Status status);

        RetornoSAT LeConfiguracao(out ConfiguracaoSAT cfg);

        RetornoSAT LeVersaoDLL(out string versaoDll);

        RetornoSAT VerificaDllFabricante();

        #region "Configuração do SAT"
        RetornoSAT AssociaAssinaturaAC(string CNPJEmit, string CNPJSoft, string signAC);
        RetornoSAT AtivarSAT(string CNPJEmit, int cUF, int tipoCert);
        RetornoSAT SetaConfiguracao(string codAtivacao, string assinaturaAC, string numCaixa, IAT_SAT iat, int CasasDecimaisValor, string cnpjSoftware = null);
        #endregion

        #region "Operações de Bloqueio"
        RetornoSAT BloquearSAT();
        RetornoSAT DesbloquearSAT();
        #endregion

        #region "Diagnóstico"
        RetornoSAT ExtrairLogs(out string logs);
        #endregion

        #region "Atualização de Software"
        RetornoSAT AtualizarSoftwareSAT();
        #endregion
    }
}
