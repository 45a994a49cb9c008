namespace Draberix.Solus
{
    public enum enumTabela { CDCLIENTES, CDPRODUTOS }

    public enum tipoValorRateio { VALOR, PERCENT }

    public enum tipoRateioItem { DESCONTO, ACRESCIMO, FRETE, SEGURO }

    public enum enmTipoRegra { CADPRODUTO, ENTRADA_NOTA }

    public enum enmTipoBuscaAliquota { CST }

    public enum enmPeriodoGarantia { SEM_GARANTIA, DIA, SEMANA, MES, ANO }
}
