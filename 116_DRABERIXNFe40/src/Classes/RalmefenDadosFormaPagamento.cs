/*
 * One payment entry: method, amount and change as text, with nested card data, linked by
 * formaPGTO_Id and infNFe_Id.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosFormaPagamento
    {
        public string formaPgto;
        public string valorPagamento;
        public ralmefenDadosCartoes ralmefen_dadosCartoes;
        public int formaPGTO_Id;
        public int infNFe_Id;
        public string vlrTroco;
    }
}
