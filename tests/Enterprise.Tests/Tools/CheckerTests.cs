/*
 * Drives the tab checker's forms and business class against a fresh database per test. Conecta
 * creates the database through the old-stack connection and runs the setup statements. It then
 * points the checker's static connection at the same database, with today as DtMovto. Forms are
 * filled by control name, buttons pressed with PerformClick, and results read back through the
 * test's own connection. FechaMensagem arms a closer for message boxes before a click, and Dispose
 * ends every closer the test armed. The collection makes these tests run one at a time with others
 * in it, since they share the checker's static state.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Draberix.Checker;
using Draberix.Controls.AccessControl;
using Draberix.Database;
using Draberix.Models;
using Draberix.Sql_Assistant;
using Enterprise.Tests.OldStack;
using Xunit;

namespace Enterprise.Tests.Tools
{
    /// <summary>The Checker (081-083) behind its login and licence check, connected as Program.Main connects it.</summary>
    [Collection("ErpLibs.Db")]
    public class CheckerTests : IDisposable
    {
        // A message closer still waiting when its test ends would close another test's message.
        readonly System.Collections.Generic.List<Timer> mensagens = new System.Collections.Generic.List<Timer>();

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so the timers of
        /// one test go with it.
        /// </summary>
        public void Dispose()
        {
            mensagens.ForEach(t => t.Dispose());
        }

        /// <summary>
        /// A new database name per call keeps tests from seeing each other's rows. A failed setup
        /// statement fails the test with LastError as its message. conectaBanco receives the same
        /// five values in the order type, database, server, user, password.
        /// </summary>
        static DatabaseConnection Conecta(params string[] sql)
        {
            string name = DevolucaoTests.NewDbName();
            var db = new DatabaseConnection("SQLSERVER", name, "127.0.0.1", "sa", "sa");
            foreach (string s in sql)
                Assert.True(db.ToModify(s), db.LastError);
            Assert.True(bsDraberix.Checker.FNC.conectaBanco(new[] { "SQLSERVER", name, "127.0.0.1", "sa", "sa" }));
            bsDraberix.Checker.FNC.DtMovto = DateTime.Today;
            return db;
        }

        void FechaMensagem()
        {
            // The first lambda picks forms whose type name contains MessageBox and the second
            // closes them; the returned Timer is kept so Dispose can end it.
            mensagens.Add(Ui.WhenOpen(f => f.GetType().Name.Contains("MessageBox"), f => f.Close()));
        }

        // At the gate a tab is blocked and unblocked; each change is kept in the tab history.
        [Fact]
        public void GateBlocksAndUnblocksTabWithHistory()
        {
            // Tab 15 starts enabled ('S') with status 1.
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (15, 'S', 1)");
            using (var f = new frmPrincipal())
            {
                f.Show();
                Ui.Find(f, "txtComanda").Text = "15";
                // Armed before the click, so a message it shows is closed instead of waiting.
                FechaMensagem();
                ((Button)Ui.Find(f, "btnBloquear")).PerformClick();
                // The block reaches the database at once, while the form is still open.
                Assert.Equal("N", db.SQL("SELECT HABILITADO FROM CMTCOMANDAS WHERE CODCOMANDA = 15").ToString());
                FechaMensagem();
                ((Button)Ui.Find(f, "btnDesbloquear")).PerformClick();
                Assert.Equal("S", db.SQL("SELECT HABILITADO FROM CMTCOMANDAS WHERE CODCOMANDA = 15").ToString());
            }
            // Read after the form is disposed: one history row for the block and one for the
            // unblock.
            Assert.Equal(2, db.SQL("SELECT COUNT(*) FROM CMTCMDHIST WHERE CODCOMANDA = 15").ToInt());
        }

        // A paid tab leaves through the gate (Saída): its client is unlinked, the exit is stamped and the SA history written.
        [Fact]
        public void PaidTabLeavesThroughTheGate()
        {
            // Tab 15 has status 2, and client 7 is linked to it through CDCLIENTES.CODCOMANDA.
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (15, 'S', 2)",
                             "INSERT INTO CDCLIENTES (CODCLI, RAZAOSOCIAL, CODCOMANDA) VALUES (7, 'MARIA', 15)");
            using (var f = new frmPrincipal())
            {
                f.Show();
                Ui.Find(f, "txtComanda").Text = "15";
                FechaMensagem();
                ((Button)Ui.Find(f, "btnSaida")).PerformClick();
            }
            Assert.Equal(0, db.SQL("SELECT COUNT(*) FROM CDCLIENTES WHERE CODCOMANDA = 15").ToInt());
            Assert.Equal(1, db.SQL("SELECT COUNT(*) FROM CMTCOMANDAS WHERE CODCOMANDA = 15 AND DHSAIDA_PORTARIA IS NOT NULL").ToInt());
            // The SA row keeps client 7, the one unlinked from the tab above.
            Assert.Equal(7, db.SQL("SELECT CODCLI FROM CMTCMDHIST WHERE CODCOMANDA = 15 AND TIPOHISTORICO = 'SA'").ToInt());
        }

        // A tab's items move to another tab: those in use (1) or in collection (3) go; cancelled (0) and closed (2) ones stay.
        [Fact]
        public void TabTransferMovesOnlyItemsInUse()
        {
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (15, 'S', 1)",
                             "INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (16, 'S', 1)",
                             "INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, STATUS, QTDE) VALUES (1, 15, '1', 1, 1)",
                             "INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, STATUS, QTDE) VALUES (2, 15, '1', 0, 1)",
                             "INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, STATUS, QTDE) VALUES (3, 15, '1', 2, 1)");
            // The history record names the destination tab 16 and goes to transferirItens with the
            // source and target codes.
            var hist = new Draberix.Solus.Comanda.ML.MdHistorico { codComanda = 16, tipo = Draberix.Solus.Comanda.ML.enmTipoHistorico.TRANSFERENCIA, dataHora = DateTime.Now, dtMovto = DateTime.Today };
            string msg = null;
            // Called on the business class with the checker's static db and par that Conecta
            // connected; msg comes back by ref with any refusal text.
            new bsDraberix.Checker.bsCOMANDAS(dtDraberix.Checker.Global.dados.db, dtDraberix.Checker.Global.dados.par).transferirItens(15, 16, hist, ref msg);
            Assert.Equal(16, db.SQL("SELECT CODCOMANDA FROM CMTCOMANDAVDA WHERE ID = 1").ToInt());
            Assert.Equal(15, db.SQL("SELECT CODCOMANDA FROM CMTCOMANDAVDA WHERE ID = 2").ToInt());
            Assert.Equal(15, db.SQL("SELECT CODCOMANDA FROM CMTCOMANDAVDA WHERE ID = 3").ToInt());
        }

        // Items are not moved into a blocked tab (HABILITADO 'N').
        [Fact]
        public void TabTransferRefusedIntoABlockedTab()
        {
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (15, 'S', 1)",
                             "INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (16, 'N', 1)",
                             "INSERT INTO CMTCOMANDAVDA (ID, CODCOMANDA, CODBARRA, STATUS, QTDE) VALUES (1, 15, '1', 1, 1)");
            var hist = new Draberix.Solus.Comanda.ML.MdHistorico { codComanda = 16, tipo = Draberix.Solus.Comanda.ML.enmTipoHistorico.TRANSFERENCIA, dataHora = DateTime.Now, dtMovto = DateTime.Today };
            string msg = null;
            // Tab 16 has HABILITADO 'N', so the call returns false and no item moves.
            Assert.False(new bsDraberix.Checker.bsCOMANDAS(dtDraberix.Checker.Global.dados.db, dtDraberix.Checker.Global.dados.par).transferirItens(15, 16, hist, ref msg));
            Assert.Equal("Comanda destino está bloqueada!", msg);
            Assert.Equal(15, db.SQL("SELECT CODCOMANDA FROM CMTCOMANDAVDA WHERE ID = 1").ToInt());
        }

        // frmConsumacao: the consumption value set for one tab (F9 / Definir) is saved for that tab only.
        [Fact]
        public void ConsumptionValueSetForOneTab()
        {
            // Both tabs start at 0, so a value leaking to tab 16 would show.
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS, VLRCONSUMACAO) VALUES (15, 'S', 1, 0)",
                             "INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS, VLRCONSUMACAO) VALUES (16, 'S', 1, 0)");
            using (var f = new frmConsumacao())
            {
                f.Show();
                // DoEvents processes the messages queued by Show before the fields are filled.
                Application.DoEvents();
                Ui.Find(f, "txtDe").Text = "15";
                Ui.Find(f, "txtVlrConsumacao").Text = "20";
                ((Button)Ui.Find(f, "btnDefinir")).PerformClick();
                f.ToConfirm();
            }
            Assert.Equal(20m, db.SQL("SELECT VLRCONSUMACAO FROM CMTCOMANDAS WHERE CODCOMANDA = 15").ToDecimal());
            Assert.Equal(0m, db.SQL("SELECT VLRCONSUMACAO FROM CMTCOMANDAS WHERE CODCOMANDA = 16").ToDecimal());
        }

        // frmConsumacao: a value typed for one tab and confirmed without Definir is saved for that tab only.
        [Fact]
        public void ConsumptionValueConfirmedWithoutDefineGoesToTheTypedTabOnly()
        {
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS, VLRCONSUMACAO) VALUES (15, 'S', 1, 0)",
                             "INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS, VLRCONSUMACAO) VALUES (16, 'S', 1, 0)");
            using (var f = new frmConsumacao())
            {
                f.Show();
                Application.DoEvents();
                Ui.Find(f, "txtDe").Text = "15";
                Ui.Find(f, "txtVlrConsumacao").Text = "20";
                // Without Definir, the confirm alone must take the typed tab and value.
                f.ToConfirm();
            }
            Assert.Equal(20m, db.SQL("SELECT VLRCONSUMACAO FROM CMTCOMANDAS WHERE CODCOMANDA = 15").ToDecimal());
            Assert.Equal(0m, db.SQL("SELECT VLRCONSUMACAO FROM CMTCOMANDAS WHERE CODCOMANDA = 16").ToDecimal());
        }

        // frmConsumacao: in batch mode with only the first tab typed, the value goes to that tab only.
        [Fact]
        public void ConsumptionValueInBatchModeWithOnlyTheFirstTab()
        {
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS, VLRCONSUMACAO) VALUES (14, 'S', 1, 0)",
                             "INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS, VLRCONSUMACAO) VALUES (15, 'S', 1, 0)");
            using (var f = new frmConsumacao())
            {
                f.Show();
                Application.DoEvents();
                ((RadioButton)Ui.Find(f, "rbtPorLote")).Checked = true;
                FechaMensagem();
                Ui.Find(f, "txtDe").Text = "15";
                Ui.Find(f, "txtVlrConsumacao").Text = "20";
                ((Button)Ui.Find(f, "btnDefinir")).PerformClick();
                f.ToConfirm();
            }
            Assert.Equal(20m, db.SQL("SELECT VLRCONSUMACAO FROM CMTCOMANDAS WHERE CODCOMANDA = 15").ToDecimal());
            Assert.Equal(0m, db.SQL("SELECT VLRCONSUMACAO FROM CMTCOMANDAS WHERE CODCOMANDA = 14").ToDecimal());
        }

        // frmConsumacao: after Desfazer, confirming keeps the stored values.
        [Fact]
        public void ConsumptionValuesUndoneKeepTheStoredOnes()
        {
            // Stored value 5; Definir sets 20 in the form and Desfazer drops it, so the confirm
            // must leave 5.
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS, VLRCONSUMACAO) VALUES (15, 'S', 1, 5)");
            using (var f = new frmConsumacao())
            {
                f.Show();
                Application.DoEvents();
                Ui.Find(f, "txtDe").Text = "15";
                Ui.Find(f, "txtVlrConsumacao").Text = "20";
                ((Button)Ui.Find(f, "btnDefinir")).PerformClick();
                ((Button)Ui.Find(f, "btnDesfazer")).PerformClick();
                f.ToConfirm();
            }
            Assert.Equal(5m, db.SQL("SELECT VLRCONSUMACAO FROM CMTCOMANDAS WHERE CODCOMANDA = 15").ToDecimal());
        }

        // frmLimiteComanda: a higher limit is saved without asking.
        [Fact]
        public void TabLimitRaised()
        {
            // The limit goes from 100 to 150, and the new value must be stored.
            var db = Conecta("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS, VLRLIMITE) VALUES (15, 'S', 1, 100)");
            using (var f = new frmLimiteComanda())
            {
                f.Show();
                Ui.Find(f, "txtCodComanda").Text = "15";
                Ui.Find(f, "txtLimiteComanda").Text = "150";
                FechaMensagem();
                f.ToConfirm();
            }
            Assert.Equal(150m, db.SQL("SELECT VLRLIMITE FROM CMTCOMANDAS WHERE CODCOMANDA = 15").ToDecimal());
        }

        // A client registered at the gate, blocked with a reason, gets a webcam photo and a block history row.
        [Fact]
        public void ClientRegisteredWithPhotoAndBlock()
        {
            // Eight GUID characters name a new folder under the temp path, and PARAM_GERAL points
            // PATH_IMG_CLIENTES at it so the photo can be found.
            string pasta = Path.Combine(Path.GetTempPath(), "fotos_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(pasta);
            var db = Conecta("INSERT INTO PARAM_GERAL (LASTUPDATE_DB, PATH_IMG_CLIENTES) VALUES (610, '" + pasta + "')");
            int cod;
            using (var f = new frmCadastroClientes(new talsatorAccess_Server()))
            {
                // Insert mode is set through both TipoCrud and StatusForm before the form is
                // shown.
                f.TipoCrud = enmCrud.Insert;
                f.StatusForm = enmStatusForm.Insert;
                f.Show();
                Ui.Find(f, "txtNome").Text = "MARIA";
                ((CheckBox)Ui.Find(f, "chkBloqueado")).Checked = true;
                Ui.Find(f, "txtMotivo").Text = "inadimplente";
                FechaMensagem();
                ((Button)Ui.Find(f, "btnFoto")).PerformClick();
                f.ToConfirm();
                // Read before the form is disposed; the new client's code keys the asserts below.
                cod = f.ID.ToInt();
            }
            Assert.NotEqual(0, cod);
            Assert.Equal("S", db.SQL("SELECT BLOQCLI FROM CDCLIENTES WHERE CODCLI = " + cod).ToString());
            Assert.Equal("inadimplente", db.SQL("SELECT MOTIVOBLOQUEIO FROM HISTORICOBLOQCLI WHERE CODCLI = " + cod).ToString());
            // The file name is built from the client code, CODCLI(12).jpg for code 12.
            Assert.True(File.Exists(Path.Combine(pasta, "CODCLI(" + cod + ").jpg")));
        }

        // The licence check refuses while EMPRESA holds no release (DT_SKV).
        [Fact]
        public void LicenceRefusedWithoutRelease()
        {
            var db = Conecta();
            // Release gets the test's own connection, not the checker's static one.
            Assert.False(Draberix.Solus.ReleaseVersion.Release(db));
        }
    }
}
