using System;
using System.Data;
using Draberix.Database;
using Draberix.Solus.Data;
using Draberix.Solus.Param;
using Draberix.Sql_Assistant;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>130 sales order (bsPEDIDO, compiled inside 128) on a fresh DBSOLUS in the SQL Server stand-in.</summary>
    [Collection("ErpLibs.Db")]
    public class PedidoTests
    {
        static void Exec(DatabaseConnection db, string sql)
        {
            Assert.True(db.ToModify(sql), db.LastError + "\n" + sql);
        }

        // A new order with two items: the header and the items are stored under the order's new number and, with
        // "order moves stock" on, each item's stock is moved with the order in its note.
        [Fact]
        public void PedidoGravaItensEMovimentaEstoque()
        {
            var db = ErpLibsTests.NewDb();
            foreach (string p in new[] { "1, '111', 'SUCO UVA', 10", "2, '222', 'PAO', 4" })
                Exec(db, "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, PRECOVEND, PRECOCUSTO, ESTOATU, UNIDADE, INATIVO, CODTRIB, CODALIQ, IDNCM, COMPOSICAO, EMBALAGEM, PESAVEL) " +
                    "VALUES (" + p + ", 2, 20, 'UN', 'N', 1, 1, 1, 'N', 'N', 'N')");
            var par = new Parametros(db);
            par.Vendas.Open();
            par.Vendas.PedidoAlteraEstoque = true;
            Assert.True(par.Vendas.Save());

            var ped = new bsPEDIDO(db, new SqlAssistant(db));
            ped.Tab.DTEMISSAO = DateTime.Today;
            ped.Tab.HREMISSAO = DateTime.Now;
            ped.Tab.CODCLI = 10;
            ped.Tab.VLRTOTAL = 28m;
            foreach (object[] i in new[] { new object[] { "111", 2m, 10m }, new object[] { "222", 2m, 4m } })
            {
                var item = new bsPEDIDOITEM(db, new SqlAssistant(db));
                item.Tab.CODBARRA = (string)i[0];
                item.Tab.QTDE = (decimal)i[1];
                item.Tab.PRECOVEND = (decimal)i[2];
                item.Tab.TOTALITEM = (decimal)i[1] * (decimal)i[2];
                ped.PedidoItens.Add(item);
            }
            Assert.True(ped.Save(enmCrud.Insert), db.LastError);
            Assert.True(ped.Tab.CODPEDIDO > 0);
            DataSet itens = db.AsDataset("SELECT CODBARRA, QTDE, TOTALITEM FROM PEDIDOITEM WHERE CODPEDIDO = " + ped.Tab.CODPEDIDO + " ORDER BY CODBARRA");
            Assert.Equal(2, itens.Tables[0].Rows.Count);
            Assert.Equal(20m, Convert.ToDecimal(itens.Tables[0].Rows[0]["TOTALITEM"]));
            Assert.Equal(28m, db.SQL("SELECT VLRTOTAL FROM PEDIDO WHERE CODPEDIDO = " + ped.Tab.CODPEDIDO).ToDecimal());
            Assert.Equal(2, db.SQL("SELECT COUNT(*) FROM MOV_ESTOQUE WHERE OBS LIKE 'Emissão Pedido: " + ped.Tab.CODPEDIDO + " %'").ToInt());
        }
    }
}
