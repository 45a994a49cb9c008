using System;
using System.Data.SqlClient;
using System.IO;
using Draberix.Database;
using Draberix.Solus;
using Draberix.Solus.MovEstoque;
using Draberix.Solus.Param;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>
    /// The ERP libraries as their callers use them, on a fresh DBSOLUS (database/dbsolus.sql) in the SQL Server
    /// stand-in on 127.0.0.1:1433. One class, so the static Dados.db of 145 is never shared between tests running at once.
    /// </summary>
    public class ErpLibsTests
    {
        static string Schema(string file)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "database", file))) dir = dir.Parent;
            return File.ReadAllText(Path.Combine(dir.FullName, "database", file));
        }

        /// <summary>A fresh database loaded from database/&lt;file&gt;, opened through 042 as the ERP opens it.</summary>
        internal static DatabaseConnection NewDb(string file = "dbsolus.sql")
        {
            string name = Path.GetFileNameWithoutExtension(file) + "_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + name + ";User ID=sa;Password=sa;"))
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
    }
}
