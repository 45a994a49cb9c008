/*
 * Financial enumerations for transaction direction, where an entry came from, title status, credit
 * check outcomes and entry type.
 */
namespace Draberix.Solus.Financeiro.DO {

    public enum TipoTransEnum {
        Credito ,
        Debito ,
        /// <summary>
        /// Credito and Debito take 0 and 1. Todas is set apart at 101, so it cannot collide with
        /// later direction values.
        /// </summary>
        Todas = 101
    }

    public enum enmOrigemLancamento {
        PEDIDO,
        CUPOM,
        LANCAMENTO_FINANCEIRO,
        ENTRADA_NF,
        MERCADORIAS_COMPRA,
        FATURAMENTO,
        COMISSAO_VENDEDOR,
        PEDIDO_WEB,
        PEDIDO_PDA,
        RENEGOCIACAO,
        LANCAMENTO_FINANCEIRO_CHEQUE_TERCEIROS
    }

    public enum enmStatusFin {
        ABERTO,
        BAIXAPARCIAL,
        BAIXATOTAL,
        CANCELADO,
        PREVISAO
    }

    public enum enmTipoErro {
        NENHUM,
        CLIENTE_SEM_CREDITO,
        ULTRAPASSOU_O_CREDITO,
        CREDITO_JA_LANCADO
    }

    public enum enmTipoLancamento {
        CREDITO,
        DEBITO
    }
}
