using System;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Draberix.Config;
using Draberix.Database;
using Draberix.Models;
using Draberix.Solus.EnviaProdPDV;
using Enterprise.Tests.OldStack;
using Xunit;

namespace Enterprise.Tests.Tools
{
    /// <summary>The CFG (002) behind its login and licence check, connected as Program.Main connects it (_Db).</summary>
    [Collection("ErpLibs.Db")]
    public class ConfigTests
    {
        static DatabaseConnection Conecta()
        {
            Global.Db = new _Db(new[] { "SQLSERVER", DevolucaoTests.NewDbName(), "127.0.0.1", "sa", "sa" });
            return Global.Db.Dados;
        }

        // The main window's menu opens the registers; a company is inserted from the register and then edited.
        [Fact]
        public void CompanyInsertedAndEdited()
        {
            var db = Conecta();
            using (var main = new frmPrincipal())
            {
                main.Show();
                Assert.Contains("Cadastros", ((MenuStrip)Ui.Find(main, "menuPrincipal")).Items[0].Text);
            }
            Ui.WhenOpen(f => f is frmCadEmpresa, f =>
            {
                Ui.Find(f, "txtRAZAOSOCIAL").Text = "LOJA DOIS";
                Ui.Find(f, "txtCNPJ").Text = "11222333000181";
                ((mdlBase)f).ToConfirm();
            });
            int cod;
            CadEmpr.Rg_OnInsert(out cod);
            Assert.NotEqual(0, cod);
            Ui.WhenOpen(f => f is frmCadEmpresa, f =>
            {
                Assert.Equal("LOJA DOIS", Ui.Find(f, "txtRAZAOSOCIAL").Text);
                Ui.Find(f, "txtFANTASIA").Text = "DOIS";
                ((mdlBase)f).ToConfirm();
            });
            Assert.Equal(cod, Global.Run(cod, enmStatusForm.Edit, new frmCadEmpresa()));
            Assert.Equal("DOIS", db.SQL("SELECT FANTASIA FROM EMPRESA WHERE CODLOJA = '" + cod + "'").ToString());
        }

        // A register's edit form refuses to save with its first field empty.
        [Fact]
        public void TefWithoutDescriptionRefused()
        {
            var db = Conecta();
            Ui.WhenOpen(f => f is frmCadTef, f =>
            {
                Ui.WhenOpen(m => m.GetType().Name.Contains("MessageBox"), m => { m.Close(); f.Close(); });
                ((mdlBase)f).ToConfirm();
            });
            Assert.Equal(0, Global.Run(new frmCadTef()));
            Assert.Equal(0, db.SQL("SELECT COUNT(*) FROM CDTEF").ToInt());
        }

        // A tab justification is saved with the user signed in.
        [Fact]
        public void JustificationSavedWithUser()
        {
            var db = Conecta();
            Draberix.Solus.Usr.Codigo = 7;
            Ui.WhenOpen(f => f is frmCadJustificativaComanda, f =>
            {
                Ui.Find(f, "txtDescricao").Text = "Cliente desistiu";
                ((mdlBase)f).ToConfirm();
            });
            int cod;
            CadJustificativaComanda.OnInsert(out cod);
            Assert.NotEqual(0, cod);
            Assert.Equal(7, db.SQL("SELECT CODUSUARIO FROM CMTCOMANDAJUSTIFICATIVAS WHERE IDCMTCOMANDAJUSTIFICATIVAS = " + cod).ToInt());
        }
    

