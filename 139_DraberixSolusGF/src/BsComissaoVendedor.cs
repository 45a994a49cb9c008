/*
 * Computes per-seller commission totals for a sale from a list of commission items, looking up
 * each seller's name in the database. The class keeps the connection given to its constructor.
 * CalculaComissaoVendedor reduces the items to one entry per seller code, sums each seller's
 * active commissions, applies two percentage discounts in turn, and calls RetNomeVendedor for the
 * name.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;






namespace Draberix.Solus.GF
{
    public class BsComissaoVendedor
    {

        #region atributos
        private Draberix.Framework.Data.DatabaseConnection db;
        #endregion

        #region constutores
        public BsComissaoVendedor(Draberix.Framework.Data.DatabaseConnection adb)
        {
            this.db = adb;
        }
        #endregion


        /// <summary>
        /// Queries the name only when the provider is Firebird; any other provider, or any
        /// exception, yields an empty string.
        /// </summary>
        private string RetNomeVendedor(int CodVend)
        {
            try
            {
                switch (this.db.Provider)
                {
                    case Draberix.Framework.Data.DbConnectionProvider.Firebird:
                        DataSet ds = db.GetDataSet("select nome from cad_vendedor where id_vendedor = " + CodVend.ToString());
                        string IdRet = ds.GetCell<string>("nome");
                        return IdRet;
                    default:
                        return "";

                }

            }
            catch
            {
                return "";
            }
        
        }

        #region Métodos  de Comissão Vendedor
        public List<MdVendedorComissao> CalculaComissaoVendedor(decimal PercDescVenda, decimal PercDescComissao, List<MdProdComissao> ItensVenda)
        {
            List<MdVendedorComissao> ListaVendedorComissao = new List<MdVendedorComissao>();

            // The delegate counts items as equal when their seller codes match, so the loop below
            // runs once per result entry.
            List<MdProdComissao> ListaDistinctVendedor = Generic.Distinct<MdProdComissao>(ItensVenda, delegate(MdProdComissao c, MdProdComissao x)
            {
                return c.CodVendedor == x.CodVendedor;
            }).ToList<MdProdComissao>();

            //Percorre os produtos dos pedidos emitidos
            foreach (MdProdComissao item in ListaDistinctVendedor)
            {

                //pega os itens ativos do vendedor
                List<MdProdComissao> ListaItensVenda = ItensVenda.FindAll(i => i.Ativo && (i.CodVendedor == item.CodVendedor));

                MdVendedorComissao objVendedorComissao = new MdVendedorComissao();
                objVendedorComissao.CodVendedor = item.CodVendedor;
                objVendedorComissao.Nome = RetNomeVendedor(item.CodVendedor);
                // A seller whose items are all inactive still gets an entry, with a commission of
                // 0.
                objVendedorComissao.ValorComissao = ListaItensVenda.Sum(p => p.VlrComissao);

                // The two discounts compound rather than add: a total of 200 with a 10% sale
                // discount gives 180, and a 5% commission discount then gives 171.
                objVendedorComissao.ValorComissao = objVendedorComissao.ValorComissao * (100 - PercDescVenda) / 100;
                objVendedorComissao.ValorComissao = objVendedorComissao.ValorComissao * (100 - PercDescComissao) / 100;
                ListaVendedorComissao.Add(objVendedorComissao);


            }



            return ListaVendedorComissao;
        }


 #endregion



    }
}
