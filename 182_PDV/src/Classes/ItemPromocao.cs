namespace PDV.Classes
{
    /// <summary>
    /// Classe de promoção de itens.
    /// </summary>
    public class ItemPromocao
    {
        #region Campos

        /// <summary>
        /// All fields are public and mutable after construction.
        /// </summary>
        public int idProduto;
        public int qtdeComprada;
        public int qtdePaga;
        /// <summary>
        /// The constructor never sets this, so it starts at 0.
        /// </summary>
        public int qtdeItensInserido;
        public decimal vlrPrecoVenda;
        public decimal vlrPrecoPromo;
        public string descricaoPromo;
        public bool registraPromo;
        #endregion

        /// <summary>
        /// Construtor que recebe o id do produto da promoção, qtde de itens que foi comprada, qtde de itens que foi paga e o vlr de preco de venda,
        /// o preço de venda promocional e a descrição da promoção.
        /// </summary>
        /// <param name="idProduto"></param>
        /// <param name="qtdeComprada"></param>
        /// <param name="qtdePaga"></param>
        /// <param name="registraPromo"></param>
        public ItemPromocao(int idProduto, int qtdeComprada, int qtdePaga, decimal vlrPrecoVenda, decimal vlrPrecoPromo, string descricaoPromo, bool registraPromo)
        {
            // Every argument is stored as given. No check relates qtdePaga to qtdeComprada or the
            // promotional price to the sale price.
            this.idProduto = idProduto;
            this.qtdeComprada = qtdeComprada;
            this.qtdePaga = qtdePaga;
            this.vlrPrecoVenda = vlrPrecoVenda;
            this.vlrPrecoPromo = vlrPrecoPromo;
            this.descricaoPromo = descricaoPromo;
            this.registraPromo = registraPromo;

        }
    }
}