        // Till parameters: a new PDV is saved from frmParamPdv, then opened again with its values loaded and edited.
        [Fact]
        public void PdvParametersSavedAndLoaded()
        {
            var db = Conecta();
            Ui.WhenOpen(f => f is frmParamPdv, f =>
            {
                Assert.Equal("1", Ui.Find(f, "txtPDV").Text);
                Ui.Find(f, "txtDescr").Text = "CAIXA 1";
                ((CheckBox)Ui.Find(f, "chkHabilitaComanda")).Checked = true;
                ((mdlBase)f).ToConfirm();
            });
            Assert.Equal(1, Global.Run(new frmParamPdv()));
            Ui.WhenOpen(f => f is frmParamPdv, f =>
            {
                Assert.Equal("CAIXA 1", Ui.Find(f, "txtDescr").Text);
                Assert.True(((CheckBox)Ui.Find(f, "chkHabilitaComanda")).Checked);
                Ui.Find(f, "txtPortaImpressao").Text = "COM2";
                ((mdlBase)f).ToConfirm();
            });
            Assert.Equal(1, Global.Run(1, enmStatusForm.Edit, new frmParamPdv()));
            Assert.Equal("COM2", db.SQL("SELECT PORTA_IMPRESSAO FROM PARAM_PDV WHERE PDV = 1").ToString());
            Assert.Equal(1, db.SQL("SELECT COUNT(*) FROM PARAM_PDV").ToInt());
        }

