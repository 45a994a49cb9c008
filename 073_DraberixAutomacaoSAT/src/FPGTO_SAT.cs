/*
 * Payment method codes backed by int. The five-letter names are aliases of existing members and
 * share their values, so DINHE equals DINHEIRO.
 */
using System;

namespace Draberix.Automacao.SAT
{
    [Serializable()]
    public enum FPGTO_SAT:int
    {
        /// <summary>
        /// The values match the cMP codes listed in MP; for example, CARTAO_DE_DEBITO is 4,
        /// matching "04".
        /// </summary>
        DINHEIRO            = 1,
        CHEQUE              = 2,
        CARTAO_DE_CREDITO   = 3,
        CARTAO_DE_DEBITO    = 4,
        CREDITO_LOJA        = 5,
        VALE_ALIMENTACAO    = 10,
        VALE_REFEICAO       = 11,
        VALE_PRESENTE       = 12,
        VALE_COMBUSTIVEL    = 13,
        OUTROS              = 99,
        DINHE = DINHEIRO,
        CHEQU = CHEQUE,
        CREDI = CARTAO_DE_CREDITO,
        DEBIT = CARTAO_DE_DEBITO,
        OUTRO = OUTROS
    }
}
