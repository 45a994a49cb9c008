/*
 * One invoice item: its number, extra product text, and nested product and tax structs, linked by
 * infNFe_Id.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosDet
    {
        public int det_Id;
        public int NumeroItemNF;
        public string InformacaoAdicionalProduto;
        public int infNFe_Id;

        public ralmefenDadosProduto ralmefen_prod;
        public ralmefenDadosImpostos ralmefen_imposto;
    }
}