        // The SAT register first copies the SAT units of the cloud (integration) database linked to this one when it has none.
        [Fact]
        public void SatRegisterCopiesTheCloudUnits()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var db = Conecta();
                string nuvem = "sat_cloud_" + Guid.NewGuid().ToString("N").Substring(0, 10);
                using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + nuvem + ";User ID=sa;Password=sa;Pooling=false;"))
                {
                    c.Open();
                    new SqlCommand("CREATE TABLE param_integrador (nome_bd_externo VARCHAR(100)); INSERT INTO param_integrador VALUES ('" + db.Database + "');"
                        + "CREATE TABLE cad_sat (id_empresa INT, id_sat INT, marca VARCHAR(255), modelo VARCHAR(255), modo_sat VARCHAR(255), cod_ativacao VARCHAR(255), num_serie VARCHAR(255), it_sat VARCHAR(255), inativo BIT, datahora_insercao DATETIME, datahora_alteracao DATETIME, assinatura_ac VARCHAR(4000));"
                        + "INSERT INTO cad_sat VALUES (1, 3, 'ELGIN', 'SMART', 'PRODUCAO', '12345678', '900004019', 'ELGIN', 0, '2026-12-13 10:00:00', '2026-12-13 10:00:00', 'ASSINATURA')", c).ExecuteNonQuery();
                }
                FrmCadSat.VerificaSatCloud();
                Assert.Equal("900004019", db.SQL("SELECT NUM_SERIE FROM CAD_SAT WHERE ID_SAT = 3").ToString());
            }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
        }

        // The copied SAT units keep their state: an active cloud unit stays active, an inactive one inactive.
        [Fact]
        public void SatRegisterCopiesTheCloudUnitsWithTheirState()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var db = Conecta();
                string nuvem = "sat_cloud_" + Guid.NewGuid().ToString("N").Substring(0, 10);
                using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + nuvem + ";User ID=sa;Password=sa;Pooling=false;"))
                {
                    c.Open();
                    new SqlCommand("CREATE TABLE param_integrador (nome_bd_externo VARCHAR(100)); INSERT INTO param_integrador VALUES ('" + db.Database + "');"
                        + "CREATE TABLE cad_sat (id_empresa INT, id_sat INT, marca VARCHAR(255), modelo VARCHAR(255), modo_sat VARCHAR(255), cod_ativacao VARCHAR(255), num_serie VARCHAR(255), it_sat VARCHAR(255), inativo BIT, datahora_insercao DATETIME, datahora_alteracao DATETIME, assinatura_ac VARCHAR(4000));"
                        + "INSERT INTO cad_sat VALUES (1, 3, 'ELGIN', 'SMART', 'PRODUCAO', '12345678', '900004019', 'ELGIN', 0, '2026-12-13 10:00:00', '2026-12-13 10:00:00', 'ASSINATURA');"
                        + "INSERT INTO cad_sat VALUES (1, 4, 'ELGIN', 'SMART', 'PRODUCAO', '12345678', '900004020', 'ELGIN', 1, '2026-12-13 10:00:00', '2026-12-13 10:00:00', 'ASSINATURA')", c).ExecuteNonQuery();
                }
                FrmCadSat.VerificaSatCloud();
                Assert.Equal(0, db.SQL("SELECT INATIVO FROM CAD_SAT WHERE ID_SAT = 3").ToInt());
                Assert.Equal(1, db.SQL("SELECT INATIVO FROM CAD_SAT WHERE ID_SAT = 4").ToInt());
            }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
        }

        // With no supervisor database linked to this one, the SAT register warns and still opens the unit's form, which saves it.
        [Fact]
        public void SatUnitInsertedWithoutASupervisorDatabase()
        {
            var db = Conecta();
            string aviso = null;
            Ui.WhenOpen(m => m.GetType().Name.Contains("MessageBox"), m => { aviso = m.Text; m.Close(); });
            Ui.WhenOpen(f => f is frmCadSat, f =>
            {
                Ui.Find(f, "txtMARCA").Text = "ELGIN";
                Ui.Find(f, "txtNUM_SERIE").Text = "900004021";
                Ui.Find(f, "txtINATIVO").Text = "0";
                ((mdlBase)f).ToConfirm();
            });
            int cod;
            FrmCadSat.Rg_OnInsert(out cod);
            Assert.Equal("Atenção", aviso);
            Assert.Equal("900004021", db.SQL("SELECT NUM_SERIE FROM CAD_SAT WHERE ID_SAT = " + cod).ToString());
        }

        static object Sql(string banco, string sql)
        {
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + banco + ";User ID=sa;Password=sa;Pooling=false;"))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        // 134's table list: the only table is removed (answering Yes) and the list closed; opened again, the list is empty.
        [Fact]
        public void TableListEmptiedIsSaved()
        {
            string arq = Path.Combine(Path.GetTempPath(), "cfgsql_" + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllText(arq, "");
            var cfg = new Draberix.Solus.EnviaCargaPDV.CfgTabelas(arq);
            cfg.Tabelas.Add(new Draberix.Solus.EnviaCargaPDV.ItemCfgTabela { Titulo = "Produtos", Tabela = "CAD_PRODUTOS" });
            cfg.Save();
            Ui.WhenOpen(f => f.GetType().Name == "frmEditList", f =>
            {
                Ui.WhenOpen(m => m.GetType().Name.Contains("MessageBox"), m => { m.DialogResult = DialogResult.Yes; m.Close(); });
                ((ListBox)Ui.Find(f, "lstTab")).SelectedIndex = 0;
                f.GetType().GetMethod("removerToolStripMenuItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
                f.Close();
            });
            try
            {
                Draberix.Solus.EnviaCargaPDV.EnviaCargaPDV.Edit(arq);
                cfg = new Draberix.Solus.EnviaCargaPDV.CfgTabelas(arq);
                cfg.Open();
                Assert.Empty(cfg.Tabelas);
            }
            finally { File.Delete(arq); }
        }

        // The main window's PDV menu sends the parameter load (134: company, keyboard, till, PDV and SYNOZA parameters, the
        // load released to the till), the changed products (136, with their open promotions) and then the products ticked in
        // the selection to the PDV supervisor database linked to DBSOLUS, writing each load to its list box.
        [Fact]
        public void LoadsSentFromTheMainWindowToTheSupervisor()
        {
            var db = Conecta();
            string solus = db.Database, sup = "supervisor_pdv_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string pasta = Path.Combine(Path.GetTempPath(), "srv_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            Sql(solus, "INSERT INTO CDTECLADO (CODTECLADO, NOMETECLADO, DTALTER, HRALTER) VALUES (1, 'PADRAO', '2026-12-01', '10:00:00');"
                + "INSERT INTO PARAM_GERAL (DIGITS_VENDA) VALUES (2); INSERT INTO PARAM_PDV_GERAL (TIPO_MONT_ITEM) VALUES ('C');"
                + "INSERT INTO PARAM_PDV (PDV, INSTALADO, MODULO, DESCRICAO, NOME_TECLADO) VALUES (1, 'S', '0', 'CAIXA 1', 'PADRAO');"
                + "INSERT INTO CDTIPOPRODUTO (CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO) VALUES (1, 'REVENDA', 'S', 'N');"
                + "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, PRECOCUSTO, INATIVO, CODTRIB, CODALIQ, IDNCM, CODTIPOPRODUTO, DTALTER, HRALTER) "
                + "VALUES (10, '7891000100103', 'CAFE 500G', 'CAFE 500G', 'UN', 12.5, 8, 'N', 1, 1, 1, 1, '2026-12-13', '10:00:00');"
                + "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, CODTRIB, CODALIQ, IDNCM, CODTIPOPRODUTO, CODGRUPO, DTALTER, HRALTER) "
                + "VALUES (21, '7891000100221', 'ACUCAR 1KG', 'ACUCAR', 'UN', 5, 'N', 1, 1, 1, 1, 2, '2026-12-01', '10:00:00'), (22, '7891000100222', 'ACUCAR 5KG', 'ACUCAR', 'UN', 20, 'N', 1, 1, 1, 1, 2, '2026-12-01', '10:00:00'),"
                + " (23, '7891000100223', 'ACUCAR 2KG', 'ACUCAR', 'UN', 9, 'N', 1, 1, 1, 1, 2, '2026-12-01', '10:00:00');"
                + "INSERT INTO CDPROMOCAO (CODPROMO, DESCRICAO, STATUS, DATADE, DATAATE, PROMO_SEM_VENC, CARTAO_PROMOCAO) VALUES (5, 'NATAL', 'AB', '2026-12-01', '2099-12-31', 'N', 'N');"
                + "INSERT INTO CDPROMOCAOITEM (CODPROMO, CODBARRA, STATUS, PRECOVEND, PRECOPROMO, DESCRICAO, TIPOPROMOCAO) VALUES (5, '7891000100103', 'AB', 12.5, 9.9, 'CAFE 500G', 0);"
                // The last product load was sent at 9:00 on 13 December: the coffee changed an hour later that day.
                + "INSERT INTO CFG_SYNOZA (PASTA_SERVER, DH_ALTER_PROD) VALUES ('" + pasta + "', '2026-12-13 09:00')");
            Sql(sup, Enterprise.Tests.ErpLibs.ErpLibsTests.Schema("supervisor_pdv.sql"));
            Sql(sup, "INSERT INTO param_integrador (id_empresa, ativo, nome_bd_externo) VALUES (1, 1, '" + solus + "')");

            // The table list the program ships beside it (empty here: the supervisor load does not read it).
            string cfg = Application.StartupPath + "\\CfgSql_1.27.bin";
            File.WriteAllText(cfg, "");
            // A message box (no supervisor database found, a till consuming a load) is closed and fails the test.
            var caixas = new System.Collections.Generic.List<string>();
            System.Windows.Forms.Timer fecha = null;
            fecha = Ui.WhenOpen(f => f.GetType().Name.Contains("MessageBox"), f => { caixas.Add(f.Text); f.Close(); fecha.Start(); });
            // The loads write their dates as the tills' Brazilian machines write them (dd/MM/yyyy).
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            string[] linhas;
            string script;
            System.Windows.Forms.Timer marca = null;
            try
            {
                using (var main = new frmPrincipal())
                {
                    main.Show();
                    var pdv = (ToolStripMenuItem)((MenuStrip)Ui.Find(main, "menuPrincipal")).Items[1];
                    pdv.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Carga de parâmetros").PerformClick();
                    pdv.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Carga de produtos alterados").PerformClick();
                    Assert.Equal(0, Convert.ToInt32(Sql(sup, "SELECT COUNT(*) FROM imp_cad_produto WHERE id_produto > 20")));
                    // Sugars 21 and 22 change now and are ticked in the selection (23 and the coffee are not).
                    Sql(solus, "UPDATE CDPRODUTOS SET DTALTER = CAST(GETDATE() AS DATE), HRALTER = CAST(GETDATE() AS TIME) WHERE CODPROD IN (21, 22)");
                    marca = Ui.WhenOpen(f => f is frmSelProds, f =>
                    {
                        foreach (TreeNode n in ((frmSelProds)f).trvProd.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()))
                            n.Checked = n.Text.StartsWith("21 ") || n.Text.StartsWith("22 ");
                        ((Button)f.AcceptButton).PerformClick();
                    });
                    pdv.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Carga de produtos selecionados").PerformClick();
                    script = File.ReadAllText(Path.Combine(pasta, "script.sql"));
                    linhas = ((ListBox)Ui.Find(main, "listBoxProcessos")).Items.Cast<string>().ToArray();
                }
            }
            finally { fecha.Dispose(); marca?.Dispose(); File.Delete(cfg); Thread.CurrentThread.CurrentCulture = cultura; Directory.Delete(pasta, true); }
            Assert.Empty(caixas);
            Assert.Equal(new[] { "Carga de parâmetros...", "  Carga de parâmetros enviada.", "Carga de produtos alterados...", "  Carga de produtos alterados enviada.",
                "Carga de produtos selecionados...", "  Carga de produtos selecionados enviada." }, linhas);
            // The selection: the terminal script and the supervisor load hold the two ticked products only.
            Assert.Equal(new[] { "7891000100221", "7891000100222" }, System.Text.RegularExpressions.Regex.Matches(script, @"INSERT INTO CAD_PRODUTOS.*VALUES\( '(\d+)'").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));
            Assert.Equal(21 + 22, Convert.ToInt32(Sql(sup, "SELECT SUM(id_produto) FROM imp_cad_produto WHERE id_produto > 20")));
            // The till's product load is released again by the selection's (the changed products' was dated 8:00 on 13 December).
            Assert.True(Convert.ToDateTime(Sql(sup, "SELECT datahora_envio_carga FROM carga_pdv WHERE cod_pdv = 1 AND tipo = 'produtos' AND carga_em_consumo = 0")) > new DateTime(2026, 12, 13, 8, 0, 0));

            Assert.Equal("EMPRESA", Sql(sup, "SELECT razao_social FROM imp_cad_empresa WHERE id_empresa = 1"));
            Assert.Equal("PADRAO", Sql(sup, "SELECT descricao FROM imp_cad_teclado WHERE id_teclado = 1"));
            Assert.Equal("CAIXA 1", Sql(sup, "SELECT descricao FROM imp_cad_pdv WHERE cod_pdv = 1"));
            Assert.Equal(1, Convert.ToInt32(Sql(sup, "SELECT COUNT(*) FROM imp_param_pdv WHERE id_empresa = 1")));
            Assert.Equal(pasta, Sql(sup, "SELECT dir_arq_servidor FROM param_synoza"));
            Assert.Equal(1, Convert.ToInt32(Sql(sup, "SELECT carga_autorizada FROM carga_pdv WHERE cod_pdv = 1 AND tipo = 'parametros'")));
            Assert.Equal("CAFE 500G", Sql(sup, "SELECT descricao FROM imp_cad_produto WHERE id_produto = 10"));
            Assert.Equal(12.5m, Convert.ToDecimal(Sql(sup, "SELECT vlr_preco_venda FROM imp_cad_produto WHERE id_produto = 10")));
            Assert.Equal(10, Convert.ToInt32(Sql(sup, "SELECT id_produto FROM imp_cad_produto_codbarra WHERE cod_barra = '7891000100103'")));
            Assert.Equal(1, Convert.ToInt32(Sql(sup, "SELECT COUNT(*) FROM carga_pdv WHERE cod_pdv = 1 AND tipo = 'produtos'")));
            // The open promotion goes with its product's promotional price.
            Assert.Equal(9.9m, Convert.ToDecimal(Sql(sup, "SELECT vlr_preco_promo FROM imp_promocao_item WHERE id_promocao = 5 AND id_produto = 10")));
        }
    }
}
