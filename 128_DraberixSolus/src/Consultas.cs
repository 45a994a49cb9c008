/*
 * Read-only lookup windows over the ERP database. One is a product grid built from a single query
 * that joins stock for a chosen stock type. The others are quick views that show the first row of
 * a client or collaborator query as name/value pairs in a modal dialog. A control exposes the
 * shared connection and helper from Global.Dados, and a progress window advances one step per
 * call, pumping messages so it repaints during long work on the UI thread.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Models;

namespace Draberix.Solus
{
    /// <summary>Read-only view of the rows of one query (the quick lookups of Consultar).</summary>
    public class frmConsultarProduto : mdlBase
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        /// <summary>
        /// Passing a null barcode makes the other constructor list the whole catalog.
        /// </summary>
        public frmConsultarProduto(DatabaseConnection db, dbUtils dbu, int aTipoEstoque) : this(db, dbu, null, aTipoEstoque) { }

        public frmConsultarProduto(DatabaseConnection db, dbUtils dbu, string aCodBarra, int aTipoEstoque)
        {
            Text = "Consulta de produtos";
            ClientSize = new Size(700, 400);
            Controls.Add(grid);
            // The stock type sits in the join condition, not in WHERE, so products without a stock
            // row of that type are still listed, with an empty ESTOQUE. The barcode filter is
            // added only when aCodBarra is non-empty, quoted through dbu.QuotedStr.
            grid.DataSource = db.AsDataset("SELECT P.CODBARRA, P.DESCRICAO, P.UNIDADE, P.PRECOVEND, E.QTDE AS ESTOQUE FROM CDPRODUTOS P " +
                "LEFT OUTER JOIN CDESTOQUE E ON (E.CODBARRA = P.CODBARRA AND E.IDCDTIPOESTOQUE = " + aTipoEstoque.ToString() + ")" +
                (string.IsNullOrEmpty(aCodBarra) ? "" : " WHERE P.CODBARRA = " + dbu.QuotedStr(aCodBarra))).Tables[0];
        }
    }

    public static class frmConsultaRapidaCliente
    {
        public static void Run(int aCodCliente, DatabaseConnection db)
        {
            Mostrar("Cliente", db.AsDataset("SELECT * FROM CDCLIENTES WHERE CODCLI = " + aCodCliente.ToString()));
        }

        internal static void Mostrar(string titulo, DataSet ds)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // releases it after the dialog returns.
            using (Form f = new Form { Text = titulo, ClientSize = new Size(500, 400), StartPosition = FormStartPosition.CenterParent })
            {
                // The two columns hold the column name and the value as text.
                DataGridView g = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, ColumnCount = 2 };
                // Only the first row is shown; with zero rows the dialog opens with an empty grid.
                if (ds.Tables[0].Rows.Count > 0)
                    foreach (DataColumn c in ds.Tables[0].Columns)
                        g.Rows.Add(c.ColumnName, Convert.ToString(ds.Tables[0].Rows[0][c]));
                f.Controls.Add(g);
                f.ShowDialog();
            }
        }
    }

    public static class frmConsultaRapidaColaborador
    {
        public static void Run(int aCodColaborador, DatabaseConnection db)
        {
            frmConsultaRapidaCliente.Mostrar("Colaborador", db.AsDataset("SELECT * FROM CDCOLABORADORES WHERE IDCDCOLABORADORES = " + aCodColaborador.ToString()));
        }
    }

    /// <summary>Connection of the referenced-document lookup (the ERP's open database).</summary>
    public class ucDocumentoReferenciado : UserControl
    {
        /// <summary>
        /// Both properties read Global.Dados on every access, so they always return whatever
        /// connection is current there.
        /// </summary>
        public static DatabaseConnection db { get { return Global.Dados.db; } }
        public static dbUtils dbU { get { return Global.Dados.dbu; } }
    }
}

namespace Draberix.Forms
{
    /// <summary>Progress window shown while a long update runs.</summary>
    public class Progress : Form
    {
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Bottom };

        public Progress(int aMaximo) : this(aMaximo, "", "") { }

        public Progress(int aMaximo, string aMensagem, string aTitulo)
        {
            Text = aTitulo;
            ClientSize = new Size(360, 70);
            StartPosition = FormStartPosition.CenterScreen;
            // Math.Max keeps Maximum at least 1. A count of 0 or less still gives a one-step bar,
            // and a negative Maximum would throw.
            bar.Maximum = Math.Max(aMaximo, 1);
            Controls.Add(new Label { Text = aMensagem, Dock = DockStyle.Top, Height = 30 });
            Controls.Add(bar);
        }

        public void Incrementar()
        {
            // The guard makes extra calls harmless: with aMaximo 3, a fourth call leaves the bar
            // full instead of throwing.
            if (bar.Value < bar.Maximum) bar.Value++;
            // DoEvents processes pending window messages so the bar repaints while the caller's
            // loop holds the UI thread.
            Application.DoEvents();
        }
    }
}
