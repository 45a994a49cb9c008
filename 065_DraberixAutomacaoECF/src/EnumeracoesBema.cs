/*
 * Defines the enums that the ECF interfaces take and return. Most of them add alias names that
 * share the value of a base member, so any alias compares equal to its base member.
 */
using System;

namespace Draberix.Automacao.ECF
{
    /// <summary>
    /// Total is 0 and Parcial is 1, and every later name is an alias of one of them. ToString on
    /// such a value may therefore return any of the names that share it.
    /// </summary>
    public enum CORTE_IF
    {
        Total,

        Parcial,

        PARCIAL = Parcial,
        COMPLETO = Total,
        cPapel = Parcial,
        TOTAL = Total,
        CORTE_TOTAL = Total,
        CorteTotal = Total,
        CorteParcial = Parcial
    }

    /// <summary>
    /// No member has an explicit value, so members number 0 to 20 in declaration order: CRO is 0
    /// and CDC is 20. Inserting or reordering a member changes the code of every member after it.
    /// </summary>
    public enum CONTADOR_IF
    {
        CRO,

        CRZ,

        CRZ_Restante,

        CVC,

        GNF,

        GRG,

        NFC,

        CFC,

        CRG,

        COOi,

        COOf,

        COO,

        CON,

        CNC,

        CCF,

        CFD,

        CBP,

        CMV,

        CBC,

        NCN,

        CDC
    }

    [Serializable]
    public enum IAD_IF
    {
        ACRESCVLR = 3,

        ACRESCPERC = 2,

        DESCVLR = 1,

        DESCPERC = 0,

        ACRESCIMO_VLR = ACRESCVLR,
        ACRESCIMO_PERC = ACRESCPERC,
        DESCONTO_VLR = DESCVLR,
        DESCONTO_PERC = DESCPERC,
        Acrescimo = ACRESCVLR,
        Acrescimo_Percentual = ACRESCPERC,
        Desconto = DESCVLR,
        Desconto_Percentual = DESCPERC,
        D = DESCVLR,
        AcrescimoValor = ACRESCVLR,
        AcrescimoPorc = ACRESCPERC,
        DescontoValor = DESCVLR,
        DescontoPorc = DESCPERC,
        PorSubTotalAcrescimo = ACRESCVLR,
        PorSubTotalDesconto = DESCVLR,
        iAc = ACRESCVLR,
        sD = DESCVLR,
        sAc = DESCVLR,
        SemAcrescimoDesconto = DESCVLR,
        AcrescimoPercent = ACRESCPERC,
        AcrescimoPercentual = ACRESCPERC,
        DescontoPercent = DESCPERC,
        DescontoPercentual = DESCPERC,
        DESCONTO = DESCVLR,
        ND = DESCVLR,
        AcresimoPercentual = ACRESCPERC,
        NENHUM = DESCVLR,
        ItemRegistroValAcrescido = ACRESCVLR,
        ItemRegistroPercentAcrescido = ACRESCPERC,
        ItemRegistroValDescontado = DESCVLR,
        ItemRegistroPercentDescontado = DESCPERC
    }

    [Serializable]
    public enum IAT_IF
    {
        Arredondamento = 0,

        Truncamento = 1,

        ISSQN = Truncamento,
        Bloqueio = Arredondamento,
        A = Arredondamento,
        T = Truncamento
    }

    [Serializable]
    public enum LMF_IF
    {
        /// <summary>
        /// Completa takes the value 2 implicitly because it follows Simplificada = 1.
        /// </summary>
        Simplificada = 1,

        Completa,

        COMPLETA = Completa,
        MF = Simplificada,
        Reduzida = Simplificada,
        MFD = Completa,
        Detalhada = Completa,
        Alternativo = Simplificada
    }

    [Serializable]
    public enum FPGTO_IF
    {
        /// <summary>
        /// Numbering starts at 1, so TICKET through OUTROS are 2 to 5 and 0 matches no member.
        /// </summary>
        DINHEIRO = 1,

        TICKET,

        CHEQUE,

        CARTAO,

        OUTROS
    }

    public enum STRZ_IF
    {
        Executada = 0,

        Pendente
    }
}
