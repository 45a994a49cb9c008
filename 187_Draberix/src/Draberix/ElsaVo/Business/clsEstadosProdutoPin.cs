/*
 * Pairs a codigoProduto with one estadoProduto, as public fields.
 */
namespace Draberix.ElsaVo.Business
{
    public class clsEstadosProdutoPin
    {
        public string codigoProduto;
        public string estadoProduto;
    }
}
