using System;
using System.IO;
using System.Windows.Forms;
using Balancas;
using Draberix.Database;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Enterprise.Tests.Peripherals
{
    [Collection("Peripherals serial")]
    public class ExportarTXTTests
    {
        static readonly string[] Tabelas =
        {
            "CREATE TABLE CDPRODUTOS (CODBARRA VARCHAR(20), CODSETOR INTEGER, UNIDADE VARCHAR(2), PRECOVEND NUMERIC(15,2), VALBALANCA INTEGER, DESCRBAL VARCHAR(50), INFOBAL VARCHAR(250), PESAVEL VARCHAR(1), INATIVO VARCHAR(1))",
            "CREATE TABLE CDSETORBALANCA (CODSETOR INTEGER, ETIQUETA INTEGER, DESCRICAO VARCHAR(30))",
            "CREATE TABLE CDPROMOCAO (CODPROMO INTEGER, CARTAO_PROMOCAO VARCHAR(1))",
            "CREATE TABLE CDPROMOCAOITEM (CODPROMO INTEGER, CODBARRA VARCHAR(20), STATUS VARCHAR(2), PRECOPROMO NUMERIC(15,2), DATADE TIMESTAMP, DATAATE TIMESTAMP, PROMO_SEM_VENC VARCHAR(1))",
            "INSERT INTO CDSETORBALANCA VALUES (1, 2, 'FRIOS')",
            "INSERT INTO CDPRODUTOS VALUES ('2001230000000', 1, 'KG', 12.50, 5, 'QUEIJO PRATO', '', 'S', 'N')",
            "INSERT INTO CDPRODUTOS VALUES ('7891234567895', 1, 'UN', 3.00, 0, 'NAO PESAVEL', '', 'N', 'N')",
        };

        [Fact]
        public void ExportsWeighedProductsToTheToledoAndFilizolaFiles()
        {
            ComBase(new string[0], (db, dir) =>
            {
                var exportar = new ExportarTXT(db, dir);

                exportar.ExportarMGV(new ProgressBar());
                exportar.ExportarFilizola(new ProgressBar());

                string mgv = Assert.Single(File.ReadAllLines(Path.Combine(dir, "TXITENS.TXT")));
                Assert.StartsWith("01020001230", mgv);
                Assert.Contains("QUEIJO PRATO", mgv);
                string cad = Assert.Single(File.ReadAllLines(Path.Combine(dir, "CADTXT.TXT")));
                Assert.StartsWith("001230PQUEIJO PRATO", cad);
                Assert.StartsWith("FRIOS       001230", Assert.Single(File.ReadAllLines(Path.Combine(dir, "SETORTXT.TXT"))));
            });
        }

        // A promotion ending today (its end date stored without a time) still gives its price on its last day.
        [Fact]
        public void PromotionEndingTodayKeepsItsPriceOnTheLastDay()
        {
            ComBase(new[] { "INSERT INTO CDPROMOCAO VALUES (1, 'N')",
                "INSERT INTO CDPROMOCAOITEM VALUES (1, '2001230000000', 'AT', 9.90, CURRENT_DATE - 1, CURRENT_DATE, 'N')" }, (db, dir) =>
            {
                new ExportarTXT(db, dir).ExportarMGV(new ProgressBar());

                Assert.StartsWith("01020001230000990", Assert.Single(File.ReadAllLines(Path.Combine(dir, "TXITENS.TXT"))));
            });
        }

        /// <summary>A new Firebird database with the tables and the given rows, and an empty export folder.</summary>
        static void ComBase(string[] dados, Action<DatabaseConnection, string> corpo)
        {
            string banco = Path.Combine(Path.GetTempPath(), "d1balanca_" + Guid.NewGuid().ToString("N") + ".fdb");
            string cs = "User=SYSDBA;Password=masterkey;Database=" + banco + ";DataSource=127.0.0.1;Port=3050;Charset=NONE";
            string dir = Path.Combine(Path.GetTempPath(), "d1txt" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            FbConnection.CreateDatabase(cs, 4096, true, true);
            try
            {
                using (var conn = new FbConnection(cs))
                {
                    conn.Open();
                    foreach (string sql in Tabelas)
                        using (var cmd = new FbCommand(sql, conn))
                            cmd.ExecuteNonQuery();
                    foreach (string sql in dados)
                        using (var cmd = new FbCommand(sql, conn))
                            cmd.ExecuteNonQuery();
                }
                corpo(new DatabaseConnection("FIREBIRD", banco, "127.0.0.1", "SYSDBA", "masterkey"), dir);
            }
            finally
            {
                FbConnection.ClearAllPools();
                try { FbConnection.DropDatabase(cs); } catch { }
            }
        }
    }
}
