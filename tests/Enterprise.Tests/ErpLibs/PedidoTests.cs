using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Draberix.Solus.Financeiro.ML;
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
        // "order moves stock" on, each item's stock is moved with the order in its note; then the salesperson's commission.
        [Fact]
        public void PedidoGravaItensEMovimentaEstoque()
        {
            var db = ErpLibsTests.NewDb();
            foreach (string p in new[] { "1, '111', 'SUCO UVA', 10", "2, '222', 'PAO', 4" })
                Exec(db, "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, PRECOVEND, PRECOCUSTO, ESTOATU, UNIDADE, INATIVO, CODTRIB, CODALIQ, IDNCM, COMPOSICAO, EMBALAGEM, PESAVEL, COMISSAO) " +
                    "VALUES (" + p + ", 2, 20, 'UN', 'N', 1, 1, 1, 'N', 'N', 'N', 5)");
            Exec(db, "INSERT INTO CDTRIBUTACAO (CODTRIB, SITTRIB, DESCRICAO, ORIGEM) VALUES (1, '00', 'TRIBUTADO', '0')");
            Exec(db, "INSERT INTO CDALIQUOTA (CODALIQ, DESCRECF, PERCENTUAL) VALUES (1, 'T18', 18)");
            Exec(db, "INSERT INTO CDNCM (IDNCM, CODNCM) VALUES (1, '22021000')");
            Exec(db, "INSERT INTO CDUNIDADES (UNIDADE, PERMFRACIONAR) VALUES ('UN', 'N')");
            Exec(db, "INSERT INTO CDCOLABORADORES (IDCDCOLABORADORES, NOME) VALUES (3, 'MARIA')");
            Exec(db, "INSERT INTO CDVENDEDORES (CODVENDEDOR, IDCDCOLABORADORES, DIA_PGTO) VALUES (5, 3, 10)");
            var par = new Parametros(db);
            par.Vendas.Open();
            par.Vendas.PedidoAlteraEstoque = true;
            Assert.True(par.Vendas.Save());

            var ped = new bsPEDIDO(db, new SqlAssistant(db));
            ped.Tab.DTEMISSAO = new DateTime(2026, 3, 15);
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
                item.Tab.CODVENDEDOR = 5;
                ped.PedidoItens.Add(item);
            }
            Assert.True(ped.Save(enmCrud.Insert), db.LastError);
            Assert.True(ped.Tab.CODPEDIDO > 0);
            DataSet itens = db.AsDataset("SELECT CODBARRA, QTDE, TOTALITEM FROM PEDIDOITEM WHERE CODPEDIDO = " + ped.Tab.CODPEDIDO + " ORDER BY CODBARRA");
            Assert.Equal(2, itens.Tables[0].Rows.Count);
            Assert.Equal(20m, Convert.ToDecimal(itens.Tables[0].Rows[0]["TOTALITEM"]));
            Assert.Equal(28m, db.SQL("SELECT VLRTOTAL FROM PEDIDO WHERE CODPEDIDO = " + ped.Tab.CODPEDIDO).ToDecimal());
            Assert.Equal(2, db.SQL("SELECT COUNT(*) FROM MOV_ESTOQUE WHERE OBS LIKE 'Emissão Pedido: " + ped.Tab.CODPEDIDO + " %'").ToInt());

            // Commission: 5% of each item for the salesperson, due on the salesperson's pay day (10th) of the next
            // month, since the order was issued after it; the order's dates are read day first (Brazilian setting).
            CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
                Lancamento.ObjComissaoVendedor.Clear();
                ped.calculaComissaoVendedor();
                Assert.Single(Lancamento.ObjComissaoVendedor);
                Assert.Equal(5, Lancamento.ObjComissaoVendedor[0].ObjComissaoVendedores.CodVendedor);
                Assert.Equal(1.40m, Lancamento.ObjComissaoVendedor[0].ObjComissaoVendedores.ValorComissao);
                Assert.Equal(new DateTime(2026, 4, 10), Lancamento.ObjComissaoVendedor[0].DtVencimento);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
                Lancamento.ObjComissaoVendedor.Clear();
                Lancamento.CodFornecedor = 0;
            }
        }

        // An order saved without items yet: its header is stored and the save reports success.
        [Fact]
        public void PedidoSemItensGravaECabecalhoRetornaSucesso()
        {
            var db = ErpLibsTests.NewDb();
            var ped = new bsPEDIDO(db, new SqlAssistant(db));
            ped.Tab.DTEMISSAO = new DateTime(2026, 3, 15);
            ped.Tab.HREMISSAO = DateTime.Now;
            ped.Tab.CODCLI = 10;
            Assert.True(ped.Save(enmCrud.Insert), db.LastError);
            Assert.Equal(1, db.SQL("SELECT COUNT(*) FROM PEDIDO WHERE CODPEDIDO = " + ped.Tab.CODPEDIDO).ToInt());
        }

        // 130 partial settlement of a title (bsLANC_FIN.BaixaLancamento): the paid part is closed as "<number>/1" and the
        // remainder reopened under the title's number. An overdue title asks its new due date in mdfPedeVcto, driven here
        // through its own handlers: no date before the title's issue, and the picked day without its time.
        [Fact]
        public void BaixaParcialReabreORestanteComNovoVencimento()
        {
            DateTime emissao = new DateTime(2026, 3, 15);
            using (var mdf = new mdfPedeVcto(emissao))
            {
                typeof(mdfPedeVcto).GetMethod("mdfPedeVcto_Load", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(mdf, new object[] { mdf, EventArgs.Empty });
                var dtVcto = (DateTimePicker)Enterprise.Tests.OldStack.Ui.Find(mdf, "dtVcto");
                Assert.Throws<ArgumentOutOfRangeException>(() => dtVcto.Value = emissao.AddDays(-1));
                dtVcto.Value = new DateTime(2026, 5, 20, 15, 30, 0);
                Assert.Equal(new DateTime(2026, 5, 20), mdf.dataVcto);
            }

            var db = ErpLibsTests.NewDb();
            var tit = new bsLANC_FIN(db, new SqlAssistant(db));
            tit.Tab.NRTITULO = "123";
            tit.Tab.TIPOTRANS = "R";
            tit.Tab.STATUS = "AB";
            tit.Tab.DTEMISSAO = emissao;
            tit.Tab.DTVENC = db.DateTimeServer().Date.AddDays(10);
            tit.Tab.VLRTITULO = 150m;
            Assert.True(tit.Save(enmCrud.Insert), db.LastError);
            tit.VlrPagar = 150m;
            Assert.True(tit.BaixaLancamento(100m, true), db.LastError);

            DataTable t = db.AsDataset("SELECT NRTITULO, STATUS, VLRPAGO, VLRTITULO, DTVENC FROM LANC_FIN ORDER BY IDLANCFIN").Tables[0];
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("123/1", t.Rows[0]["NRTITULO"]);
            Assert.Equal("BP", t.Rows[0]["STATUS"]);
            Assert.Equal(100m, Convert.ToDecimal(t.Rows[0]["VLRPAGO"]));
            Assert.Equal("123", t.Rows[1]["NRTITULO"]);
            Assert.Equal("AB", t.Rows[1]["STATUS"]);
            Assert.Equal(50m, Convert.ToDecimal(t.Rows[1]["VLRTITULO"]));
            // Not yet due: the remainder keeps the due date without asking.
            Assert.Equal(tit.Tab.DTVENC.Date, Convert.ToDateTime(t.Rows[1]["DTVENC"]).Date);
        }

        // An order item whose sale price was changed by hand (10 down to 8) keeps that price when it is opened and saved again.
        [Fact]
        public void ItemComPrecoAlteradoMantemOPrecoAoRegravar()
        {
            var db = ErpLibsTests.NewDb();
            var item = new bsPEDIDOITEM(db, new SqlAssistant(db));
            item.Tab.CODPEDIDO = 1;
            item.Tab.CODBARRA = "111";
            item.Tab.QTDE = 2m;
            item.Tab.PRECOVENDORIG = 10m;
            item.Tab.PRECOVEND = 8m;
            item.Tab.PRECOVENDMODIFICADO = true;
            item.Tab.TOTALITEM = 16m;
            Assert.True(item.Save(enmCrud.Insert), db.LastError);
            int id = db.SQL("SELECT MAX(CODPEDIDOITEM) FROM PEDIDOITEM").ToInt();

            var aberto = new bsPEDIDOITEM(db, new SqlAssistant(db));
            aberto.Open(id);
            Assert.True(aberto.Save(enmCrud.Update), db.LastError);
            Assert.Equal(8m, db.SQL("SELECT PRECOVEND FROM PEDIDOITEM WHERE CODPEDIDOITEM = " + id).ToDecimal());
        }
    }
}
