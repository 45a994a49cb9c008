using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Solus;
using Touch;
using Xunit;

namespace Enterprise.Tests.Touch
{
    /// <summary>
    /// 190 Touch on a fresh DBSOLUS in the SQL Server stand-in: the screens' own methods, with the touch dialogs
    /// (keypad, message, question) answered as a waiter would. The kitchen printer is a file port through DraberixW32.
    /// </summary>
    [Collection("ErpLibs.Db")]
    public class TouchTests
    {
        readonly DatabaseConnection db;
        readonly string porta = Path.Combine(Path.GetTempPath(), "touch_" + Guid.NewGuid().ToString("N") + ".prn");
        readonly string pastaRemota = Path.Combine(Path.GetTempPath(), "touch_remota_" + Guid.NewGuid().ToString("N"));
        readonly string nome;

        public TouchTests()
        {
            nome = NovaBase("database/dbsolus.sql", "190_Touch/touch.sql");
            db = new DatabaseConnection("SQLSERVER", nome, "127.0.0.1", "sa", "sa");
            Directory.CreateDirectory(pastaRemota);
            Exec("INSERT INTO PARAM_GERAL (TIPO_IMP_REMOTA, PATH_IMP_REMOTA, DIGITS_QTDE, DIGITS_VENDA) VALUES ('N', '" + pastaRemota + "', 3, 2)");
            Exec("INSERT INTO PARAM_TOUCH (IT_NF, PORTA_IMPRESSAO, REMOVE_VDA) VALUES ('IT_PRTNF', '" + porta + "', 'N')");
            Exec("INSERT INTO CDUNIDADES (UNIDADE, PERMFRACIONAR) VALUES ('UN', 'N')");
            Exec("INSERT INTO CDTRIBUTACAO (CODTRIB, SITTRIB, DESCRICAO, ORIGEM) VALUES (1, '00', 'TRIBUTADO', '0')");
            Exec("INSERT INTO CDALIQUOTA (CODALIQ, DESCRECF, PERCENTUAL) VALUES (1, 'T18', 18)");
            Exec("INSERT INTO CDNCM (IDNCM, CODNCM) VALUES (1, '21069090')");
            Exec("INSERT INTO CDGENEROS (CODGENERO, DESCRICAO, INATIVO, USA_NO_PRILANO) VALUES (1, 'PIZZAS', 'N', 'S')");
            Exec("INSERT INTO CDGRUPOS (IDGRUPO, CODGRUPO, GRUPO, CODGENERO, INATIVO, USA_NO_PRILANO) VALUES (1, 1, 'SALGADAS', 1, 'N', 'S')");
            Exec("INSERT INTO CDTIPOPRODUTO (CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO) VALUES (1, 'REVENDA', 'S', 'N')");
            Exec("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODGENERO, CODTRIB, CODALIQ, IDNCM) VALUES (10, '789001', 'PIZZA CALABRESA', 'PIZZA CALABRESA', 'UN', 30, 'N', 'N', 'N', 'N', 1, 1, 1, 1)");
            Exec("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODGENERO, CODGRUPO, CODTIPOPRODUTO, CODTRIB, CODALIQ, IDNCM) VALUES (12, '789003', 'PIZZA MUSSARELA', 'PIZZA MUSSARELA', 'UN', 28, 'N', 'N', 'N', 'N', 1, 1, 1, 1, 1, 1)");
            Exec("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODGENERO, CODTRIB, CODALIQ, IDNCM) VALUES (11, '789002', 'SUCO LARANJA', 'SUCO LARANJA', 'UN', 8, 'N', 'N', 'N', 'N', 2, 1, 1, 1)");
            Exec("INSERT INTO CDCOLABORADORES (IDCDCOLABORADORES, NOME) VALUES (1, 'JOAO')");
            Exec("INSERT INTO CDVENDEDORES (CODVENDEDOR, IDCDCOLABORADORES, INATIVO) VALUES (7, 1, 'N')");
            foreach (int mesa in new[] { 5, 6 })
                Exec("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (" + mesa + ", 'S', 2)");
            global::Touch.Global.dB = new _dB(new[] { "SQLSERVER", nome, "127.0.0.1", "sa", "sa" });
        }

