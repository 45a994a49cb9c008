using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Config;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Solus.EnviaDadosPDV;
using Enterprise.Tests.OldStack;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>The loads the ERP sends to the PDV, through their own entry points on a fresh DBSOLUS.</summary>
    [Collection("ErpLibs.Db")]
    public class CargasPdvTests
    {
        // 135: a full reload writes the PDV script (deletes, then the inserts of the registers) into one SRV*.pdvN file per installed till.
        [Fact]
        public void EnviaDadosWritesTheReloadScriptForEachInstalledPdv()
        {
            DatabaseConnection db = ErpLibsTests.NewDb();
            Assert.True(db.ToModify("INSERT INTO CDBANCOS (CODBANCO, DESCRICAO, INATIVO) VALUES (341, 'BANCO ITAU', 'N')"));
            Assert.True(db.ToModify("INSERT INTO PARAM_PDV (PDV, INSTALADO) VALUES (1, 'S')"));
            string pasta = Path.Combine(Path.GetTempPath(), "srv_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            var erros = new System.Collections.Generic.List<string>();
            // The script is written beside the program (its own clean-up looks in the current folder).
            string arqScript = Application.StartupPath + "\\script.sql";
            File.Delete(arqScript);
            try
            {
                EnviaDadosPDV.PastaServer = pasta;
                EnviaDadosPDV.RefazAtualizacao = true;
                EnviaDadosPDV.OnOpen = false;
                var envia = new EnviaDadosPDV(db, new dbUtils(db), new SqlAssistant(db));
                envia.mostraExcecao += erros.Add;
                envia.mostraErro += erros.Add;
                envia.ProcessaDados();

                string arq = Directory.GetFiles(pasta).Single();
                Assert.EndsWith(".pdv1", arq);
                string script = File.ReadAllText(arq);
                Assert.Contains("DELETE FROM CAD_BANCOS", script);
                Assert.True(script.Contains("INSERT INTO CAD_BANCOS (CODBANCO,NOME) VALUES (341,'BANCO ITAU')"), script + string.Join("\n", erros));
                Assert.True(script.IndexOf("DELETE FROM CAD_BANCOS") < script.IndexOf("INSERT INTO CAD_BANCOS"));
            }
            finally
            {
                EnviaDadosPDV.PastaServer = "";
                EnviaDadosPDV.RefazAtualizacao = false;
                EnviaDadosPDV.OnOpen = true;
                Directory.Delete(pasta, true);
                File.Delete(arqScript);
            }
        }

        static object Sql(string banco, string sql)
        {
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + banco + ";User ID=sa;Password=sa;Pooling=false;"))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        // 002 -> 134: the CFG's parameter load for a new till (Cargas.cargaParametros) finds the PDV supervisor database
        // linked to DBSOLUS, sends company, keyboard, till, PDV and SYNOZA parameters there and releases the load to that till.
        [Fact]
        public void CargaParametrosSendsTheTillParametersToTheSupervisor()
        {
            DatabaseConnection db = ErpLibsTests.NewDb();
            string solus = db.ConnectionParams[1], sup = "supervisor_pdv_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Sql(solus, "INSERT INTO CDTECLADO (CODTECLADO, NOMETECLADO, DTALTER, HRALTER) VALUES (1, 'PADRAO', '2026-12-01', '10:00:00');"
                + "INSERT INTO PARAM_GERAL (DIGITS_VENDA) VALUES (2); INSERT INTO PARAM_PDV_GERAL (TIPO_MONT_ITEM) VALUES ('C');"
                + "INSERT INTO PARAM_PDV (PDV, INSTALADO, MODULO, DESCRICAO, NOME_TECLADO) VALUES (1, 'S', '0', 'CAIXA 1', 'PADRAO');"
                + "INSERT INTO CFG_SYNOZA (PASTA_SERVER) VALUES ('/tmp/srv')");
            Sql(sup, ErpLibsTests.Schema("supervisor_pdv.sql"));
            Sql(sup, "INSERT INTO param_integrador (id_empresa, ativo, nome_bd_externo) VALUES (1, 1, '" + solus + "')");

            // The table list the program ships beside it (empty here: the supervisor load does not read it).
            string cfg = Application.StartupPath + "\\CfgSql_1.27.bin";
            File.WriteAllText(cfg, "");
            // A message box (no supervisor database found, a till consuming a load) is closed and fails the test.
            var caixas = new System.Collections.Generic.List<string>();
            Timer fecha = null;
            fecha = Ui.WhenOpen(f => f.GetType().Name.Contains("MessageBox"), f => { caixas.Add(f.Text); f.Close(); fecha.Start(); });
            // The load writes its dates as the tills' Brazilian machines write them (dd/MM/yyyy).
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            try
            {
                Global.Db = new _Db(new[] { "SQLSERVER", solus, "127.0.0.1", "sa", "sa" });
                bool ok = Cargas.cargaParametros(new[] { 1 });
                Assert.Empty(caixas);
                Assert.True(ok);
            }
            finally { fecha.Dispose(); File.Delete(cfg); Global.Db = null; System.Threading.Thread.CurrentThread.CurrentCulture = cultura; }

            Assert.Equal("EMPRESA", Sql(sup, "SELECT razao_social FROM imp_cad_empresa WHERE id_empresa = 1"));
            Assert.Equal("PADRAO", Sql(sup, "SELECT descricao FROM imp_cad_teclado WHERE id_teclado = 1"));
            Assert.Equal("CAIXA 1", Sql(sup, "SELECT descricao FROM imp_cad_pdv WHERE cod_pdv = 1"));
            Assert.Equal(1, Convert.ToInt32(Sql(sup, "SELECT COUNT(*) FROM imp_param_pdv WHERE id_empresa = 1")));
            Assert.Equal("/tmp/srv", Sql(sup, "SELECT dir_arq_servidor FROM param_synoza"));
            Assert.Equal(1, Convert.ToInt32(Sql(sup, "SELECT carga_autorizada FROM carga_pdv WHERE cod_pdv = 1 AND tipo = 'parametros'")));
        }

        // 002 -> 136: the CFG's product load (Cargas.cargaProdutos) sends the products changed since the last load to the
        // supervisor database the tills load from, with the open promotions, and marks the product load sent to the chosen till.
        [Fact]
        public void CargaProdutosSendsChangedProductsToTheSupervisor()
        {
            DatabaseConnection db = ErpLibsTests.NewDb();
            string solus = db.ConnectionParams[1], sup = "supervisor_pdv_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string pasta = Path.Combine(Path.GetTempPath(), "srv_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            Sql(solus, "INSERT INTO CDTIPOPRODUTO (CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO) VALUES (1, 'REVENDA', 'S', 'N');"
                + "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, PRECOCUSTO, INATIVO, CODTRIB, CODALIQ, IDNCM, CODTIPOPRODUTO, DTALTER, HRALTER) "
                + "VALUES (10, '7891000100103', 'CAFE 500G', 'CAFE 500G', 'UN', 12.5, 8, 'N', 1, 1, 1, 1, '2026-12-13', '10:00:00');"
                + "INSERT INTO PARAM_PDV (PDV, INSTALADO, DESCRICAO) VALUES (1, 'S', 'CAIXA 1');"
                + "INSERT INTO CDPROMOCAO (CODPROMO, DESCRICAO, STATUS, DATADE, DATAATE, PROMO_SEM_VENC, CARTAO_PROMOCAO) VALUES (5, 'NATAL', 'AB', '2026-12-01', '2099-12-31', 'N', 'N');"
                + "INSERT INTO CDPROMOCAOITEM (CODPROMO, CODBARRA, STATUS, PRECOVEND, PRECOPROMO, DESCRICAO, TIPOPROMOCAO) VALUES (5, '7891000100103', 'AB', 12.5, 9.9, 'CAFE 500G', 0);"
                + "INSERT INTO CFG_SYNOZA (PASTA_SERVER) VALUES ('" + pasta + "')");
            Sql(sup, ErpLibsTests.Schema("supervisor_pdv.sql"));
            Sql(sup, "INSERT INTO param_integrador (id_empresa, ativo, nome_bd_externo) VALUES (1, 1, '" + solus + "')");

            var caixas = new System.Collections.Generic.List<string>();
            Timer fecha = null;
            fecha = Ui.WhenOpen(f => f.GetType().Name.Contains("MessageBox"), f => { caixas.Add(f.Text); f.Close(); fecha.Start(); });
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            try
            {
                Global.Db = new _Db(new[] { "SQLSERVER", solus, "127.0.0.1", "sa", "sa" });
                bool semItens;
                bool ok = Cargas.cargaProdutos(new DateTime(2026, 12, 1), new ProgressBar(), new[] { 1 }, out semItens);
                Assert.Empty(caixas);
                Assert.True(ok);
                Assert.False(semItens);
            }
            finally { fecha.Dispose(); Global.Db = null; System.Threading.Thread.CurrentThread.CurrentCulture = cultura; Directory.Delete(pasta, true); }

            Assert.Equal("CAFE 500G", Sql(sup, "SELECT descricao FROM imp_cad_produto WHERE id_produto = 10"));
            Assert.Equal(12.5m, Convert.ToDecimal(Sql(sup, "SELECT vlr_preco_venda FROM imp_cad_produto WHERE id_produto = 10")));
            Assert.Equal(10, Convert.ToInt32(Sql(sup, "SELECT id_produto FROM imp_cad_produto_codbarra WHERE cod_barra = '7891000100103'")));
            Assert.Equal(1, Convert.ToInt32(Sql(sup, "SELECT COUNT(*) FROM carga_pdv WHERE cod_pdv = 1 AND tipo = 'produtos'")));
            // The open promotion goes with its product's promotional price.
            Assert.Equal(9.9m, Convert.ToDecimal(Sql(sup, "SELECT vlr_preco_promo FROM imp_promocao_item WHERE id_promocao = 5 AND id_produto = 10")));
        }
    }
}
