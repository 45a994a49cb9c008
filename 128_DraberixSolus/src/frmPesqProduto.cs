/*
 * Searches products by the text typed into the dialog and shows the matches in a read-only grid.
 * frmPesqProdutoParameters decides whether the cost column appears and whether inactive products
 * are included. The SQL of the last search is kept in LastSqlProd for the caller, and confirming
 * is accepted only after a search has run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Models;

namespace Draberix.Solus
{
    public class frmPesqProdutoParameters
    {
        public int TipoEstoque { get; set; }
        public bool MostraPrecoCusto { get; set; }
        public bool MostraProdutosInativos { get; set; }
        public bool MostraEstatistica { get; set; }
    }

    /// <summary>
    /// Product search: finds products by description or barcode; on confirm LastSqlProd holds the SQL of the
    /// products found (CDPRODUTOS aliased P), whose WHERE the caller reuses.
    /// </summary>
    public class frmPesqProduto : mdlBase
    {
        private readonly frmPesqProdutoParameters par;
        private readonly TextBox txtFiltro = new TextBox { Location = new Point(10, 10), Width = 460 };
        private readonly DataGridView grid = new DataGridView { Location = new Point(10, 40), Size = new Size(560, 300), ReadOnly = true, AllowUserToAddRows = false };
        private readonly Button btnPesquisar = new Button { Text = "Pesquisar", Location = new Point(480, 8) };
        private readonly Button btnOk = new Button { Text = "Confirmar", Location = new Point(410, 350) };
        private readonly Button btnCancelar = new Button { Text = "Cancelar", Location = new Point(495, 350) };

        public string LastSqlProd { get; private set; }

        public frmPesqProduto(frmPesqProdutoParameters aPar)
        {
            par = aPar;
            Text = "Pesquisa de produtos";
            ClientSize = new Size(580, 385);
            Controls.AddRange(new Control[] { txtFiltro, grid, btnPesquisar, btnOk, btnCancelar });
            btnPesquisar.Click += delegate { Pesquisar(); };
            txtFiltro.KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) Pesquisar(); };
            // LastSqlProd stays null until the first search, so Confirm is ignored before then.
            btnOk.Click += delegate { if (LastSqlProd != null) ToConfirm(); };
            btnCancelar.Click += delegate { ToCancel(); };
        }

        private void Pesquisar()
        {
            // The text is wrapped in % for a contains match; a blank box gives "%%", which matches
            // every product whose description or barcode is not null.
            string filtro = Global.Dados.dbu.QuotedStr("%" + txtFiltro.Text.Trim() + "%");
            // Unless inactive products are requested, rows with INATIVO null or anything other
            // than 'S' count as active.
            string sql = "SELECT P.CODBARRA, P.DESCRICAO, P.PRECOVEND" + (par.MostraPrecoCusto ? ", P.PRECOCUSTO" : "") +
                " FROM CDPRODUTOS P WHERE (P.DESCRICAO LIKE " + filtro + " OR P.CODBARRA LIKE " + filtro + ")" +
                (par.MostraProdutosInativos ? "" : " AND (P.INATIVO IS NULL OR P.INATIVO <> 'S')");
            grid.DataSource = Global.Dados.db.AsDataset(sql).Tables[0];
            // Assigned only after the grid has been bound, so it always matches the rows on
            // screen.
            LastSqlProd = sql;
        }
    }
}
