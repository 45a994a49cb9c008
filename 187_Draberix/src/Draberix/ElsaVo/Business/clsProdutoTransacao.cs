/*
 * Data holder for a product transaction. The value and date-time are kept as strings, and
 * codCompra as an integer.
 */
namespace Draberix.ElsaVo.Business
{
    public class clsProdutoTransacao
    {
        public int codCompra { get; set; }
        public string codigoProduto { get; set; }
        public string valorProduto { get; set; }
        public string DDD { get; set; }
        public string fone { get; set; }
        public string dataHoraOperacao { get; set; }
    }
}
