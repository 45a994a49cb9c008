using System;
using System.Data.SqlClient;
using System.IO;
using Draberix.Database;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Draberix.Solus;
using Draberix.Solus.Comanda;
using Draberix.Solus.Comanda.ML;
using Draberix.Solus.Comanda.Services;
using Draberix.Solus.MapaMesa;
using Draberix.Solus.MovEstoque;
using Draberix.Solus.Param;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>
    /// The ERP libraries as their callers use them, on a fresh DBSOLUS (database/dbsolus.sql) in the SQL Server
    /// stand-in on 127.0.0.1:1433. One class, so the static Dados.db of 145 is never shared between tests running at once.
    /// </summary>
    [Collection("ErpLibs.Db")]
    public class ErpLibsTests
    {
        internal static string Schema(string file)
        {
            var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(ErpLibsTests).Assembly.Location));
            while (!File.Exists(Path.Combine(dir.FullName, "database", file))) dir = dir.Parent;
            return File.ReadAllText(Path.Combine(dir.FullName, "database", file));
        }

        /// <summary>A fresh database loaded from database/&lt;file&gt;, opened through 042 as the ERP opens it.</summary>
        internal static DatabaseConnection NewDb(string file = "dbsolus.sql")
        {
            string name = Path.GetFileNameWithoutExtension(file) + "_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Idle pooled connections of the earlier tests' databases are given back, so the server keeps few open.
            SqlConnection.ClearAllPools();
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + name + ";User ID=sa;Password=sa;Pooling=false;"))
            {
                c.Open();
                new SqlCommand(Schema(file), c).ExecuteNonQuery();
            }
            var db = new DatabaseConnection("SQLSERVER", name, "127.0.0.1", "sa", "sa");
            Assert.Equal(enmDatabaseStatus.Connected, db.Status);
            return db;
        }

        static void Exec(DatabaseConnection db, string sql)
        {
            Assert.True(db.ToModify(sql), db.LastError + "\n" + sql);
        }

        // 145: the ERP reads and saves its parameters through Parametros (PARAM_GERAL, PARAM_VENDAS).
        [Fact]
        public void ParametrosSaveAndReadBack()
        {
            var db = NewDb();
            var par = new Parametros(db);
            Assert.True(par.Geral.Open());
            par.Geral.DigitsQtde = 3;
            par.Geral.TipoImpRemota = enmTipoImpRemota.MULTIPLA;
            Assert.True(par.Geral.Save());
            Assert.True(par.Vendas.Open());
            par.Vendas.PedidoTipoMontagemItem = enmTipoMontagem.Maior;
            par.Vendas.TipoComissao = enmTipoComissao.Vendedor;
            Assert.True(par.Vendas.Save());

            var lido = new Parametros(db);
            lido.Geral.Open();
            lido.Vendas.Open();
            Assert.Equal(3, lido.Geral.DigitsQtde);
            Assert.Equal(enmTipoImpRemota.MULTIPLA, lido.Geral.TipoImpRemota);
            Assert.Equal(enmTipoMontagem.Maior, lido.Vendas.PedidoTipoMontagemItem);
            Assert.Equal(enmTipoComissao.Vendedor, lido.Vendas.TipoComissao);
        }

        static void Produto(DatabaseConnection db, int codprod, string codbarra, string descricao, decimal preco, decimal estoque)
        {
            Exec(db, "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, PRECOCUSTO, ESTOATU, INATIVO, CODTRIB, CODALIQ, IDNCM, COMPOSICAO, EMBALAGEM, PESAVEL) "
                + "VALUES (" + codprod + ", '" + codbarra + "', '" + descricao + "', '" + descricao + "', 'UN', " + preco.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + ", 2, " + estoque.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", 'N', 1, 1, 1, 'N', 'N', 'N')");
        }

        // 137: a product is found by its barcode and by an alternate code, with its ICMS taxation, rate and NCM.
        [Fact]
        public void FindProdFindsByBarcodeAndAlternateWithTaxes()
        {
            var db = NewDb();
            Exec(db, "INSERT INTO CDTRIBUTACAO (CODTRIB, SITTRIB, DESCRICAO, ORIGEM) VALUES (1, '00', 'TRIBUTADO', '0')");
            Exec(db, "INSERT INTO CDALIQUOTA (CODALIQ, DESCRECF, PERCENTUAL) VALUES (1, 'T18', 18)");
            Exec(db, "INSERT INTO CDNCM (IDNCM, CODNCM, PERCIMPOSTONACIONAL_IBPT) VALUES (1, '22021000', 13.45)");
            Exec(db, "INSERT INTO CDUNIDADES (UNIDADE, PERMFRACIONAR) VALUES ('UN', 'N')");
            Produto(db, 10, "7891000100103", "REFRIGERANTE LATA", 4.5m, 12);
            Exec(db, "INSERT INTO CDALTERNATIVO (CODBARRA, BARRA) VALUES ('7891000100103', '789100010099')");

            var find = new FindProd(db, new dbUtils(db));
            Prod p = new Prod();
            Assert.True(find.BuscaProduto(ref p, "7891000100103"), find.GetMsgError());
            Assert.Equal(10, p.CodProd);
            Assert.Equal("REFRIGERANTE LATA", p.Descricao);
            Assert.Equal(4.5m, p.VlrVenda);
            Assert.Equal("T18", p.Aliquota);
            Assert.Equal("22021000", p.Ncm);

            Prod alt = new Prod();
            Assert.True(find.BuscaProduto(ref alt, "789100010099"), find.GetMsgError());
            Assert.Equal("7891000100103", alt.CodBarra);

            Prod nenhum = new Prod();
            Assert.False(find.BuscaProduto(ref nenhum, "000"));
        }

        // 144: stock in, out and set by barcode, each movement logged in MOV_ESTOQUE.
        [Fact]
        public void AlterarEstoqueMovesStockByBarcode()
        {
            var db = NewDb();
            Produto(db, 20, "7890000000200", "ARROZ 5KG", 25m, 10);
            var ae = new AlterarEstoque(db, new dbUtils(db), 0, 1, "ADMIN");
            Assert.True(ae.Start("7890000000200", 5, "COMPRA", TipoMovimentacao.Entrada, 0));
            Assert.Equal(15m, AlterarEstoque.PesquisaEstoque(db, new dbUtils(db), "7890000000200", 0));
            Assert.True(ae.Start("7890000000200", 2, "VENDA", TipoMovimentacao.Saida, 0));
            Assert.Equal(13m, AlterarEstoque.PesquisaEstoque(db, new dbUtils(db), "7890000000200", 0));
            Assert.True(ae.Start("7890000000200", 40, "INVENTARIO", TipoMovimentacao.Atribuicao, 0));
            Assert.Equal(40m, AlterarEstoque.PesquisaEstoque(db, new dbUtils(db), "7890000000200", 0));
            Assert.Equal(3, db.SQL("SELECT COUNT(*) FROM MOV_ESTOQUE WHERE CODBARRA = '7890000000200'").ToInt());
            Assert.Equal(13m, db.SQL("SELECT ESTOATU FROM MOV_ESTOQUE WHERE TIPO = 'A'").ToDecimal());
            // The month-end stock position was recorded before the first change of the main stock.
            Assert.Equal(10m, db.SQL("SELECT ESTOQUE FROM INVENTARIO WHERE CODPROD = 20").ToDecimal());
        }

        // 144: a composite product moves each component by its recipe quantity times the quantity moved.
        [Fact]
        public void AlterarEstoqueMovesComponentsOfAFractionalQuantity()
        {
            var db = NewDb();
            Produto(db, 21, "7890000000210", "CESTA", 50m, 0);
            Produto(db, 22, "7890000000220", "FEIJAO 1KG", 8m, 10);
            Exec(db, "UPDATE CDPRODUTOS SET COMPOSICAO = 'S' WHERE CODBARRA = '7890000000210'");
            Exec(db, "INSERT INTO CDCOMPOSICAO (CODCOMPOSICAO, CODBARRA_COMP, CODBARRA_PROD, QTDE) VALUES (1, '7890000000210', '7890000000220', 2)");
            var ae = new AlterarEstoque(db, new dbUtils(db), 0, 1, "ADMIN");
            ae.Alterar_Estoque("7890000000210", 1.5m, "DEVOLUCAO", TipoMovimentacao.Entrada, "CREDITO_CLI", 1, "ADMIN", DateTime.Now);
            Assert.Equal(13m, AlterarEstoque.PesquisaEstoque(db, new dbUtils(db), "7890000000220", 0));
        }

        static void Item(DatabaseConnection db, int id, int comanda, string codbarra, decimal qtde, decimal total, int status, DateTime quando)
        {
            var inv = CultureInfo.InvariantCulture;
            Exec(db, "INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, CODVENDEDOR, QTDE, PRECOVENDA, VLRTOTAL, STATUS, DATA, HORA, DTMOVTO) VALUES ("
                + id + ", " + comanda + ", '" + codbarra + "', 1, " + qtde.ToString(inv) + ", " + (total / qtde).ToString(inv) + ", " + total.ToString(inv) + ", " + status
                + ", '" + quando.ToString("yyyy-MM-dd") + "', '" + quando.ToString("HH:mm:ss") + "', '" + quando.ToString("yyyy-MM-dd") + "')");
        }

        // 129: a comanda is put on a table, its items read, one item transferred, the table sent to billing; the table
        // statistics of 129 and 142 (Touch's map) count it.
        [Fact]
        public void ComandaOnTableItemsTransferAndBilling()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var db = NewDb();
            foreach (int cod in new[] { 10, 11, 20, 21 })
                Exec(db, "INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (" + cod + ", 'S', 0)");
            var bo = new Facade(db, new Parametros(db)).comandaBO;

            Assert.Equal(StatusMesa.Disponivel, bo.GetStatusComanda(10));
            Assert.Equal("", bo.AdicionarComandaAMesa(10, 20));
            Assert.Equal(StatusMesa.Aberta, bo.GetStatusComanda(10));
            Assert.Equal(20, bo.GetCodigosComandasVinculadasByCodigoMesa(10).Single().CODCOMANDA);
            // The same comanda cannot go on a second table.
            Assert.Equal("A comanda informada já foi adicionada a outra mesa!", bo.AdicionarComandaAMesa(11, 20));
            Assert.Empty(bo.GetCodigosComandasVinculadasByCodigoMesa(11));

            Produto(db, 10, "7891000100103", "REFRIGERANTE LATA", 4.5m, 12);
            Produto(db, 20, "7890000000200", "ARROZ 5KG", 25m, 10);
            DateTime agora = db.DateTimeServer();
            Item(db, 1, 10, "7891000100103", 2, 9m, 1, agora);
            Item(db, 2, 10, "7890000000200", 1, 25m, 1, agora);
            Assert.Equal(2, bo.GetItemsByCODCOMANDA(10).Count);
            Assert.Equal(1, bo.GetCountMesasOcupadas());

            // Transfer of item 2 to comanda 21: the item moves and the transfer is kept in its history table.
            var item = bo.GetItemsByCODCOMANDA(10).Single(i => i.CODBARRA == "7890000000200");
            Exec(db, "UPDATE CMTCOMANDAVDA SET CODCOMANDA = 21 WHERE ID = 2");
            Assert.True(bo.gravaHistTransfItens(new List<mdItemTransferencia> { new mdItemTransferencia {
                tipoItem = TipoItemComanda.Principal, idCmtComandaVda = 2, codBarra = item.CODBARRA, codComandaOrigem = 10, codComandaDestino = 21,
                qtde = item.QTDE.Value, vlrTotal = item.VLRTOTAL.Value, data = agora, hora = agora, dhtransferencia = agora, descricao = "ARROZ 5KG" } }));
            Assert.Single(bo.GetItemsByCODCOMANDA(10));
            Assert.Equal(21, db.SQL("SELECT CODCOMANDA_DESTINO FROM CMTCOMANDAVDA_TRANSFERENCIA WHERE IDCMTCOMANDAVDA = 2").ToInt());

            // The table goes to billing: it can no longer be used, and the comanda cannot leave it.
            Assert.True(bo.setarStatusComanda(10, (int)StatusMesa.Cobranca));
            bool pedePessoas;
            Assert.Equal("Mesa em Cobrança", bo.VerificaStatusParaUtilizar(10, 0, out pedePessoas));

            var ind = new bsINDICADORES(db);
            Assert.Equal("2", ind.MesasAtivas());
            Assert.Equal(34m, ind.ValorTotalMesasDataAtual());
            // Only what was sold in the last hour counts; an item from two hours ago does not.
            Item(db, 3, 11, "7890000000200", 1, 25m, 1, agora.AddHours(-2));
            Assert.Equal(34m, ind.ValorTotalMesasUltimaHora());
        }

        // 129's dashboard on a machine set to month-first dates (the server reads dates day first): the tables paid on
        // the business day are counted and summed.
        [Fact]
        public void IndicadoresDasMesasPagasNoDia()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            var db = NewDb();
            Exec(db, "INSERT INTO PARAM_VENDAS (HRMOVTO) VALUES ('00:00:00')");
            var bo = new Facade(db, new Parametros(db)).comandaBO;
            DateTime agora = db.DateTimeServer();
            Item(db, 1, 10, "7891000100103", 2, 9m, 2, agora);
            Item(db, 2, 10, "7890000000200", 1, 25m, 2, agora);
            Assert.Equal(1, bo.GetCountMesasPagasDataAtual());
            Assert.Equal(34m, bo.GetValorTotalMesasPagasDataAtual());
        }
    }
}