        /// <summary>A fresh database in the SQL Server stand-in, loaded from these schema files of the repository.</summary>
        internal static string NovaBase(params string[] esquemas)
        {
            string nome = "touch_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Query errors are logged, as when Touch and the CMT start (115's NF-e calls, run earlier in this host, make them throw).
            Draberix.Database.DataBaseLog.ShowErros = false;
            var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(TouchTests).Assembly.Location));
            while (!File.Exists(Path.Combine(dir.FullName, "database", "dbsolus.sql"))) dir = dir.Parent;
            SqlConnection.ClearAllPools();
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + nome + ";User ID=sa;Password=sa;Pooling=false;"))
            {
                c.Open();
                foreach (string esquema in esquemas)
                    new SqlCommand(File.ReadAllText(Path.Combine(dir.FullName, esquema)), c).ExecuteNonQuery();
            }
            return nome;
        }

        void Exec(string sql)
        {
            Assert.True(db.ToModify(sql), db.LastError + "\n" + sql);
        }

        /// <summary>The messages the screens showed, in order.</summary>
        internal static readonly System.Collections.Generic.List<string> Avisos = new System.Collections.Generic.List<string>();

        /// <summary>Answers the touch dialogs as they open: the keypad with the next typed value, messages (kept in Avisos) and the remote printer choice with OK, questions with Sim.</summary>
        internal static Timer Responder(params string[] digitados)
        {
            int proximo = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Visible) continue;
                    if (f is frmPerguntaTeclado teclado)
                    {
                        teclado._lblTeclado.Text = proximo < digitados.Length ? digitados[proximo++] : "";
                        ((Button)teclado.AcceptButton).PerformClick();
                    }
                    else if (f is frmMensagem mensagem)
                    {
                        Avisos.Add(mensagem.lblInfo.Text);
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (f is frmObservacao)
                    {
                        f.Controls.OfType<TextBox>().Single().Text = "SEM CEBOLA";
                        f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    }
                    else if (f is frmImpressaoRemota)
                        f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    else if (f is frmPergunta pergunta)
                    {
                        pergunta.SouN = true;
                        f.DialogResult = DialogResult.Yes;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        internal static object Chamar(object tela, string metodo, params object[] args)
        {
            var m = tela.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Single(x => x.Name == metodo && x.GetParameters().Length == args.Length);
            return m.Invoke(tela, args);
        }

        internal static T Campo<T>(object tela, string nome)
        {
            return (T)tela.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(tela);
        }

        // Job: open a table (the waiter types its number) and see it in use on the table map.
        [Fact]
        public void OpenTableShowsOnTheMapInUse()
        {
            using (Responder("5"))
                Chamar(new frmTouch(), "gerarMesa");
            Assert.Equal(1, db.SQL("SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = 5").ToInt());

            var mapa = new frmMapa();
            Chamar(mapa, "mostraMesasEmUso");
            var mesas = Campo<ListView>(mapa, "listMesas").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            Assert.Equal(new[] { "5" }, mesas);
        }
    

        internal static string Impresso(string porta, params string[] esperados)
        {
            string impresso = "";
            for (int i = 0; i < 100 && !esperados.All(impresso.Contains); i++)
            {
                System.Threading.Thread.Sleep(100);
                if (File.Exists(porta)) impresso = File.ReadAllText(porta, System.Text.Encoding.GetEncoding("ISO-8859-1"));
            }
            return impresso;
        }

        /// <summary>The order screen as it opens (waiter 7, table 5), with the given barcodes typed on its keypad, one each time it opens.</summary>
        static frmPesquisaItem Pedido(params string[] codBarras)
        {
            var tela = new frmPesquisaItem();
            using (Responder("7", "5"))
                tela.Show();
            Avisos.Clear();
            foreach (string codBarra in codBarras)
                using (Responder(codBarra, ""))
                    Chamar(tela, "btnPesquisaCodBarras_MouseUp", null, null);
            return tela;
        }

        /// <summary>Taps the tile with this text, as the waiter does.</summary>
        static void Tocar(object tela, string lista, string handler, string texto)
        {
            Campo<ListView>(tela, lista).Items.Cast<ListViewItem>().Single(i => i.Text == texto).Selected = true;
            Chamar(tela, handler, null, null);
        }

        // Job: table 5, waiter 7: two products typed on the keypad and one picked from the genre, group and product
        // tiles; the order sent is recorded on the table and printed in the kitchen.
        [Fact]
        public void KeypadAndTilesOrderIsRecordedAndPrinted()
        {
            var tela = Pedido("789001", "789002");
            Tocar(tela, "listPesquisaGen", "listPesquisaGen_MouseUp", "PIZZAS");
            Tocar(tela, "listPesquisaGen", "listPesquisaGen_MouseUp", "SALGADAS");
            Tocar(tela, "listPesquisaProd", "listPesquisaProd_Click", "PIZZA MUSSARELA");
            using (Responder())
                Chamar(tela, "btnFecharPedido_Click", null, null);

            var vendas = db.AsDataset("SELECT CODBARRA FROM CMTCOMANDAVDA WHERE CODCOMANDA = 5 AND CODVENDEDOR = 7 AND STATUS = 1 ORDER BY CODBARRA")
                .Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString());
            Assert.Equal(new[] { "789001", "789002", "789003" }, vendas);
            string impresso = Impresso(porta, "PIZZA CALABRESA", "SUCO LARANJA", "PIZZA MUSSARELA");
            Assert.Contains("PIZZA CALABRESA", impresso);
            Assert.Contains("SUCO LARANJA", impresso);
            Assert.Contains("PIZZA MUSSARELA", impresso);
            Assert.Contains("JOAO", impresso);
        }

        // The second genre's group, which has no subgroups, is tapped: the group tiles still show that genre's groups.
        [Fact]
        public void GroupWithoutSubgroupsKeepsItsGenresGroups()
        {
            Exec("INSERT INTO CDGENEROS (CODGENERO, DESCRICAO, INATIVO, USA_NO_PRILANO) VALUES (2, 'BEBIDAS', 'N', 'S')");
            Exec("INSERT INTO CDGRUPOS (IDGRUPO, CODGRUPO, GRUPO, CODGENERO, INATIVO, USA_NO_PRILANO) VALUES (2, 2, 'SUCOS', 2, 'N', 'S')");
            using (var tela = Pedido())
            {
                Tocar(tela, "listPesquisaGen", "listPesquisaGen_MouseUp", "BEBIDAS");
                Tocar(tela, "listPesquisaGen", "listPesquisaGen_MouseUp", "SUCOS");
                Assert.Equal(new[] { "SUCOS" }, Campo<ListView>(tela, "listPesquisaGen").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        // A product not for sale (PERM_VENDER 'N') and an unknown barcode are refused on the keypad.
        [Fact]
        public void KeypadRefusesProductNotForSaleAndUnknownBarcode()
        {
            Exec("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, PERM_VENDER, CODTRIB, CODALIQ, IDNCM) VALUES (13, '789004', 'BRINDE', 'BRINDE', 'UN', 0, 'N', 'N', 1, 1, 1)");
            using (var tela = Pedido("789004", "999999"))
            {
                Assert.Equal(new[] { "Produto não permite vender", "Produto inexistente" }, Avisos);
                Assert.Empty(Campo<ListView>(tela, "ListaPedido").Items);
            }
        }

        // Tab 5 limited to 50.00 and opened with its table as "5.6": two pizzas (60.00) are refused, then one (30.00) goes in.
        [Fact]
        public void TabLimitRefusesTwoPizzasThenTakesOne()
        {
            Exec("UPDATE CMTCOMANDAS SET VLRLIMITE = 50");
            Exec("UPDATE PARAM_TOUCH SET USA_VALORLIMITECOMANDA = 'S'");
            global::Touch.Global.dB.par.Touch.Open();
            using (var tela = new frmPesquisaItem())
            {
                using (Responder("7", "5.6"))
                    tela.Show();
                foreach (string codBarra in new[] { "2x789001", "789001" })
                    using (Responder(codBarra, ""))
                        Chamar(tela, "btnPesquisaCodBarras_MouseUp", null, null);
                Assert.Equal(new[] { "1" }, Campo<ListView>(tela, "ListaPedido").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        // Job: add an item with an observation and send the order: recorded on the table, printed in the kitchen.
        [Fact]
        public void AddItemWithObservationIsRecordedAndPrinted()
        {
            var tela = Pedido("789001");
            var lista = Campo<ListView>(tela, "ListaPedido");
            Assert.NotEqual(IntPtr.Zero, lista.Handle);
            lista.Items[0].Selected = true;
            using (Responder())
                Chamar(tela, "btnObservacao_MouseUp", null, null);
            Assert.Equal("SEM CEBOLA", lista.Items[0].SubItems[4].Text);

            Assert.True((bool)Chamar(tela, "FecharPedido"));
            Assert.Equal(30m, db.SQL("SELECT VLRTOTAL FROM CMTCOMANDAVDA WHERE CODCOMANDA = 5 AND CODBARRA = '789001' AND STATUS = 1").ToDecimal());
            string impresso = Impresso(porta, "PIZZA CALABRESA", "SEM CEBOLA");
            Assert.Contains("PIZZA CALABRESA", impresso);
            Assert.Contains("SEM CEBOLA", impresso);
            tela.Dispose();
        }
    

        /// <summary>Table 5 in use with a pizza (30.00) recorded by waiter 7.</summary>
        void MesaComPizza()
        {
            Exec("UPDATE CMTCOMANDAS SET STATUS = 1 WHERE CODCOMANDA = 5");
            Exec("INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, CODVENDEDOR, QTDE, PRECOVENDA, VLRTOTAL, STATUS, DATA, HORA, DTMOVTO) VALUES (1, 5, '789001', 7, 1, 30, 30, 1, '2026-12-13', '12:00:00', '2026-12-13')");
        }

        /// <summary>Marks the first item of a touch list as the waiter taps it.</summary>
        static void Marcar(object tela, string lista, string metodo)
        {
            var itens = Campo<ListView>(tela, lista);
            Assert.NotEqual(IntPtr.Zero, itens.Handle);
            itens.Items[0].Selected = true;
            Chamar(tela, metodo);
        }

        // Job: remove an item from a table: it is cancelled and a cancellation packet goes to the remote print folder.
        [Fact]
        public void RemoveItemCancelsItAndSendsTheCancellation()
        {
            MesaComPizza();
            var tela = new frmRemoveItem { Owner = new Form() };
            using (Responder("5"))
                Chamar(tela, "PedeNumMesa", false);
            Marcar(tela, "listItensOrigem", "marcarDesmarcarItem");
            using (Responder())
                Chamar(tela, "RemoveItens");
            Assert.Equal(0, db.SQL("SELECT STATUS FROM CMTCOMANDAVDA WHERE ID = 1").ToInt());
            Assert.Single(Directory.GetFiles(pastaRemota, "CNC_*_PRILANO.xml"));
        }

        // Job: remove two items at once: each cancellation packet carries only its own item.
        [Fact]
        public void RemoveTwoItemsSendsOneCancellationPerItem()
        {
            MesaComPizza();
            Exec("INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, CODVENDEDOR, QTDE, PRECOVENDA, VLRTOTAL, STATUS, DATA, HORA, DTMOVTO) VALUES (2, 5, '789002', 7, 1, 8, 8, 1, '2026-12-13', '12:00:00', '2026-12-13')");
            var tela = new frmRemoveItem { Owner = new Form() };
            using (Responder("5"))
                Chamar(tela, "PedeNumMesa", false);
            Marcar(tela, "listItensOrigem", "marcarDesmarcarItem");
            var itens = Campo<ListView>(tela, "listItensOrigem");
            itens.Items[0].Selected = false;
            itens.Items[1].Selected = true;
            Chamar(tela, "marcarDesmarcarItem");
            using (Responder())
                Chamar(tela, "RemoveItens");
            var pacotes = Directory.GetFiles(pastaRemota, "CNC_*_PRILANO.xml")
                .Select(f => (Draberix.Srv.Imp.PctCancelamento)Draberix.Serialization.Srl.Deserialize(f, typeof(Draberix.Srv.Imp.PctCancelamento))).ToList();
            Assert.Equal(2, pacotes.Count);
            Assert.All(pacotes, p => Assert.Single(p.Items));
        }

        // Job: two orders sent for remote printing in the same second both reach the print folder.
        [Fact]
        public void TwoRemotePrintsInTheSameSecondKeepBothFiles()
        {
            var imp = new Impressao();
            Assert.True(imp.imprimeRemota(new Draberix.Srv.Imp.PctImpressao { Comanda = 5 }));
            Assert.True(imp.imprimeRemota(new Draberix.Srv.Imp.PctImpressao { Comanda = 6 }));
            Assert.Equal(2, Directory.GetFiles(pastaRemota, "IMP_*_PRILANO.xml").Length);
        }

        // Job: a table closed less than TEMPO_LIMPEZA minutes ago shows on the cleaning view, whatever its code.
        [Fact]
        public void JustClosedTableShowsOnTheCleaningView()
        {
            Exec("UPDATE PARAM_TOUCH SET TEMPO_LIMPEZA = 15");
            Exec("INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, CODVENDEDOR, QTDE, PRECOVENDA, VLRTOTAL, STATUS, DATA, HORA, DTMOVTO) VALUES (1, 5, '789001', 7, 1, 30, 30, 2, '" + DateTime.Now.ToString("yyyy-MM-dd") + "', '" + DateTime.Now.ToString("HH:mm:ss") + "', '" + DateTime.Now.ToString("yyyy-MM-dd") + "')");
            var mapa = new frmMapa();
            Chamar(mapa, "MesaLimpeza");
            var mesas = Campo<ListView>(mapa, "listMesas").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            Assert.Equal(new[] { "5" }, mesas);
        }

        // Job: transfer an item to another table; the emptied table becomes available.
        [Fact]
        public void TransferItemMovesItToTheOtherTable()
        {
            MesaComPizza();
            Exec("UPDATE CMTCOMANDAS SET STATUS = 1 WHERE CODCOMANDA = 6");
            var tela = new frmTranferirItens { Owner = new Form() };
            Campo<TextBox>(tela, "txtMesaOrigem").Text = "5";
            Campo<TextBox>(tela, "txtMesaDestino").Text = "6";
            Chamar(tela, "InserirItensLista");
            Marcar(tela, "listItensOrigem", "marcaDesmarca");
            using (Responder())
                Chamar(tela, "confirmar");
            Assert.Equal(6, db.SQL("SELECT CODCOMANDA FROM CMTCOMANDAVDA WHERE ID = 1").ToInt());
            Assert.Equal(2, db.SQL("SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = 5").ToInt());
        }

        // Job: move open table 5 (a pizza, 30.00, minimum spend 50.00) onto open table 6: the pizza goes with the
        // 20.00 that table 5 still lacked toward its minimum.
        [Fact]
        public void TableTransferCarriesWhatTheMinimumSpendStillLacks()
        {
            MesaComPizza();
            Exec("UPDATE CMTCOMANDAS SET STATUS = 1 WHERE CODCOMANDA = 6");
            Exec("UPDATE CMTCOMANDAS SET VLRCONSUMACAO = 50 WHERE CODCOMANDA = 5");
            Exec("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODGENERO, CODTRIB, CODALIQ, IDNCM) VALUES (14, '789009', 'CONSUMACAO', 'CONSUMACAO', 'UN', 0, 'N', 'N', 'N', 'N', 1, 1, 1, 1)");
            Exec("UPDATE PARAM_GERAL SET CODBARRA_COMPLEM_CONSUMO = '789009'");
            Exec("INSERT INTO PARAM_PDV_GERAL (USA_CONSUMACAO, INCLUIR_COUVERT_CONSUMACAO) VALUES ('S', 'N')");
            global::Touch.Global.dB = new _dB(new[] { "SQLSERVER", nome, "127.0.0.1", "sa", "sa" });
            using (Responder("7", "5", "6"))
                Chamar(new frmTouch(), "transferirMesa");
            Assert.Equal(6, db.SQL("SELECT CODCOMANDA FROM CMTCOMANDAVDA WHERE ID = 1").ToInt());
            Assert.Equal(20m, db.SQL("SELECT VLRTOTAL FROM CMTCOMANDAVDA WHERE CODCOMANDA = 6 AND CODBARRA = '789009'").ToDecimal());
        }

        // Job: the table summary shows its total; the table list is printed and the table goes to billing.
        [Fact]
        public void TableSummaryAndListPrint()
        {
            MesaComPizza();
            var resumo = new frmResumoMesa { Owner = new Form() };
            resumo.lblNumMesa.Text = "5";
            Chamar(resumo, "preencheResumo");
            Assert.Equal(30m.ToString("#,##0.00"), Campo<Label>(resumo, "lblTotal").Text);

            // The list layout last chosen (Register.xml): the fast-kitchen one. The default layout's UNION of '' with a
            // DATETIME column is not handled by the SQL Server stand-in yet.
            global::Touch.Global.tipoImpressao = Draberix.Solus.Comanda.enmTipoImpressao.CozinhaRapida;
            // database/dbsolus.sql gives CMTCOMANDAVDA a DESCRNF column, which makes 155's "ORDER BY DESCRNF" (of
            // CDPRODUTOS) ambiguous; the list query is run on the table as the ERP has it (reported).
            Exec("ALTER TABLE CMTCOMANDAVDA DROP COLUMN DESCRNF");
            using (Responder("5", "2", "7"))
                Chamar(new frmTouch(), "emitirLista");
            Assert.Equal(3, db.SQL("SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = 5").ToInt());
            Assert.Equal(3, db.SQL("SELECT STATUS FROM CMTCOMANDAVDA WHERE ID = 1").ToInt());
            string lista = Impresso(porta, "PIZZA CALABRE", "Vlr por Pessoa    : 15.00");
            Assert.Contains("PIZZA CALABRE 1.0000     30.00     30.00", lista);
            Assert.Contains("Vlr por Pessoa    : 15.00", lista);
        }
    }
}
