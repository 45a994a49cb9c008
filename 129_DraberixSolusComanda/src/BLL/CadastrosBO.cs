using Draberix.Solus.Comanda.DAL;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.BLL
{
    /// <summary>
    /// Vendedores da comanda (CDVENDEDORES).
    /// </summary>
    public class VendedorBO
    {
        private CDVENDEDORESDAO _CDVENDEDORESDAO;

        public VendedorBO(DBSOLUSContext dbsolus)
        {
            _CDVENDEDORESDAO = new CDVENDEDORESDAO(dbsolus);
        }
    }

    /// <summary>
    /// Produtos vendidos na comanda (CDPRODUTOS).
    /// </summary>
    public class ProdutoBO
    {
        private CDPRODUTOSDAO _CDPRODUTOSDAO;

        public ProdutoBO(DBSOLUSContext dbsolus)
        {
            _CDPRODUTOSDAO = new CDPRODUTOSDAO(dbsolus);
        }
    }

    /// <summary>
    /// Parâmetros do ponto de venda (PARAM_PONTOVENDA).
    /// </summary>
    public class Param_PontoVendaBO
    {
        private PARAM_PONTOVENDADAO _PARAM_PONTOVENDADAO;

        public Param_PontoVendaBO(DBSOLUSContext dbsolus)
        {
            _PARAM_PONTOVENDADAO = new PARAM_PONTOVENDADAO(dbsolus);
        }
    }
}
