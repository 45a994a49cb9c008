namespace ClsSerializar
{
    /// <summary>
    /// Members take int values 0 through 47 in declaration order, so CANCELADO is 0 and ID_EXTERNO
    /// is 47; inserting or reordering a member anywhere before ID_EXTERNO shifts the number of
    /// every member after it.
    /// </summary>
    public enum enmVDAPDV
    {
        CANCELADO,
        CODLOJA,
        CODPDV,
        CODCLIENTE,
        CODOPERADOR,
        CODMOVIMENTO,
        COO,
        DTEMISSAO,
        TIPO_VENDA,
        VLRCOMPRA,
        VLRDESC,
        VLRACRES,
        VLRTOTAL,
        VLRPAGO,
        VLRTROCO,
        DESC_COMISSAO,
        DTMOVTO,
        CLI_NOME,
        CLI_CPF,
        CLI_CNPJ,
        CODCOMANDA,
        CODPEDIDO,
        VLRTOTALPONTOS,
        MODELOECF,
        NUMSERIEECF,
        NOMEOPERADOR,
        IDPDV_FEC_COMANDA,
        REGIME_TRIBUTACAO,
        REGIME_INCIDENCIA,
        ALIQIMPCFSN,
        LASTUPDATESQL,
        TOTIMPOSTOCF,
        TOTIMPOSTOFED,
        TOTIMPOSTOEST,
        TOTIMPOSTOMUN,
        PERCIMPOSTOCF,
        PERCIMPOSTOFED,
        PERCIMPOSTOEST,
        PERCIMPOSTOMUN,
        MODELODOC,
        CHAVEACESSO,
        ASSQRCODE,
        SERIE,
        PROTOCOLOAUTORIZACAO,
        DATAHORAAUTORIZACAO,
        AMBIENTE,
        ENDERECOCLIENTE,
        ID_EXTERNO
    }

    /// <summary>
    /// Its three members are numbered 0 to 2, so DTEMISSAO here is 1, while DTEMISSAO is 7 in
    /// enmVDAPDV and 9 in enmITEM; same-named members of different enums are separate values of
    /// separate types and do not convert into one another.
    /// </summary>
    public enum enmVDAOBSERVACAO
    {
        OBSERVACAO,
        DTEMISSAO,
        HREMISSAO
    }

    /// <summary>
    /// Numbered 0 to 57 in declaration order, from CANCELADO at 0 to DESCRALIQ at 57; inserting or
    /// reordering a member renumbers every member below the change.
    /// </summary>
    public enum enmITEM
    {
        CANCELADO,
        CODBARRA,
        QTDE,
        VLRVENDA,
        VLRTOTAL,
        CODVENDEDOR,
        PERC_COMISSAO,
        NRSERIE,
        NRRECEITA,
        DTEMISSAO,
        IMPORTADO,
        CODBARRA_EMBALAGEM,
        CODPROD,
        CODTIPOPRODUTO,
        CSTCOFINS,
        CSTPIS,
        EX_IPI,
        PERCCOFINS,
        PERCPIS,
        NAT_RECEITA_PIS,
        NAT_RECEITA_COFINS,
        UNIDADE,
        DESCRICAO,
        IDREF,
        CSTICMS,
        ORIGEM,
        CODCFOP,
        VLRDESC,
        VLRACRES,
        TOTIMPOSTO_BASEICMS,
        TOTIMPOSTO_ALIQICMS,
        TOTIMPOSTO_VLRICMS,
        TOTIMPOSTO_BASEISSQN,
        TOTIMPOSTO_ALIQISSQN,
        TOTIMPOSTO_VLRISSQN,
        TOTIMPOSTO_BASEPISCREDITO,
        TOTIMPOSTO_VLRPISCREDITO,
        TOTIMPOSTO_VLRPIS,
        TOTIMPOSTO_BASECOFINSCREDITO,
        TOTIMPOSTO_VLRCOFINSCREDITO,
        TOTIMPOSTO_VLRCOFINS,
        TOTIMPOSTO,
        TOTIMPOSTOFED,
        TOTIMPOSTOEST,
        TOTIMPOSTOMUN,
        PERCIBPT,
        PERCIBPTFED,
        PERCIBPTEST,
        PERCIBPTMUN,
        NCM,
        PERCPIS_ENTRADA,
        PERCCOFINS_ENTRADA,
        BASEPIS,
        VLRPIS,
        BASECOFINS,
        VLRCOFINS,
        PERCICMS,
        DESCRALIQ

    }


    /// <summary>
    /// Nine members with no explicit values, VDA at 0 through TEF at 8, so each number depends only
    /// on its position in this list.
    /// </summary>
    public enum enmTabs
    {
        VDA,
        ITEM,
        FORMA,
        FINANCEIRO,
        MAPARESUMO,
        CANCELAMENTO,
        FECHAMENTO,
        FECHAMENTOFORMA,
        TEF
    }

    /// <summary>
    /// Numbered 0 to 37, with DTMAPA at 0 and TOT_CANCELAMENTONF at 37; TOT_TA through TOT_TP run
    /// consecutively from 17 to 32, so a member added among them moves every later number.
    /// </summary>
    public enum enmMAPARESUMO
    {
        DTMAPA,
        PDV,
        NRECF,
        NRREDUCOES,
        REINICIO,
        COO_INICIAL,
        COO_FINAL,
        CANCEL_FISCAL,
        GTINICIAL,
        GTTOTAL,
        TOT_BRUTO,
        TOT_LIQUIDO,
        TOT_CANCELAMENTO,
        TOT_DESCONTO,
        TOT_ISENTO,
        TOT_NAOTRIBUTADO,
        TOT_SUBTRIBUTARIA,
        TOT_TA,
        TOT_TB,
        TOT_TC,
        TOT_TD,
        TOT_TE,
        TOT_TF,
        TOT_TG,
        TOT_TH,
        TOT_TI,
        TOT_TJ,
        TOT_TK,
        TOT_TL,
        TOT_TM,
        TOT_TN,
        TOT_TO,
        TOT_TP,
        TOT_ACRESCIMO,
        TOT_OPNF,
        TOT_ACRESCIMONF,
        TOT_DESCONTONF,
        TOT_CANCELAMENTONF

    }

}
