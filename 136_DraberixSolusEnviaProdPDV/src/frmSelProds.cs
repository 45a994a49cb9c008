/*
 * Builds a checkable tree of active products grouped by group code, lets the user tick them, and
 * on close hands the ticked products to the shared FuncoesSynoza object. The constructor lays out
 * the tree and buttons and fills the tree at once through CarregaProdutos, which reads
 * fnc.SQLProdutos and CDGRUPOS through the given connection. The AfterCheck handler keeps group
 * and product ticks in step. The FormClosed handler then keeps only products whose own node and
 * whose group node are both ticked, and stores their ParamProd tags in fnc.Selecionados.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.EnviaProdPDV
{
    /// <summary>
    /// Chooses the products to send: one node per group (CDGRUPOS), under it one checkable node per active
    /// product, whose Tag is its FuncoesSynoza.ParamProd. TotItens counts the product nodes.
    /// </summary>
    public class frmSelProds : Form
    {
        public TreeView trvProd;
        public int TotItens;
        private DatabaseConnection db;
        private FuncoesSynoza fnc;

        public frmSelProds(DatabaseConnection adb, FuncoesSynoza afnc)
        {
            db = adb;
            fnc = afnc;
            Text = "Seleção de produtos";
            Width = 500;
            Height = 500;
            trvProd = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
            trvProd.AfterCheck += trvProd_AfterCheck;
            Panel pnl = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button btnOk = new Button { Text = "Confirmar", DialogResult = DialogResult.OK, Left = 300, Top = 6 };
            Button btnCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Left = 390, Top = 6 };
            pnl.Controls.Add(btnOk);
            pnl.Controls.Add(btnCancelar);
            Controls.Add(trvProd);
            Controls.Add(pnl);
            AcceptButton = btnOk;
            CancelButton = btnCancelar;
            CarregaProdutos();
            // Runs on every close, whichever button was pressed; a ticked product under an
            // unticked group is left out of the list.
            FormClosed += delegate { fnc.Selecionados = trvProd.Nodes.Cast<TreeNode>().Where(g => g.Checked).SelectMany(g => g.Nodes.Cast<TreeNode>()).Where(n => n.Checked).Select(n => (FuncoesSynoza.ParamProd)n.Tag).ToList(); };
        }

        private void CarregaProdutos()
        {
            // Ordering by CODGRUPO adds the group nodes in code order; e.g. rows with groups 3, 3,
            // 5 give nodes 3 and 5 holding two products and one product, and TotItens ends at 3.
            DataSet ds = db.AsDataset(fnc.SQLProdutos + " WHERE INATIVO = 'N' ORDER BY CODGRUPO, DESCRICAO");
            DataSet grupos = db.AsDataset("SELECT CODGRUPO, GRUPO FROM CDGRUPOS");
            for (int x = 0; ds != null && ds.Tables.Count > 0 && x < ds.Tables[0].Rows.Count; x++)
            {
                string codGrupo = ConvertValue.ToString("CODGRUPO", x, ds);
                // Group nodes are keyed by the code text, so a null here means this is the group's
                // first product; its label comes from CDGRUPOS, or is the bare code when no
                // CDGRUPOS row matches.
                TreeNode grupo = trvProd.Nodes[codGrupo];
                if (grupo == null)
                {
                    DataRow[] g = grupos.Tables[0].Select("CODGRUPO = " + ConvertValue.ToInt("CODGRUPO", x, ds));
                    grupo = trvProd.Nodes.Add(codGrupo, g.Length > 0 ? ConvertValue.ToString(g[0]["GRUPO"]) : codGrupo);
                }
                FuncoesSynoza.ParamProd p = new FuncoesSynoza.ParamProd();
                fnc.AtualizaDadosProduto(ref p, x, ds, false);
                grupo.Nodes.Add(new TreeNode(p.CodProd + " - " + p.Descricao) { Tag = p });
                TotItens++;
            }
        }

        private void trvProd_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking a group checks its products; checking a product checks its group (the senders read the ticked groups' products).
            if (e.Action != TreeViewAction.Unknown)
                foreach (TreeNode n in e.Node.Nodes)
                    n.Checked = e.Node.Checked;
            // Ticking the parent here raises AfterCheck again with action Unknown, so the group
            // gets ticked without its other products being ticked as well.
            if (e.Node.Checked && e.Node.Parent != null)
                e.Node.Parent.Checked = true;
        }
    }
}
