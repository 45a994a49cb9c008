/*
 * Drives the start-up requirements check end to end. The database is seeded with script versions
 * and one row each in CDCFOP and the PIS and COFINS CST tables.
 * RequisitoSistema.ChecarRequisitoAtendido then runs while a Windows Forms timer works its
 * check-list window. The timer handler records the list, runs three fix scripts through the
 * Executar button, records the list again and closes the window. The test then checks both
 * snapshots and the rows the scripts changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Forms;
using Draberix.Solus.Requirements;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>146: the start-up check lists what DBSOLUS lacks; the user runs the fix scripts from the list.</summary>
    [Collection("ErpLibs.Db")]
    public class RequisitosTests
    {
        [Fact]
        public void CheckListShowsPendingItemsAndRunsTheirScripts()
        {
            DatabaseConnection db = ErpLibsTests.NewDb();
            Assert.True(db.ToModify("INSERT INTO PARAM_ADMIN (ID, LASTUPDATE_DB) VALUES (1, '610')"));
            Assert.True(db.ToModify("INSERT INTO PARAM_GERAL (LASTUPDATE_DB) VALUES (700)"));
            // A LastUpdateSQL file beside the executable gets the same 700 as PARAM_GERAL; the
            // check then reports script version 700 as OK.
            File.WriteAllText(Application.StartupPath + "\\LastUpdateSQL", "700");
            // One row each, without the columns the scripts fill. Their values after the scripts
            // run show that the scripts updated rows that already existed.
            Assert.True(db.ToModify("INSERT INTO CDCFOP (CODCFOP, NATUREZA) VALUES (5102, 'VENDA')"));
            Assert.True(db.ToModify("INSERT INTO FIS_CST_PIS (id_fis_cst_pis, cod_cst_pis) VALUES (1, '01')"));
            Assert.True(db.ToModify("INSERT INTO FIS_CST_COFINS (id_fis_cst_cofins, cod_cst_cofins) VALUES (1, '50')"));

            string[] antes = null, depois = null;
            Exception erro = null;
            var timer = new Timer { Interval = 300 };
            int ticks = 0;
            // A Windows Forms timer raises Tick on this thread's message loop. The handler
            // therefore runs every 300 ms while the check shows its window, and works that window
            // from inside.
            timer.Tick += (s, e) =>
            {
                var tela = Application.OpenForms.OfType<frmCheckList>().FirstOrDefault();
                // After 100 ticks (about 30 seconds) without a visible frmCheckList, the handler
                // gives up. It records the texts of the open windows as the error and closes them,
                // so the check can return.
                if (++ticks > 100)
                {
                    // Something else is open (a message box): note it and close everything.
                    timer.Stop();
                    erro = new Exception(string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)))));
                    foreach (var f in Application.OpenForms.Cast<Form>().ToArray()) f.Close();
                    return;
                }
                if (tela == null || !tela.Visible) return;
                timer.Stop();
                try
                {
                var lista = tela.Controls.OfType<ListView>().Single();
                var executar = tela.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Executar");
                // SubItems[0] holds the status and SubItems[1] the description; joining them as
                // "status: description" gives the form the assertions match.
                antes = lista.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + ": " + i.SubItems[1].Text).ToArray();
                foreach (string chave in new[] { "CDCFOP", "CST de PIS", "município" })
                {
                    // Takes the first item whose description contains the key. A key with no match
                    // throws, and the catch below keeps that exception in erro.
                    var item = lista.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text.Contains(chave));
                    item.Selected = true;
                    executar.PerformClick();
                }
                depois = lista.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + ": " + i.SubItems[1].Text).ToArray();
                }
                catch (Exception ex) { erro = ex; }
                // The window is closed even after an error; otherwise the check would never
                // return.
                tela.Close();
            };
            timer.Start();

            // Countries, states and cities are short of the full lists, so the system may not start yet.
            Assert.False(new RequisitoSistema(db).ChecarRequisitoAtendido());
            // Exceptions raised inside the Tick handler were caught there, so they only surface
            // through this check.
            Assert.Null(erro);

            Assert.Contains(antes, l => l.StartsWith("OK: [DBSOLUS] Tipo de base SQL Server"));
            Assert.Contains(antes, l => l.StartsWith("OK: [DBSOLUS] Versão de script 700"));
            Assert.Contains(antes, l => l.StartsWith("Pendente: [DBSOLUS] Executado script que popula tabela CDCFOP"));
            Assert.Contains(antes, l => l.StartsWith("Pendente: [DBSOLUS] Executado script que popula tabela CST de PIS"));
            Assert.Contains(antes, l => l.StartsWith("Não verificado: [DBSOLUS] Executado script de inventário"));
            Assert.Contains(depois, l => l.StartsWith("OK: [DBSOLUS] Executado script que popula tabela CDCFOP"));
            Assert.Equal("S", db.SQL("SELECT TIPOES FROM CDCFOP WHERE CODCFOP = 5102").ToString());
            Assert.Equal("D", db.SQL("SELECT TIPOOPERACAO FROM FIS_CST_PIS WHERE cod_cst_pis = '01'").ToString());
            Assert.Equal("C", db.SQL("SELECT TIPOOPERACAO FROM FIS_CST_COFINS WHERE cod_cst_cofins = '50'").ToString());
            Assert.Equal(27, db.SQL("SELECT COUNT(*) FROM CDESTADOS").ToInt());
        }
    }
}
