using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.KDS;
using Xunit;

namespace Enterprise.Tests.Tools
{
    /// <summary>The legacy KDS (112) on the ERP database: the order the CMT server hands on (TouchOrderItemOfTheKdsPrinterGoesToTheKds runs the insert), then an item cancelled.</summary>
    [Collection("ErpLibs.Db")]
    public class KdsTests
    {
        // Job: an item of an order on the KDS is cancelled by its reference and barcode; the other item stays open.
        [Fact]
        public void KdsItemCancelled()
        {
            var db = new DatabaseConnection("SQLSERVER", "127.0.0.1", DevolucaoTests.NewDbName(), "sa", "sa");
            db.Open();
            db.ExecuteNonQuery("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, CODSETORKDS) VALUES (1, '789001', 'PIZZA', 3)");
            db.ExecuteNonQuery("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, CODSETORKDS) VALUES (2, '789002', 'SUCO', 4)");
            var kds = new bsKds(db, new ExceptionHandler());
            var pedido = new mdPedido();
            pedido.capa.codigo = 5;
            pedido.capa.origem = "CMT";
            foreach (var cod in new[] { "789001", "789002" })
                pedido.itens.Add(new mdItem { codigo = cod, descricao = cod, quantidade = 1, id_referencia = "1" + cod.Substring(5), status = "AB", itemMonitor = new mdItemMonitor(-1, 2) });
            string erro;
            Assert.True(kds.gravarPedido(pedido, out erro, false), erro);
            Assert.True(kds.CancelaItem(11, "789001", out erro), erro);
            Assert.Equal("CA", db.GetDataTable("SELECT STATUS FROM KDS_ITEM WHERE CODIGO = '789001'").Rows[0][0]);
            Assert.Equal("AB", db.GetDataTable("SELECT STATUS FROM KDS_ITEM WHERE CODIGO = '789002'").Rows[0][0]);
        }
    }
}
