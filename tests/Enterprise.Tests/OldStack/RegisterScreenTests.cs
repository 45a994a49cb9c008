/*
 * Drives the configurable register screen and the query wizard end to end on the shared old-stack
 * database, and checks the search SQL builder on its own. frmCadGrupoTeste is the edit form the
 * register screen opens. It checks required fields through NoFilledControl, writes CDGRUPOS
 * through SqlAssistant, and puts the saved key in ID before base.ToConfirm. The UI tests queue
 * handlers with Ui.WhenOpen before the blocking call that shows a form, so each handler runs
 * inside that form's loop. Handlers store what they see in locals, which are asserted only after
 * the blocking call returns.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Forms;
using Draberix.Models;
using Draberix.Sql_Assistant;
using Xunit;

namespace Enterprise.Tests.OldStack
{
    /// <summary>An edit form of the register screen, as the ERP's own are written.</summary>
    public class frmCadGrupoTeste : mdlBaseRegister
    {
        /// <summary>
        /// Public so the test can type into it; the constructor places it on tbGeneral.
        /// </summary>
        public talsatorTextBox txtDescricao = new talsatorTextBox();
        /// <summary>
        /// Holds the required controls. When Locate returns true something is blank: the test reads
        /// the caption of the missing field from LastMsgLocate.
        /// </summary>
        public NoFilledControl Obrigatorios = new NoFilledControl();
        /// <summary>
        /// The same connection the test later queries, so saves and checks see the same data.
        /// </summary>
        private readonly DatabaseConnection _Db;

        public frmCadGrupoTeste(DatabaseConnection db)
        {
            _Db = db;
            txtDescricao.Name = "txtDescricao";
            // A box that is not added to the form's control tree would not appear on the form.
            tbGeneral.Controls.Add(txtDescricao);
            // The caption given here is the text the blank-save check looks for in LastMsgLocate.
            Obrigatorios.AddItem(txtDescricao, "Descrição", enmFilledControlAction.Focus);
        }

        public override void ToConfirm()
        {
            // Returning early keeps the form open and skips base.ToConfirm. The test's first,
            // blank attempt relies on this.
            if (Obrigatorios.Locate())
                return;
            // Builds the statement field by field; the same field list serves both the UPDATE and
            // the INSERT branch.
            SqlAssistant sa = new SqlAssistant(_Db, "CDGRUPOS");
            sa.AddField("DESCRICAO", txtDescricao.Text);
            sa.AddField("INATIVO", false);
            // In insert mode ID carries no key yet; the out parameter of Insert then overwrites id
            // with the generated CODGRUPO.
            int id = ID.ToInt();
            // Update keeps the key loaded from the grid, for example 500 for the row the test
            // edits.
            if (StatusForm == enmStatusForm.Update)
                sa.Update(" WHERE CODGRUPO = " + id);
            else
                sa.Insert(out id, "CODGRUPO");
            // The test reads ID back as the key of the saved row, so ID is set before
            // base.ToConfirm runs.
            ID.CentralObject = id;
            base.ToConfirm();
        }
    }

    /// <summary>
    /// Tests that share the OldStack collection run one after another on the fixture's database.
    /// </summary>
    [Collection("OldStack")]
    public class RegisterScreenTests
    {
        private readonly OldStackDb _Db;
        /// <summary>
        /// xUnit supplies OldStackDb from the collection fixture.
        /// </summary>
        public RegisterScreenTests(OldStackDb db) { _Db = db; }

        [Fact]
        public void ListsInsertsAndEditsThroughTheConfiguredRegisterScreen()
        {
            DatabaseConnection db = _Db.Open();
            // Row 1 of CFG_BASECADASTRO links the upper-case form name to CDGRUPOS and to the SQL
            // the listing grid shows.
            db.ToModify("INSERT INTO CFG_BASECADASTRO (IDBASECADASTRO, NOMEFORMULARIO, NOMETABELA, STRINGSQL) VALUES (1, 'FRMCADGRUPOTESTE', 'CDGRUPOS', 'SELECT CODGRUPO, DESCRICAO, INATIVO FROM CDGRUPOS')");
            // The two item rows describe the listing columns, code and description.
            db.ToModify("INSERT INTO CFG_BASECADASTROITENS VALUES (1, 1, 'Código', 'CODGRUPO', 'COD', 10, 'D', 'S')");
            db.ToModify("INSERT INTO CFG_BASECADASTROITENS VALUES (2, 1, 'Descrição', 'DESCRICAO', 'VARCHAR', 40, 'E', 'N')");
            // A known row with key 500 lets the edit step select it and then check the update.
            db.ToModify("INSERT INTO CDGRUPOS (CODGRUPO, DESCRICAO, INATIVO) VALUES (500, 'HORTIFRUTI', 'N')");

            frmCadGrupoTeste cadastro = new frmCadGrupoTeste(db);
            // The locals start at -1, null or None, so a handler that never ran fails the
            // assertions instead of passing by accident.
            int linhasAntes = -1, linhasDepois = -1;
            string faltando = null;
            enmStatusForm statusEdicao = enmStatusForm.None;
            int idEdicao = -1;
            // Fires when the generic listing screen opens inside BaseCadastro.Run below.
            Ui.WhenOpen(f => f is frmBaseCadastro, tela =>
            {
                ((ComboBox)Ui.Find(tela, "cmbCampos")).SelectedIndex = 1;
                // The criterion "%" lists every row, which gives the row count before the insert.
                Ui.Find(tela, "cmbCriterio").Text = "%";
                ((Button)Ui.Find(tela, "btnPesquisa")).PerformClick();
                DataGrid grid = (DataGrid)Ui.Find(tela, "dgMain");
                linhasAntes = ((DataTable)grid.DataSource).Rows.Count;

                // Queued before the Insert click because the click opens the edit form, and this
                // handler has to run while that form is open.
                Ui.WhenOpen(f => f == cadastro, edicao =>
                {
                    // The first call returns early from ToConfirm, so nothing is inserted.
                    cadastro.ToConfirm();               // description left blank: stays open
                    faltando = cadastro.Obrigatorios.LastMsgLocate;
                    // With text present, the second call passes the required-field check and
                    // inserts a new row.
                    cadastro.txtDescricao.Text = "FRIOS";
                    cadastro.ToConfirm();
                });
                ((Button)Ui.Find(tela, "btnInserir")).PerformClick();

                // Searching again refreshes the grid so that the new row is counted; linhasAntes +
                // 1 is asserted at the end.
                Ui.Find(tela, "cmbCriterio").Text = "%";
                ((Button)Ui.Find(tela, "btnPesquisa")).PerformClick();
                DataTable linhas = (DataTable)grid.DataSource;
                linhasDepois = linhas.Rows.Count;

                // The grid columns carry the captions, so the row is found by [Código]. IndexOf
                // turns the DataRow into the position that CurrentRowIndex needs.
                grid.CurrentRowIndex = linhas.Rows.IndexOf(linhas.Select("[Código] = 500")[0]);
                Ui.WhenOpen(f => f == cadastro, edicao =>
                {
                    // StatusForm and ID are captured here because they show whether Editar opened
                    // the form in Update mode with the selected key 500.
                    statusEdicao = cadastro.StatusForm;
                    idEdicao = cadastro.ID.ToInt();
                    cadastro.txtDescricao.Text = "HORTIFRUTIGRANJEIROS";
                    cadastro.ToConfirm();
                });
                ((Button)Ui.Find(tela, "btnEditar")).PerformClick();
                // Closing the listing lets BaseCadastro.Run return, so the assertions can run.
                tela.Close();
            });
            // Blocks until the listing screen closes. The handlers above do all the clicking in
            // the meantime.
            BaseCadastro.Run(cadastro, db, "Grupos", false, false, Application.StartupPath);

            Assert.Equal(enmStatusForm.Update, statusEdicao);
            Assert.Equal(500, idEdicao);
            Assert.Equal("HORTIFRUTIGRANJEIROS", db.SQL("SELECT DESCRICAO FROM CDGRUPOS WHERE CODGRUPO = 500").ToString());
            // Checks that the blank attempt reported the caption that was passed to AddItem.
            Assert.Contains("Descrição", faltando);
            Assert.Equal(linhasAntes + 1, linhasDepois);
            // Exactly one FRIOS row shows that the blank attempt inserted nothing and the second
            // attempt inserted once.
            Assert.Equal(1, db.SQL("SELECT COUNT(*) FROM CDGRUPOS WHERE DESCRICAO = 'FRIOS'").ToInt());
        }

        [Fact]
        public void QueryWizardFindsAndReturnsTheChosenCode()
        {
            DatabaseConnection db = _Db.Open();
            // Both rows share the description, but only 700 is active, so AditionalFilter must
            // drop 701.
            db.ToModify("INSERT INTO CDGRUPOS (CODGRUPO, DESCRICAO, INATIVO) VALUES (700, 'PADARIA', 'N')");
            db.ToModify("INSERT INTO CDGRUPOS (CODGRUPO, DESCRICAO, INATIVO) VALUES (701, 'PADARIA', 'S')");

            AdvancedQuery avq = new AdvancedQuery(db, "Teste", "PesquisaGrupo");
            avq.Table = "CDGRUPOS";
            avq.Sql = "SELECT CODGRUPO, DESCRICAO FROM CDGRUPOS";
            // The filter is added to the user's criteria, not typed by the user.
            avq.AditionalFilter = " INATIVO = 'N' ";
            avq.AddColumn("Código", "CODGRUPO", 40, HorizontalAlignment.Right);
            avq.AddColumn("Descrição", "DESCRICAO", 300, HorizontalAlignment.Left);
            int linhas = -1;
            Ui.WhenOpen(f => f == avq, f =>
            {
                // Index 1 is the second column added, Descrição, so the text criterion below
                // applies to DESCRICAO.
                avq.Query.cbCampo1.SelectedIndex = 1;
                avq.Query.cbRegra1.SelectedIndex = 0;   // "="
                avq.Query.txtCriterio1.Text = "PADARIA";
                avq.Query.ToConsult();
                // GridConsulta is private, so reflection reads it to count the rows the search
                // returned.
                DataGrid grade = (DataGrid)typeof(AdvancedQuery).GetField("GridConsulta", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(avq);
                linhas = ((DataSet)grade.DataSource).Tables[0].Rows.Count;
                // Confirming takes the code of the current grid row into ID.
                avq.ToConfirm();
            });

            Assert.True(avq.Confirmed());
            // Only one row is left because the inactive 701 was filtered out.
            Assert.Equal(1, linhas);
            Assert.Equal(700, avq.ID.ToInt());
        }

        [Fact]
        public void QueryWizardAddsTheFilterToTheWhereOfItsSql()
        {
            DatabaseConnection db = _Db.Open();
            db.ToModify("INSERT INTO CDGRUPOS (CODGRUPO, DESCRICAO, INATIVO) VALUES (800, 'ACOUGUE', 'N')");
            db.ToModify("INSERT INTO CDGRUPOS (CODGRUPO, DESCRICAO, INATIVO) VALUES (801, 'ACOUGUE', 'S')");

            AdvancedQuery avq = new AdvancedQuery(db, "Teste", "PesquisaGrupoFaixa");
            avq.Table = "CDGRUPOS";
            // This SQL already has a WHERE, so the filter has to join it with AND instead of
            // adding a second WHERE. The range keeps rows from other tests out.
            avq.Sql = "SELECT CODGRUPO, DESCRICAO FROM CDGRUPOS WHERE CODGRUPO BETWEEN 800 AND 899";
            avq.AditionalFilter = " INATIVO = 'N' ";
            avq.AddColumn("Código", "CODGRUPO", 40, HorizontalAlignment.Right);
            avq.AddColumn("Descrição", "DESCRICAO", 300, HorizontalAlignment.Left);
            Ui.WhenOpen(f => f == avq, f =>
            {
                avq.Query.cbCampo1.SelectedIndex = 1;
                avq.Query.cbRegra1.SelectedIndex = 0;   // "="
                avq.Query.txtCriterio1.Text = "%";
                avq.Query.ToConsult();
                avq.ToConfirm();
                // Covers the case where ToConfirm does not close the wizard, so that the call in
                // Confirmed below still returns.
                if (avq.Visible) avq.Close();
            });

            Assert.True(avq.Confirmed());
            // 800 is the only active row in the range, and "%" matches any description.
            Assert.Equal(800, avq.ID.ToInt());
        }

        [Fact]
        public void SearchSqlAppliesRuleAndInactiveFilter()
        {
            // MostraInativo is static, so the test sets it and restores it in finally to keep
            // other tests unaffected.
            SearchBaseCadastro.MostraInativo = false;
            try
            {
                // Lower-case names and a quote in the criterion check that the builder upper-cases
                // identifiers and values, doubles the quote, and appends % for INCIA_COM, giving
                // 'FRI''O%'.
                string sql = SearchBaseCadastro.montaSqlPesquisa("CODGRUPO, DESCRICAO", "descricao", "cdgrupos", enmRegraPesquisa.INCIA_COM, "fri'o");
                Assert.Contains("SELECT CODGRUPO, DESCRICAO FROM CDGRUPOS WHERE DESCRICAO", sql);
                Assert.Contains("'FRI''O%'", sql);
                Assert.Contains("AND INATIVO = 'N'", sql);
                // The search field is also the ordering column.
                Assert.EndsWith("ORDER BY DESCRICAO", sql.Trim());
            }
            finally
            {
                SearchBaseCadastro.MostraInativo = true;
            }
        }
    }
}
