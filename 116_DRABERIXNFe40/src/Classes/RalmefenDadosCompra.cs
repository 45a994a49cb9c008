/*
 * Public-purchase references of one infNFe record, as text: NotaEmpenhoComprasPublicas, pedido and
 * contrato.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosCompra
    {
        public string NotaEmpenhoComprasPublicas;
        public string InformacaoPedido;
        public string InformacaoContrato;
        public int infNFe_Id;
    }
}
