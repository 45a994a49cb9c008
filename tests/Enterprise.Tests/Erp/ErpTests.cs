using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Models;
using Draberix.Solus;
using Enterprise.Tests.OldStack;
using Xunit;

namespace Enterprise.Tests.Erp
{
    /// <summary>
    /// The ERP back office (128) as the program joins it: the jobs of the menu run from the program's start (Program.Main
    /// on a fresh DBSOLUS, database/dbsolus.sql in the SQL Server stand-in, through the checklist, the sign-in and the main
    /// menu); the other screens as their callers open them after Global.Conecta. Message boxes are answered as a user
    /// would and their texts kept.
    /// </summary>
    [Collection("Erp.Db")]
    public class ErpTests
    {
        static readonly List<string> Mensagens = new List<string>();

        /// <summary>Opens the database as Program.Main does (the 5 start arguments) and signs in the first-run user.</summary>
        static DatabaseConnection Abre()
        {
            DatabaseConnection db = Enterprise.Tests.ErpLibs.ErpLibsTests.NewDb();
            Global.Conecta(new[] { "SQLSERVER", db.Database, "127.0.0.1", "sa", "sa" });
            Exec("INSERT INTO EMPRESA (CODLOJA, FANTASIA, RAZAOSOCIAL, CNPJ, ESTADO, REGIME_TRIBUTACAO) VALUES (1, 'LOJA 1', 'LOJA 1 LTDA', '11222333000181', 'SP', 3)");
            Usr.Codigo = -1;
            Usr.Loja.Codigo = 1;
            Usr.Loja.Descricao = "LOJA 1";
            Sls.Inicialize(Global.Dados.db);
            return Global.Dados.db;
        }

