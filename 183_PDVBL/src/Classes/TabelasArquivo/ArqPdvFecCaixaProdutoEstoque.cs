/*
 * Minimal stock row: one product id and its sold quantity.
 */
namespace PDV.BL.Classes.TabelasArquivo
{
    public class ArqPdvFecCaixaProdutoEstoque
    {
        public int IdProduto { get; set; }
        public decimal Quantidade { get; set; }
    }
}
