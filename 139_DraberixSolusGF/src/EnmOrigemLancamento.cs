namespace Draberix.Solus.GF
{
    /// <summary>
    /// ENUM da origem do lancamento financeiro
    /// </summary>
    public enum EnmOrigemLancamento
    {
        /// <summary>
        /// Pedido de venda
        /// </summary>
        Pedido_Venda = 0,
        /// <summary>
        /// Cupom
        /// </summary>
        Cupom = 1,
        /// <summary>
        /// Lancamento financeiro
        /// </summary>
        Lancamento_financeiro = 2,
        /// <summary>
        /// Recepcao de nota fiscal
        /// </summary>
        Recepcao_nota_fiscal = 3,
        /// <summary>
        /// Pedido de compra
        /// </summary>
        Pedido_Compra = 4,
        /// <summary>
        /// Emissao de nota fiscal
        /// </summary>
        Emissao_nota_fiscal = 5,
        /// <summary>
        /// Comissao de vendedor
        /// </summary>
        Comissao_vendedor = 6,
        /// <summary>
        /// Pedido web
        /// </summary>
        Pedido_web = 7,
        /// <summary>
        /// Pedido mobile
        /// </summary>
        Pedido_mobCom = 8,
        /// <summary>
        /// Renegociacao
        /// </summary>
        Renegociacao = 9,
        /// <summary>
        /// Lancamento financeiro de cheque de terceiros
        /// </summary>
        Lanacamento_financeiro_cheque_terceiros = 10
    }
}