        /// <summary>
        /// Starts the program as its start command does (Program.Main with the 5 arguments) on a fresh DBSOLUS holding
        /// 146's prerequisites and the given rows: the checklist is closed, the first-run user signs in and the job runs
        /// on the main menu, which is closed afterwards.
        /// </summary>
        static void Inicia(Action<Form> tarefa, params string[] dados)
        {
            DatabaseConnection db = Enterprise.Tests.ErpLibs.ErpLibsTests.NewDb();
            foreach (string sql in Requisitos().Concat(dados))
                Assert.True(db.ToModify(sql), db.LastError + "\n" + sql);
            // The prerequisite check reads the script version from LastUpdateSQL beside the program, which here is the test
            // host's folder (Application.StartupPath): 128's file is put there, so the start doesn't rest on another test's.
            System.IO.File.Copy(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Global).Assembly.Location), "LastUpdateSQL"), System.IO.Path.Combine(Application.StartupPath, "LastUpdateSQL"), true);
            Timer respostas = Responde();
            Ui.WhenOpen(f => f is Draberix.Forms.frmCheckList, f => Botao(f, "Fechar").PerformClick());
            Ui.WhenOpen(f => f is frmLogin, f =>
            {
                Ui.Find(f, "txtUsuario").Text = "DRABERIX";
                Ui.Find(f, "txtSenha").Text = "15995";
                ((Button)f.AcceptButton).PerformClick();
            });
            Ui.WhenOpen(f => f is frmPrincipal, f =>
            {
                try { tarefa(f); } catch (Exception ex) { Mensagens.Add(ex.ToString()); }
                f.Close();
            });
            typeof(Global).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "SQLSERVER", db.Database, "127.0.0.1", "sa", "sa" } });
            respostas.Stop();
        }

        /// <summary>146's prerequisites: the script version and the reference rows (241 countries with Brasil as 35, the
        /// 27 states, 5565 cities, São Paulo and Rio among them), the company of the first start.</summary>
        static IEnumerable<string> Requisitos()
        {
            yield return "INSERT INTO PARAM_ADMIN (ID, LASTUPDATE_DB) VALUES (1, '610')";
            yield return "INSERT INTO PARAM_GERAL (LASTUPDATE_DB) VALUES (999)";
            yield return "UPDATE EMPRESA SET FANTASIA = 'LOJA 1', RAZAOSOCIAL = 'LOJA 1 LTDA', CNPJ = '11222333000181', ESTADO = 'SP', REGIME_TRIBUTACAO = 3";
            yield return "INSERT INTO CDPAISES (IDPAISES, NOME, CODBACEN) VALUES " + string.Join(", ",
                Enumerable.Range(1, 241).Select(i => i == 35 ? "(35, 'Brasil', '1058')" : "(" + i + ", 'PAIS " + i + "', '" + (2000 + i) + "')"));
            string[] ufs = "AC AL AP AM BA CE DF ES GO MA MT MS MG PA PB PR PE PI RJ RN RS RO RR SC SP SE TO".Split(' ');
            yield return "INSERT INTO CDESTADOS (IDESTADO, IDPAIS, SIGLA, ESTADO) VALUES " + string.Join(", ",
                ufs.Select((uf, i) => "(" + (i + 1) + ", 35, '" + uf + "', 'ESTADO " + uf + "')"));
            yield return "INSERT INTO CDMUNICIPIOS (IDMUNICIPIO, MUNICIPIO, IDESTADO, CODIBGE) VALUES (3550308, 'São Paulo', 25, '3550308'), (3304557, 'Rio de Janeiro', 19, '3304557')";
            for (int lote = 0; lote < 5563; lote += 1000)
                yield return "INSERT INTO CDMUNICIPIOS (IDMUNICIPIO, MUNICIPIO, IDESTADO, CODIBGE) VALUES " + string.Join(", ",
                    Enumerable.Range(1200001 + lote, Math.Min(1000, 5563 - lote)).Select(i => "(" + i + ", 'CIDADE " + i + "', 1, '" + i + "')"));
        }

        static Button Botao(Control pai, string texto)
        {
            foreach (Control c in pai.Controls)
            {
                Button b = c is Button && c.Text == texto ? (Button)c : Botao(c, texto);
                if (b != null) return b;
            }
            return null;
        }

        static void Menu(Form principal, string menu, string item)
        {
            ToolStripMenuItem m = principal.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Text == menu);
            m.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        static void Exec(string sql)
        {
            Assert.True(Global.Dados.db.ToModify(sql), Global.Dados.db.LastError + "\n" + sql);
        }

        static object Valor(string sql)
        {
            return Global.Dados.db.SQL(sql).CentralObject;
        }

        /// <summary>Answers every message box as soon as it shows (Yes/OK), keeping its text.</summary>
        static Timer Responde()
        {
            Mensagens.Clear();
            Timer t = new Timer { Interval = 100 };
            DateTime limite = DateTime.Now.AddSeconds(120);
            t.Tick += delegate
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                    if (f.Visible && f.GetType().Name == "MessageBoxForm")
                    {
                        FieldInfo txt = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Mensagens.Add(txt != null ? Convert.ToString(txt.GetValue(f)) : f.Text);
                        f.DialogResult = DialogResult.Yes;
                        f.Close();
                    }
                if (DateTime.Now > limite)
                {
                    // A window nobody answers: note it and close it, so the test fails instead of hanging.
                    foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                        if (f.Visible && f.Modal && f.GetType().Name != "MessageBoxForm") { Mensagens.Add("aberta: " + f.GetType().Name + " " + f.Text); f.Close(); }
                }
            };
            t.Start();
            return t;
        }

        static T C<T>(object form, string nome)
        {
            return (T)form.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Types a value into a field and leaves it, as the user does (its Leave handler looks the code up).</summary>
        static void Txt(object form, string nome, string valor)
        {
            C<Control>(form, nome).Text = valor;
            MethodInfo sai = form.GetType().GetMethod(nome + "_Leave", BindingFlags.NonPublic | BindingFlags.Instance);
            if (sai != null) sai.Invoke(form, new object[] { form, EventArgs.Empty });
        }

        // Start: the first-run user signs in only while USR_USERS is empty; a wrong password is refused and the
        // dialog comes back with its warning.
        [Fact]
        public void PrimeiroAcessoEntraESenhaErradaVolta()
        {
            Abre();
            int telas = 0;
            Action<Form> preenche = null;
            preenche = tela =>
            {
                telas++;
                Ui.Find(tela, "txtUsuario").Text = "DRABERIX";
                Ui.Find(tela, "txtSenha").Text = telas == 1 ? "errada" : "15995";
                if (telas == 1) Ui.WhenOpen(f => f is frmLogin && f != tela, preenche);
                ((Button)tela.AcceptButton).PerformClick();
            };
            Ui.WhenOpen(f => f is frmLogin, preenche);
            CustomLogin login = new CustomLogin(Global.Dados.db, Global.Dados.dbu);
            Assert.True(login.Show());
            Assert.Equal(2, telas);
            Assert.Equal(-1, login.CodUsuario);
            Assert.Equal(1, login.Loja.Codigo);
        }

        /// <summary>The registers a product refers to (taxes with the in/out kinds 146's checks require).</summary>
        static readonly string[] Referencias =
        {
            "INSERT INTO CDGENEROS (CODGENERO, DESCRICAO, INATIVO) VALUES (1, 'ALIMENTOS', 'N')",
            "INSERT INTO CDGRUPOS (IDGRUPO, CODGRUPO, GRUPO, CODGENERO, INATIVO) VALUES (1, 1, 'MERCEARIA', 1, 'N')",
            "INSERT INTO CDUNIDADES (UNIDADE, DESCRICAO, PERMFRACIONAR, INATIVO) VALUES ('UN', 'UNIDADE', 'N', 'N')",
            "INSERT INTO CDTIPOPRODUTO (CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO) VALUES (1, 'REVENDA', 'S', 'N')",
            "INSERT INTO CDTRIBUTACAO (CODTRIB, DESCRICAO, ORIGEM, SITTRIB, SIMPLESNACIONAL) VALUES (1, 'TRIBUTADA', '0', '000', 'N')",
            "INSERT INTO CDALIQUOTA (CODALIQ, DESCRCAD, DESCRECF, PERCENTUAL, INATIVO) VALUES (1, 'ICMS 18%', 'T18', 18, 'N')",
            "INSERT INTO CDCFOP (CODCFOP, NATUREZA, TIPOES, TIPOOPERACAO, INATIVO) VALUES (5102, 'VENDA', 'S', 'V', 'N')",
            "INSERT INTO CDCFOP (CODCFOP, NATUREZA, TIPOES, TIPOOPERACAO, INATIVO) VALUES (1102, 'COMPRA', 'E', 'C', 'N')",
            "INSERT INTO CDNCM (IDNCM, CODNCM, DESCRICAO, INATIVO) VALUES (1, '19053100', 'BISCOITOS', 'N')",
            "INSERT INTO FIS_CST_PIS (ID_FIS_CST_PIS, DESCRICAO, COD_CST_PIS, TIPOES, TIPOOPERACAO) VALUES (1, 'TRIBUTAVEL', '01', 'S', 'D'), (2, 'CREDITO', '50', 'E', 'C')",
            "INSERT INTO FIS_CST_COFINS (ID_FIS_CST_COFINS, DESCRICAO, COD_CST_COFINS, TIPOES, TIPOOPERACAO) VALUES (1, 'TRIBUTAVEL', '01', 'S', 'D'), (2, 'CREDITO', '50', 'E', 'C')",
        };

        static void Produto(Form tela, string barra, string descricao)
        {
            Txt(tela, "txtCodBarra", barra);
            Txt(tela, "txtDescricao", descricao); Txt(tela, "txtDescrPDV", descricao.Substring(0, 8));
            Txt(tela, "txtGenero", "1"); Txt(tela, "txtGrupo", "1");
            Txt(tela, "txtUnidade", "UN"); Txt(tela, "txtQtdEmbalagem", "1");
            Txt(tela, "txtPrecoCusto", "2.00"); Txt(tela, "txtPrecoVenda", "3.50");
        }

        static void Impostos(Form tela)
        {
            Txt(tela, "txtCfop", "5102"); Txt(tela, "txtCfopEntrada", "1102"); Txt(tela, "txtCodNCM", "19053100");
            Txt(tela, "txtTributacao", "1"); Txt(tela, "txtAliqProduto", "1"); Txt(tela, "txtNF", "1"); Txt(tela, "txtECF", "1");
            Txt(tela, "txtCstCodPisVenda", "1"); Txt(tela, "txtCstCodPisCompra", "2");
            Txt(tela, "txtCstCodCofinsVenda", "1"); Txt(tela, "txtCstCodCofinsCompra", "2");
        }

        // Product register (menu Produtos > Cadastro de produtos): a new product takes its type from the purchase
        // parameters the start opens; saving with the tax tabs empty is refused by the form's own check; two products
        // are registered with prices and taxes, the one the list shows is edited and found again by the list's search.
        [Fact]
        public void ProdutoCadastraAlteraEncontra()
        {
            string tipo = null, recusa = null, lida = null;
            DataSet achados = null;
            Inicia(principal =>
            {
                Ui.WhenOpen(f => f is Draberix.Forms.BaseRegister, rg => { try {
                    Ui.WhenOpen(f => f is frmCadProdutos, tela => { try {
                        tipo = C<Control>(tela, "lblDescrTipoProduto").Text;
                        Produto(tela, "7891234567895", "BISCOITO MAISENA 200G");
                        ((frmCadProdutos)tela).ToConfirm();
                        recusa = string.Join("|", Mensagens);
                        Impostos(tela);
                        ((frmCadProdutos)tela).ToConfirm();
                    } catch (Exception ex) { Mensagens.Add(ex.ToString()); tela.Close(); } });
                    C<Button>(rg, "btnIncluir").PerformClick();
                    Ui.WhenOpen(f => f is frmCadProdutos, tela => { Produto(tela, "7891234567000", "BOLACHA AGUA E SAL"); Impostos(tela); ((frmCadProdutos)tela).ToConfirm(); });
                    C<Button>(rg, "btnIncluir").PerformClick();
                    Ui.WhenOpen(f => f is frmCadProdutos, tela => { lida = C<Control>(tela, "txtDescricao").Text; Txt(tela, "txtPrecoVenda", "3.99"); ((frmCadProdutos)tela).ToConfirm(); });
                    C<Button>(rg, "btnAlterar").PerformClick();
                    Draberix.Forms.Wizards.wzdQuery busca = C<Draberix.Forms.Wizards.wzdQuery>(rg, "Query");
                    busca.txtCriterio1.Text = "BOLACHA";
                    busca.ToConsult();
                    achados = (DataSet)C<DataGrid>(rg, "GridDados").DataSource;
                } catch (Exception ex) { Mensagens.Add(ex.ToString()); } rg.Close(); });
                Menu(principal, "Produtos", "Cadastro de produtos");
            }, Referencias.Concat(new[] { "INSERT INTO PARAM_COMPRAS (CODTIPOPRODUTO) VALUES (1)" }).ToArray());
            Assert.True(tipo == "REVENDA", tipo + " " + string.Join(" | ", Mensagens));
            Assert.DoesNotContain(Mensagens, m => m.Contains("não encontrado"));
            Assert.True(recusa != null && recusa.Contains("CFOP de venda") && recusa.Contains("CST de COFINS de compra"), recusa);
            Assert.Equal(2, Convert.ToInt32(Valor("SELECT COUNT(*) FROM CDPRODUTOS")));
            Assert.Equal("BOLACHA AGUA E SAL", lida);
            Assert.True(achados != null && achados.Tables[0].Rows.Count == 1, string.Join(" | ", Mensagens));
            Assert.Equal("7891234567000", Convert.ToString(achados.Tables[0].Rows[0]["CODBARRA"]));
            Assert.Equal(3.99m, Convert.ToDecimal(achados.Tables[0].Rows[0]["PRECOVEND"]));
        }

        /// <summary>Answers the next InputBox (088 frmInputBox) with a text.</summary>
        static void Responde(string texto)
        {
            Ui.WhenOpen(f => f.GetType().Name == "frmInputBox", f =>
            {
                C<Control>(f, "txtText").Text = texto;
                f.GetType().GetMethod("ToConfirm").Invoke(f, null);
            });
        }

        static void Clica(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        // Customer register (menu Cadastros > Clientes): a customer with a dependant and a photo taken from the webcam
        // (189 ZenraTix on the AForge stand-in); edited again (its photo shows), blocked and unblocked, which leaves one
        // closed row in the block history.
        [Fact]
        public void ClienteComDependenteFotoEBloqueio()
        {
            string fotos = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "erpfotos_" + Guid.NewGuid().ToString("N").Substring(0, 6));
            object[] ufs = null, cidades = null;
            bool foto = false;
            Inicia(principal =>
            {
                Ui.WhenOpen(f => f is Draberix.Forms.BaseRegister, rg => { try {
                    Ui.WhenOpen(f => f is frmCliente, tela => { try {
                        ((ComboBox)C<Control>(tela, "cmbTipoPessoa")).SelectedIndex = 0;
                        Txt(tela, "txtRazaoSocial", "MARIA DA SILVA");
                        Txt(tela, "txtcpf", "52998224725");
                        Txt(tela, "txtEndereco", "RUA A"); Txt(tela, "txtNrCasa", "10"); Txt(tela, "txtBairro", "CENTRO");
                        // The state list, then the cities of the state picked (frmCliente leaves the UF box: Municipios).
                        ufs = C<ComboBox>(tela, "cmbUFCliente").Items.Cast<object>().ToArray();
                        Txt(tela, "cmbUFCliente", "SP");
                        ComboBox municipio = C<ComboBox>(tela, "cmbMunicipioCliente");
                        cidades = municipio.Items.Cast<object>().ToArray();
                        municipio.SelectedIndex = 0;
                        Txt(tela, "txtCodDependente", "10");
                        Clica(tela, "btnAdicionarDependente_Click");
                        System.Threading.Thread.Sleep(300);
                        Application.DoEvents();
                        Clica(tela, "btnCapturar_Click");
                        ((frmCliente)tela).ToConfirm();
                    } catch (Exception ex) { Mensagens.Add(ex.ToString()); tela.Close(); } });
                    C<Button>(rg, "btnIncluir").PerformClick();
                    Ui.WhenOpen(f => f is frmCliente, tela => { try {
                        for (int i = 0; i < 30 && C<PictureBox>(tela, "pbFoto").Image == null; i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }
                        foto = C<PictureBox>(tela, "pbFoto").Image != null;
                        CheckBox bloq = C<CheckBox>(tela, "chkBloquearCliente");
                        Responde("SEM PAGAMENTO");
                        bloq.Checked = true;
                        Clica(tela, "chkBloquearCliente_Click");
                        bloq.Checked = false;
                        Clica(tela, "chkBloquearCliente_Click");
                        ((frmCliente)tela).ToConfirm();
                    } catch (Exception ex) { Mensagens.Add(ex.ToString()); tela.Close(); } });
                    C<Button>(rg, "btnAlterar").PerformClick();
                } catch (Exception ex) { Mensagens.Add(ex.ToString()); } rg.Close(); });
                Menu(principal, "Cadastros", "Clientes");
            }, "UPDATE PARAM_GERAL SET PATH_IMG_CLIENTES = '" + fotos + "'",
               "INSERT INTO CDTIPOCLIENTE (CODTIPOCLI, DESCRICAO) VALUES (1, 'VAREJO')",
               "INSERT INTO CDTIPODEPENDENTE (CODTIPODEPENDENTE, DESCRICAO, INATIVO) VALUES (1, 'FILHO', 'N')",
               "INSERT INTO CDCLIENTES (CODCLI, RAZAOSOCIAL, TIPOJURFIS, INATIVO) VALUES (10, 'JOAO FILHO', 'F', 'N')");
            int codigo = Convert.ToInt32(Valor("SELECT CODCLI FROM CDCLIENTES WHERE RAZAOSOCIAL = 'MARIA DA SILVA'"));
            Assert.True(codigo != 0, string.Join(" | ", Mensagens));
            Assert.Contains("SP", ufs);
            Assert.Equal(new object[] { "SÃO PAULO" }, cidades);
            Assert.Equal("SÃO PAULO", Convert.ToString(Valor("SELECT CIDADE FROM CDCLIENTES WHERE CODCLI = " + codigo)));
            Assert.Equal(10, Convert.ToInt32(Valor("SELECT CODDEPENDENTES FROM CDCLIENTEDEPENDENTE WHERE CODCLI = " + codigo)));
            Assert.Single(System.IO.Directory.GetFiles(fotos, "CODCLI(" + codigo + ").jpg"));
            Assert.True(foto, string.Join(" | ", Mensagens));
            DataSet h = Global.Dados.db.AsDataset("SELECT MOTIVOBLOQUEIO, DTDESBLOQUEIO FROM HISTORICOBLOQCLI WHERE CODCLI = " + codigo);
            Assert.True(h.Tables[0].Rows.Count == 1, string.Join(" | ", Mensagens));
            Assert.Equal("SEM PAGAMENTO", Convert.ToString(h.Tables[0].Rows[0]["MOTIVOBLOQUEIO"]));
            Assert.NotEqual(DBNull.Value, h.Tables[0].Rows[0]["DTDESBLOQUEIO"]);
            Assert.Equal("N", Convert.ToString(Valor("SELECT BLOQCLI FROM CDCLIENTES WHERE CODCLI = " + codigo)));
        }

        // A small register (categories): insert and edit through its edit form as the register screen opens it
        // (CadCategoria.Rg_OnInsert / Global.TelaDados), then the list query of the register shows the row.
        // Sistema > Controle de Acesso (084 frmConfig, from the main window's menu): a profile and a user under it
        // through the tree's context menu, one access item ticked (its parent is ticked with it) and saved; the
        // user's password is stored through Criptografy. The access items are rows nothing in the repository writes.
        [Fact]
        public void ControleDeAcessoPerfilUsuarioPermissoes()
        {
            Inicia(principal =>
            {
                Exec("INSERT INTO USR_ACCESS (IDACCESS, IDMASTER, ACCESS_TITLE) VALUES (1, 0, 'Cadastros')");
                Exec("INSERT INTO USR_ACCESS (IDACCESS, IDMASTER, ACCESS_TITLE) VALUES (2, 1, 'Produtos')");
                Exec("INSERT INTO USR_ACCESS (IDACCESS, IDMASTER, ACCESS_TITLE) VALUES (3, 0, 'Relatórios')");
                Ui.WhenOpen(f => f is Draberix.Controls.AccessControl.frmConfig, tela => { try {
                    Ui.WhenOpen(f => f is Draberix.Controls.AccessControl.frmProfile, p => { Ui.Find(p, "txtProfile").Text = "CAIXA"; ((Button)Ui.Find(p, "btnOk")).PerformClick(); });
                    C<MenuItem>(tela, "mnInserirPerfil").PerformClick();
                    TreeView usuarios = C<TreeView>(tela, "trvUser");
                    usuarios.SelectedNode = usuarios.Nodes[0];
                    Ui.WhenOpen(f => f is Draberix.Controls.AccessControl.frmUser, u =>
                    {
                        Ui.Find(u, "txtNome").Text = "MARIA";
                        Ui.Find(u, "txtSenha").Text = "segredo";
                        ((Button)Ui.Find(u, "btnOk")).PerformClick();
                    });
                    C<MenuItem>(tela, "mnInserirUsuario").PerformClick();
                    TreeView permissoes = C<TreeView>(tela, "trvPermission");
                    permissoes.SelectedNode = permissoes.Nodes[0].Nodes[0];
                    permissoes.SelectedNode.Checked = true;
                    Clica(tela, "trvPermission_Click");
                    C<MenuItem>(tela, "mnSalvar").PerformClick();
                } catch (Exception ex) { Mensagens.Add(ex.ToString()); } tela.Close(); });
                Menu(principal, "Sistema", "Controle de Acesso");
            });
            int perfil = Convert.ToInt32(Valor("SELECT IDPROFILE FROM USR_PROFILE WHERE PROFILE_NAME = 'CAIXA'"));
            Assert.True(perfil != 0, string.Join(" | ", Mensagens));
            Assert.Equal(Draberix.Security.Criptografy.Crypto("segredo"), Convert.ToString(Valor("SELECT USER_PWD FROM USR_USERS WHERE USER_NAME = 'MARIA' AND IDPROFILE = " + perfil)));
            Assert.NotEqual("segredo", Convert.ToString(Valor("SELECT USER_PWD FROM USR_USERS WHERE USER_NAME = 'MARIA'")));
            DataSet p = Global.Dados.db.AsDataset("SELECT IDACCESS FROM USR_PERMISSIONS WHERE IDPROFILE = " + perfil + " ORDER BY IDACCESS");
            Assert.Equal(new List<int> { 1, 2 }, p.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToList());
        }

        [Fact]
        public void CategoriaInsereAlteraLista()
        {
            Abre();
            Timer respostas = Responde();
            Ui.WhenOpen(f => f is frmCadCategoria, tela =>
            {
                TextBox[] campos = C<TextBox[]>(tela, "campos");
                campos[0].Text = "BEBIDAS"; campos[1].Text = "0";
                ((frmCadCategoria)tela).ToConfirm();
            });
            int codigo;
            CadCategoria.Rg_OnInsert(out codigo);
            Assert.True(codigo != 0, string.Join(" | ", Mensagens));

            frmCadCategoria edicao = new frmCadCategoria();
            string lida = null;
            Ui.WhenOpen(f => f == edicao, tela =>
            {
                TextBox[] campos = C<TextBox[]>(tela, "campos");
                lida = campos[0].Text;
                campos[0].Text = "BEBIDAS FRIAS";
                edicao.ToConfirm();
            });
            int cod = codigo;
            Global.TelaDados(ref cod, "", edicao);
            respostas.Stop();
            Assert.Equal("BEBIDAS", lida);
            DataSet lista = Global.Dados.db.AsDataset("SELECT IDCATEGORIA, DESCRICAO, CASE INATIVO WHEN 1 THEN 'S' ELSE 'N' END AS INATIVO FROM CDCATEGORIA");
            Assert.Equal("BEBIDAS FRIAS", Convert.ToString(lista.Tables[0].Rows[0]["DESCRICAO"]));
            Assert.Equal("N", Convert.ToString(lista.Tables[0].Rows[0]["INATIVO"]));
        }
        // Batch change (menu Produtos > Alteração em lote): products picked through the product search, then a 10% gross
        // margin and the inactive flag set on all of them at once; a product left out of the selection keeps its price.
        [Fact]
        public void AlteracaoEmLoteMargemEInativo()
        {
            int listados = 0;
            Inicia(principal =>
            {
                Ui.WhenOpen(f => f is frmAlteracaoLote, tela => { try {
                    Ui.WhenOpen(f => f is frmPesqProduto, pesq =>
                    {
                        pesq.Controls[0].Text = "SUCO";
                        ((Button)pesq.Controls[2]).PerformClick();
                        ((Button)pesq.Controls[3]).PerformClick();
                    });
                    Clica(tela, "btnAdicionar_Click");
                    listados = C<ListView>(tela, "lstProdutos").Items.Count;
                    C<CheckBox>(tela, "cbMargemBruta").Checked = true;
                    C<Control>(tela, "txtMargemBruta").Text = "10";
                    CheckBox inativo = C<CheckBox>(tela, "cbInativo");
                    tela.GetType().GetMethod("cb_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { inativo, EventArgs.Empty });
                    tela.GetType().GetMethod("cb_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { inativo, EventArgs.Empty });
                    Clica(tela, "btnConfirmar_Click");
                } catch (Exception ex) { Mensagens.Add(ex.ToString()); } tela.Close(); });
                Menu(principal, "Produtos", "Alteração em lote");
            }, "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, PRECOVEND, INATIVO) VALUES (1, '111', 'SUCO UVA', 10, 'N')",
               "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, PRECOVEND, INATIVO) VALUES (2, '222', 'SUCO LARANJA', 40, 'N')",
               "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, PRECOVEND, INATIVO) VALUES (3, '333', 'ARROZ', 20, 'N')");
            Assert.True(listados == 2, listados + " " + string.Join(" | ", Mensagens));
            Assert.Contains("Operação realizada com sucesso!", Mensagens);
            Assert.Equal(11m, Convert.ToDecimal(Valor("SELECT PRECOVEND FROM CDPRODUTOS WHERE CODBARRA = '111'")));
            Assert.Equal(44m, Convert.ToDecimal(Valor("SELECT PRECOVEND FROM CDPRODUTOS WHERE CODBARRA = '222'")));
            Assert.Equal(20m, Convert.ToDecimal(Valor("SELECT PRECOVEND FROM CDPRODUTOS WHERE CODBARRA = '333'")));
            Assert.Equal("S", Convert.ToString(Valor("SELECT INATIVO FROM CDPRODUTOS WHERE CODBARRA = '222'")));
        }

        // PDV > Enviar produtos aos PDVs (136), "Selecionar produtos": two products of a group are ticked (the pack with its
        // CDEMBALAGEM row among them), a third is not; the terminal script in CFG_SYNOZA.PASTA_SERVER holds the two products,
        // then their packaging, the supervisor load is released for the installed tills 1 and 2 and the screen says it is done.
        [Fact]
        public void EnviaProdutosSelecionadosAosPdvs()
        {
            string pasta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "srv_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(pasta);
            DatabaseConnection sup = null;
            System.Globalization.CultureInfo cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            string script;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
                Inicia(principal =>
                {
                    sup = Enterprise.Tests.ErpLibs.ErpLibsTests.NewDb("supervisor_pdv.sql");
                    Assert.True(sup.ToModify("INSERT INTO param_integrador (id_empresa, ativo, nome_bd_externo) VALUES (1, 1, '" + Global.Dados.db.Database + "')"), sup.LastError);
                    Ui.WhenOpen(f => f is Draberix.Solus.EnviaProdPDV.frmSelProds, f =>
                    {
                        foreach (TreeNode n in ((Draberix.Solus.EnviaProdPDV.frmSelProds)f).trvProd.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()))
                            n.Checked = n.Text.StartsWith("21 ") || n.Text.StartsWith("22 ");
                        ((Button)f.AcceptButton).PerformClick();
                    });
                    Ui.WhenOpen(f => f is Draberix.Solus.EnviaProdPDV.frmAtualizaProdutos, tela => { try {
                        C<RadioButton>(tela, "rdSelecao").Checked = true;
                        ((Button)Ui.Find(tela, "btnConfirmar")).PerformClick();
                    } catch (Exception ex) { Mensagens.Add(ex.ToString()); tela.Close(); } });
                    // As a user would, the menu is used once the start page has loaded: its news panel fills from a worker thread a
                    // second after the sign-in (mdlMain's timer), and here it ends with the "Serviço Indisponível" notice.
                    DateTime limite = DateTime.Now.AddSeconds(30);
                    while (!Ui.Find(principal, "lblServicoIndisponivel").Visible && DateTime.Now < limite) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                    Menu(principal, "PDV", "Enviar produtos aos PDVs");
                }, "INSERT INTO CDGRUPOS (IDGRUPO, CODGRUPO, GRUPO, INATIVO) VALUES (1, 1, 'MERCEARIA', 'N')",
                   "INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, CODTRIB, CODALIQ, IDNCM, CODTIPOPRODUTO, CODGRUPO, EMBALAGEM, DTALTER, HRALTER) VALUES "
                   + "(21, '7891000100221', 'ACUCAR 1KG', 'ACUCAR', 'UN', 5, 'N', 1, 1, 1, 1, 1, 'N', '2026-12-13', '10:00:00'), (22, '7891000100222', 'ACUCAR FARDO 10X1KG', 'ACUCAR', 'FD', 48, 'N', 1, 1, 1, 1, 1, 'S', '2026-12-13', '10:00:00'),"
                   + " (23, '7891000100223', 'ACUCAR 2KG', 'ACUCAR', 'UN', 9, 'N', 1, 1, 1, 1, 1, 'N', '2026-12-13', '10:00:00')",
                   "INSERT INTO CDEMBALAGEM (CODEMBAL, CODBARRA_EMBAL, CODBARRA_PROD, QTDE) VALUES (1, '7891000100222', '7891000100221', 10)",
                   "INSERT INTO PARAM_PDV (PDV, INSTALADO) VALUES (1, 'S'), (2, 'S')",
                   "INSERT INTO CFG_SYNOZA (PASTA_SERVER, DH_ALTER_PROD) VALUES ('" + pasta + "', '2026-12-13 09:00')");
                script = System.IO.File.ReadAllText(System.IO.Path.Combine(pasta, "script.sql"));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = cultura; System.IO.Directory.Delete(pasta, true); }
            Assert.True(Mensagens.FirstOrDefault() == "A carga foi gerada com sucesso!", string.Join(" | ", Mensagens));
            string[] linhas = script.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "DELETE FROM CAD_PRODUTOS WHERE CODBARRA = '7891000100221'", "INSERT INTO CAD_PRODUTOS", "DELETE FROM CAD_PRODUTOS WHERE CODBARRA = '7891000100222'", "INSERT INTO CAD_PRODUTOS",
                "DELETE FROM CAD_EMBALAGEM WHERE CODBARRA_EMBAL = '7891000100221'", "DELETE FROM CAD_EMBALAGEM WHERE CODBARRA_EMBAL = '7891000100222'", "INSERT INTO CAD_EMBALAGEM" },
                linhas.Select(l => l.StartsWith("INSERT") ? string.Join(" ", l.Split(' ', '(').Take(3)) : l));
            Assert.Contains("'7891000100221'", linhas[6]);
            Assert.DoesNotContain("7891000100223", script);
            Assert.Equal(new[] { 1, 2 }, sup.AsDataset("SELECT cod_pdv FROM carga_pdv WHERE tipo = 'produtos' AND carga_em_consumo = 0 ORDER BY cod_pdv").Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
        }

        // Financial posting of a sale: the entry is started for the order (bsLANC_FINANCEIRO.iniciar), its payment
        // screen takes 60,00 in cash and the rest on a card condition of 2 instalments and saves; LANC_FIN holds the
        // cash title, the two card titles and the commission title, and the screen's balance goes 100,00 -> 40,00 -> 0,00.
        [Fact]
        public void LancamentoFinanceiroDaVenda()
        {
            Abre();
            Exec("INSERT INTO CDFORMAPGTO (CODFORMA, DESCRICAO) VALUES (1, 'DINHEIRO')");
            Exec("INSERT INTO CDFORMAPGTO (CODFORMA, DESCRICAO) VALUES (2, 'CARTAO')");
            Exec("INSERT INTO CDCONDPGTO (CODCOND, DESCRICAO, QTDPARC, VENC1) VALUES (1, '30 DIAS', 1, 30)");
            Exec("INSERT INTO CDCONDPGTO (CODCOND, DESCRICAO, QTDPARC, VENC1, VENC2) VALUES (2, '2X', 2, 30, 60)");
            Exec("INSERT INTO CDCONDFORMA (CODFORMA, CODCOND, DESC_COMISSAO, PERACRESC, PERDESC) VALUES (1, 1, 0, 0, 0)");
            Exec("INSERT INTO CDCONDFORMA (CODFORMA, CODCOND, DESC_COMISSAO, PERACRESC, PERDESC) VALUES (2, 2, 0, 0, 0)");
            Exec("INSERT INTO CDCLIENTES (CODCLI, RAZAOSOCIAL, TIPOJURFIS, INATIVO) VALUES (10, 'JOAO', 'F', 'N')");
            Timer respostas = Responde();
            var fin = new Draberix.Solus.Financeiro.DAL.bsLANC_FINANCEIRO(Global.Dados.db, Global.Dados.sa, Global.Dados.dbu, Draberix.Solus.Financeiro.DAL.enmTipoPesquisaFinanceiro.SERVIDOR);
            Assert.True(fin.iniciar(new Draberix.Solus.Financeiro.DAL.ralmefenInicialLancaFinanceiro
            {
                aOrigemLancamento = Draberix.Solus.Financeiro.DO.enmOrigemLancamento.PEDIDO, codLoja = 1, codUser = -1,
                dtEmissao = DateTime.Today, idNumTitulo = "", idRef = 55, oCodCliForn = 10,
                oTipoLancamento = Draberix.Solus.Financeiro.DO.enmTipoLancamento.CREDITO, vlrTotal = 100m
            }));
            List<string> saldos = new List<string>();
            Ui.WhenOpen(f => f is Draberix.Solus.Financeiro.UI.frmLancaFinanceiroCredito, tela => { try {
                saldos.Add(C<Label>(tela, "lblTotal").Text);
                C<TextBox>(tela, "txtValor").Text = 60m.ToString("N2");
                tela.GetType().GetMethod("Adicionar", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, null);
                saldos.Add(C<Label>(tela, "lblTotal").Text);
                C<ComboBox>(tela, "cmbForma").SelectedIndex = 1;
                C<ComboBox>(tela, "cmbCond").SelectedIndex = 1;
                tela.GetType().GetMethod("Adicionar", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, null);
                saldos.Add(C<Label>(tela, "lblTotal").Text);
                tela.GetType().GetMethod("Confirmar", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, null);
            } catch (Exception ex) { Mensagens.Add(ex.ToString()); tela.Close(); } });
            // A salesperson's commission of 1,40: its split goes with its own title.
            Draberix.Solus.Financeiro.ML.Lancamento.ObjComissaoVendedor.Add(new Draberix.Solus.Financeiro.ML.ComissaoVendedor { DtVencimento = DateTime.Today,
                ObjComissaoVendedores = new Draberix.Solus.Financeiro.FinanceiroBL.Comissao._VendedorComissao { CodVendedor = 5, ValorComissao = 1.40m } });
            bool lancou = fin.lancar(true);
            respostas.Stop();
            Assert.True(lancou, Global.Dados.db.LastError + " " + string.Join(" | ", Mensagens));
            Assert.Equal(1, Global.Dados.db.SQL("SELECT COUNT(*) FROM LANC_FIN_RATEIOS R JOIN LANC_FIN F ON F.IDLANCFIN = R.IDLANCFIN WHERE F.CODVENDEDOR = 5 AND R.VLRRATEIO = 1.4").ToInt());
            Assert.Equal(new[] { 100m, 40m, 0m }.Select(v => "Restante: " + v.ToString("N2")), saldos.Select(t => t.Substring(t.IndexOf("Restante"))));
            DataSet t = Global.Dados.db.AsDataset("SELECT CODFORMA, VLRTITULO FROM LANC_FIN WHERE IDREF = 55 AND CODCLI = 10 ORDER BY CODFORMA, VLRTITULO");
            Assert.Equal(new[] { "0 1.4", "1 60", "2 20", "2 20" }, t.Tables[0].Rows.Cast<DataRow>().Select(r => r["CODFORMA"] + " " + Convert.ToDecimal(r["VLRTITULO"]).ToString("0.##")));
        }
        // Account posting saved right after a split row on the same assistant (bsLANC_FINANCEIRO gives its parts one):
        // the posting's insert holds only LANC_CONTAS columns.
        [Fact]
        public void LancamentoDeContaAposRateioNoMesmoAssistente()
        {
            Abre();
            Exec("CREATE TABLE LANC_CONTAS (IDLANCCONTAS INT, CODCONTA INT, CODFORMA INT, DTMOVTO DATETIME, TIPOTRANS VARCHAR(1), NRCHEQUE VARCHAR(20), BAIXADO VARCHAR(1), " +
                "HISTORICO VARCHAR(255), VLRTOTAL NUMERIC(15,4), ESTORNOS VARCHAR(1), DTALTER DATETIME, HRALTER TIME, IDSERVER INT, ENVIADO VARCHAR(1), IDHISTORICOCONTAS INT)");
            var rateio = new Draberix.Solus.Financeiro.DAL.bsLANC_RATEIOS(Global.Dados.db, Global.Dados.sa);
            rateio.Tab.DTALTER = rateio.Tab.HRALTER = DateTime.Now;
            Assert.True(rateio.Save(Draberix.Sql_Assistant.enmCrud.Insert), Global.Dados.db.LastError);
            var conta = new Draberix.Solus.Financeiro.DAL.bsLANC_CONTAS(Global.Dados.db, Global.Dados.sa);
            conta.Tab.VLRTOTAL = 10m;
            conta.Tab.DTMOVTO = conta.Tab.DTALTER = conta.Tab.HRALTER = DateTime.Now;
            Assert.True(conta.Save(Draberix.Sql_Assistant.enmCrud.Insert), Global.Dados.db.LastError);
            Assert.Equal(10m, Convert.ToDecimal(Valor("SELECT VLRTOTAL FROM LANC_CONTAS")));
        }
        // Loyalty card: the points of a sale's items (product points x quantity, the product as the sale finds it)
        // are added to the customer's card on top of what it held.
        [Fact]
        public void CartaoFidelidadeSomaPontosDaVenda()
        {
            Abre();
            foreach (string sql in Referencias) Exec(sql);
            Exec("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, PRECOVEND, INATIVO, PONTOS, CODGENERO, CODGRUPO, UNIDADE, CODTIPOPRODUTO, CODTRIB, CODALIQ, CODALIQNF, CODALIQECF, CODCFOP, IDNCM) " +
                "VALUES (1, '111', 'SUCO UVA', 10, 'N', 3, 1, 1, 'UN', 1, 1, 1, 1, 1, 5102, 1)");
            Exec("INSERT INTO CDCLIENTES (CODCLI, RAZAOSOCIAL, TIPOJURFIS, INATIVO, PONTOS) VALUES (10, 'JOAO', 'F', 'N', 4)");
            Prod p = new Prod();
            Assert.True(new FindProd(Global.Dados.db, Global.Dados.dbu).BuscaProduto(ref p, "111"));
            p.Qtde = 2;
            CartaoFidelidade cartao = new CartaoFidelidade(Global.Dados.db);
            Assert.True(cartao.somarPontosCliente(10, CartaoFidelidade.GetTotalPontuacaoItens(new List<Prod> { p })));
            Assert.Equal(10, cartao.getPontuacaoAtualCliente(10));
        }
        // Promotions: a product in a running promotion is found with its promotional price; once the promotion is
        // closed the product is no longer in promotion.
        [Fact]
        public void PromocaoVigenteEEncerrada()
        {
            Abre();
            Exec("INSERT INTO CDPROMOCAO (CODPROMO, DESCRICAO, STATUS, OBS) VALUES (7, 'NATAL', 'AB', '')");
            Exec("INSERT INTO CDPROMOCAOITEM (ID, CODPROMO, CODBARRA, DESCRICAO, STATUS, DATADE, DATAATE, PRECOPROMO, PROMO_SEM_VENC) " +
                "VALUES (1, 7, '111', 'SUCO UVA', 'AB', '2000-01-01', '2099-12-31', 8.5, 'N')");
            bsPromocao promocoes = new bsPromocao(Global.Dados.db);
            CDPROMOCAO promo = null;
            Assert.True(promocoes.produtoEmPromocao("111", ref promo));
            Assert.Equal(8.5m, promo.ITENS[0].PRECOPROMOCIONAL);
            Assert.True(promocoes.encerrarPromocao(7));
            Assert.False(promocoes.produtoEmPromocao("111", ref promo));
        }
        // Monthly totals (Apuracao, as a screen with a progress bar runs it for a list of barcodes): sales of the PDV,
        // invoices and orders, purchases and bonus goods of the month in one PRODUTOS_APURACAO row per barcode; a
        // cancelled sale does not count, and a second run updates the month's row instead of adding one.
        [Fact]
        public void ApuracaoDoMes()
        {
            Abre();
            Exec("INSERT INTO VDAPDV (IDVDAPDV, DTEMISSAO, CODMOVIMENTO, CANCELADO) VALUES (1, '2026-03-10', 100, 'N')");
            Exec("INSERT INTO VDAPDV (IDVDAPDV, DTEMISSAO, CODMOVIMENTO, CANCELADO) VALUES (2, '2026-03-11', 100, 'S')");
            Exec("INSERT INTO VDAPDVITEM (IDVDAPDVITEM, IDVDAPDV, CODBARRA, QTDE, TOTALITEM, CANCELADO, IMPORTADO) VALUES (1, 1, '111', 2, 20, 'N', 'N')");
            Exec("INSERT INTO VDAPDVITEM (IDVDAPDVITEM, IDVDAPDV, CODBARRA, QTDE, TOTALITEM, CANCELADO, IMPORTADO) VALUES (2, 2, '111', 5, 50, 'N', 'N')");
            Exec("INSERT INTO NFFATITEM (IDNFFATITEM, CODBARRA, QTDE, VLRTOTAL, DTEMISSAO) VALUES (1, '111', 1, 10, '2026-03-12')");
            Exec("INSERT INTO PEDIDO (CODPEDIDO, DTEMISSAO, IMPORTACAO) VALUES (1, '2026-03-13', 'N')");
            Exec("INSERT INTO PEDIDOITEM (CODPEDIDO, CODBARRA, QTDE, TOTALITEM) VALUES (1, '111', 3, 30)");
            Exec("INSERT INTO NFENTRADA (IDENF, DTEMISSAO, STATUS_NF) VALUES (1, '2026-03-02', 'OK')");
            Exec("INSERT INTO NFENTRADAITEM (IDENFITENS, IDENF, CODBARRA, QTDETOTAL, VLRTOTAL, QTDEBONIF, VLRTOTBONIF) VALUES (1, 1, '111', 12, 60, 2, 10)");
            Exec("INSERT INTO BONIFICACOES_PROD (IDBONIFICACOES_PROD, IDENF, IDENFITENS) VALUES (1, 1, 1)");
            System.Globalization.CultureInfo cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            string log = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Apuracao.log");
            System.IO.File.Delete(log);
            try
            {
                // Its dates are written day first, as the program's Brazilian setting reads them.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
                using (Form tela = new Form())
                {
                    ProgressBar pb = new ProgressBar();
                    tela.Controls.Add(pb);
                    Apuracao.ApuraProd(Global.Dados.db, Global.Dados.dbu, new[] { "111" }, pb, 3, 2026);
                    Exec("INSERT INTO VDAPDV (IDVDAPDV, DTEMISSAO, CODMOVIMENTO, CANCELADO) VALUES (3, '2026-03-20', 100, 'N')");
                    Exec("INSERT INTO VDAPDVITEM (IDVDAPDVITEM, IDVDAPDV, CODBARRA, QTDE, TOTALITEM, CANCELADO, IMPORTADO) VALUES (3, 3, '111', 1, 10, 'N', 'N')");
                    Apuracao.ApuraProd(Global.Dados.db, Global.Dados.dbu, new[] { "111" }, pb, 3, 2026);
                }
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = cultura; }
            string erros = System.IO.File.Exists(log) ? System.IO.File.ReadAllText(log) : "";
            System.IO.File.Delete(log);
            DataSet a = Global.Dados.db.AsDataset("SELECT QTD_VENDA, VLR_VENDA, QTD_COMPRA, VLR_COMPRA, QTD_BONIF, VLR_BONIF, DT_INICIO, DT_FIM FROM PRODUTOS_APURACAO WHERE CODBARRA = '111'");
            Assert.True(a.Tables[0].Rows.Count == 1, a.Tables[0].Rows.Count + " " + erros);
            DataRow r = a.Tables[0].Rows[0];
            Assert.Equal(new object[] { 7m, 70m, 12m, 60m, 2m, 10m }, new object[] { Convert.ToDecimal(r["QTD_VENDA"]), Convert.ToDecimal(r["VLR_VENDA"]),
                Convert.ToDecimal(r["QTD_COMPRA"]), Convert.ToDecimal(r["VLR_COMPRA"]), Convert.ToDecimal(r["QTD_BONIF"]), Convert.ToDecimal(r["VLR_BONIF"]) });
            Assert.Equal(new DateTime(2026, 3, 1), Convert.ToDateTime(r["DT_INICIO"]));
            Assert.Equal(new DateTime(2026, 3, 31), Convert.ToDateTime(r["DT_FIM"]));
        }
        // Footer discount of a sale spread over its items (bsDescontoAcrescimo, as the EFD and the delivery orders use
        // it): the items' shares add up to the whole discount, the rounding cent goes to the largest item, and an
        // inactive (cancelled) item gets none.
        [Fact]
        public void DescontoRateadoNosItens()
        {
            List<Prod> itens = new List<Prod>();
            foreach (decimal total in new[] { 1m, 1m, 1m, 5m })
                itens.Add(new Prod { Aliquota = "T18", VlrTotal = total, Ativo = total != 5m });
            new bsDescontoAcrescimo().ratearDescontoItens(1m, tipoValorRateio.VALOR, ref itens);
            Assert.Equal(new[] { 0.34m, 0.33m, 0.33m, 0m }, itens.ConvertAll(p => p.Desconto.Value).ToArray());
        }
        // Multi-store: on a branch (MULTI_GERAL.STATUS F) a table kept in step by the head office (MULTI_TAB_ATU
        // ATUALIZAR = S) does not fill its own ids, any other table does; a table not being updated is not in use.
        [Fact]
        public void MultiLojaFilialNaoPreencheIdDeTabelaSincronizada()
        {
            Abre();
            Exec("INSERT INTO MULTI_GERAL (STATUS) VALUES ('F')");
            Exec("INSERT INTO MULTI_TAB_ATU (NOME, ATUALIZAR, ATUALIZANDO) VALUES ('CDPRODUTOS', 'S', 'N')");
            try
            {
                Assert.False(MultiLoja.PreencheID(Global.Dados.db, "CDPRODUTOS"));
                Assert.True(MultiLoja.PreencheID(Global.Dados.db, "CDCLIENTES"));
                Assert.False(MultiLoja.TabelaEmUso(Global.Dados.db, "CDPRODUTOS"));
            }
            finally { MultiLoja.strMatriz = ""; }
        }
    }

    [CollectionDefinition("Erp.Db", DisableParallelization = true)]
    public class ErpCollection { }

    static class FormsExt
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }
}
