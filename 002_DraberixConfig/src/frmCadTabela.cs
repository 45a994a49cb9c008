/*
 * Generic edit form for small registers. The constructor builds one label and one text box per
 * column, 27 pixels apart, keeping the boxes in the same order as the column names. OnLoad fills
 * them from the row whose key equals ID; ToConfirm checks the first box, writes every column
 * through the shared SqlAssistant as an insert or an update, and returns the key through ID.
 * Subclasses only supply the title, table, key, columns and labels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Sql_Assistant;

namespace Draberix.Config
{
    /// <summary>
    /// Edit form of the CFG's small registers: one text box per column of the table, the row read by its key
    /// (ID) and written back through the SqlAssistant; the first column must be filled.
    /// </summary>
    public class frmCadTabela : mdlBaseEdit
    {
        private readonly string tabela;
        private readonly string chave;
        protected readonly string[] campos;
        private readonly TextBox[] caixas;

        public frmCadTabela(string aTitulo, string aTabela, string aChave, string[] aCampos, string[] aRotulos)
        {
            Text = aTitulo;
            tbGeneral.Text = aTitulo;
            tabela = aTabela;
            chave = aChave;
            campos = aCampos;
            // caixas[i] always pairs with campos[i]; aRotulos must be at least as long as aCampos
            // or the loop throws.
            caixas = new TextBox[campos.Length];
            for (int i = 0; i < campos.Length; i++)
            {
                // Row i puts its label at y = 18 + 27·i and its box at 15 + 27·i; e.g. the fifth
                // column (i = 4) lands at 126 and 123.
                tbGeneral.Controls.Add(new Label { Text = aRotulos[i], Location = new Point(10, 18 + i * 27), Width = 150 });
                caixas[i] = new TextBox { Name = "txt" + campos[i], Location = new Point(165, 15 + i * 27), Width = 300 };
                tbGeneral.Controls.Add(caixas[i]);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ID.ToInt() == 0)
                return;
            IDbCommand cmd = Global.db.Conn.CreateCommand();
            // Table and key names come from the subclass; only the ID value travels as a
            // parameter.
            cmd.CommandText = "SELECT * FROM " + tabela + " WHERE " + chave + " = @id";
            IDbDataParameter p = cmd.CreateParameter();
            p.ParameterName = "@id";
            p.Value = ID.ToInt();
            cmd.Parameters.Add(p);
            DataTable t = new DataTable();
            using (IDataReader r = cmd.ExecuteReader())
                t.Load(r);
            // With no matching row the boxes keep their empty text; a DBNull column becomes an
            // empty string through Convert.ToString.
            if (t.Rows.Count > 0)
                for (int i = 0; i < campos.Length; i++)
                    caixas[i].Text = Convert.ToString(t.Rows[0][campos[i]]);
        }

        public override void ToConfirm()
        {
            if (caixas[0].Text.Trim() == "")
            {
                Msg.Warning("Informe o campo " + campos[0] + ".");
                return;
            }
            SqlAssistant sa = Global.Db.Ast;
            // The assistant is shared through Global.Db.Ast, so Clear drops whatever fields an
            // earlier caller left before this table is set.
            sa.Clear();
            sa.Table = tabela;
            for (int i = 0; i < campos.Length; i++)
                sa.AddField(campos[i], caixas[i].Text.Trim());
            int cod = ID.ToInt();
            // On insert the assistant hands back the new key in cod; on update cod stays the
            // loaded ID and limits the WHERE to that row.
            bool ok = StatusForm == enmStatusForm.Insert ? sa.Insert(out cod, chave) : sa.Update(" WHERE " + chave + " = " + cod);
            if (!ok)
            {
                Global.logDb();
                Global.showDataAccessError();
                return;
            }
            ID.CentralObject = cod;
            base.ToConfirm();
        }
    }
}
