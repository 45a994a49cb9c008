namespace PDV.BL
{
    /// <summary>
    /// A product sold in the till period, with its quantity, for the stock count of the closing.
    /// </summary>
    public class FecCaixaProdutoVendido
    {
        public int IdProduto { get; set; }
        public decimal Quantidade { get; set; }
    }
}
