/*
 * Collects the inputs for a financial entry as public fields. The constructor fills nine of them:
 * value, party, title number and letter, reference, issue date, transaction type, history text and
 * item handler. CodVendedor, CodPlanoContasPadrao and CodCentroCustoPadrao stay 0 until a caller
 * sets them directly.
 */
using System;
using Draberix.Solus.Financeiro.DO;
using Draberix.Solus.Financeiro.UI;

namespace Draberix.Solus.Financeiro.ML
{
    public class clsParamLancamentoFinanceiro
    {
        public DateTime DtEmissao;
        /// <summary>
        /// Field initializers run before the constructor body, so the constructor's arguments
        /// replace these defaults.
        /// </summary>
        public decimal ValorCompra = 0;
        public int CodCliForn = 0;
        public int CodNrTitulo = 0;
        public int IdRef = 0;
        public string LetraNrTitulo = "";
        public TipoTransEnum TipoTrans = TipoTransEnum.Debito;
        public int CodVendedor = 0;
        public int CodPlanoContasPadrao = 0;
        public int CodCentroCustoPadrao = 0;
        public string Historico = "";
        /// <summary>
        /// Stored exactly as passed, so it may be null when no handler is given.
        /// </summary>
        public ItensLancamentoEventHandler ItensLancamento = null;

        public clsParamLancamentoFinanceiro(decimal aValorCompra, int aCodCliForn, int aCodNrTitulo, int aIdRef, string aLetraNrTitulo,
            DateTime aDtEmissao, TipoTransEnum aTipoTrans, string aHistorico, ItensLancamentoEventHandler aItens)
        {
            ValorCompra = aValorCompra;
            CodCliForn = aCodCliForn;
            CodNrTitulo = aCodNrTitulo;
            IdRef = aIdRef;
            LetraNrTitulo = aLetraNrTitulo;
            DtEmissao = aDtEmissao;
            TipoTrans = aTipoTrans;
            Historico = aHistorico;
            ItensLancamento = aItens;

        }
    }
}
