/*
 * Edit form for a tab justification: one text box bound to the DESCRICAO of a
 * bsCMTCOMANDAJUSTIFICATIVAS record. On load a nonzero ID reads the record; confirming trims the
 * text, refuses it when blank, and saves it as an insert or an update according to the form
 * status. The record's key then goes back through ID before the base confirm runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Sql_Assistant;

namespace Draberix.Config
{
    /// <summary>A justification for a tab operation, kept through bsCMTCOMANDAJUSTIFICATIVAS (date, time and user of the change).</summary>
    public class frmCadJustificativaComanda : mdlBaseEdit
    {
        private readonly bsCMTCOMANDAJUSTIFICATIVAS bs = new bsCMTCOMANDAJUSTIFICATIVAS(Global.Db.Dados, Global.Db.Ast);
        private readonly TextBox txtDescricao = new TextBox { Name = "txtDescricao", Location = new Point(110, 15), Width = 500 };

        public frmCadJustificativaComanda()
        {
            Text = "Justificativa da comanda";
            tbGeneral.Text = Text;
            tbGeneral.Controls.Add(new Label { Text = "Justificativa", Location = new Point(10, 18), Width = 95 });
            tbGeneral.Controls.Add(txtDescricao);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // ID 0 means a new record, so nothing is read and the box stays empty.
            if (ID.ToInt() == 0)
                return;
            bs.Open(ID.ToInt());
            txtDescricao.Text = bs.Tab.DESCRICAO;
        }

        public override void ToConfirm()
        {
            if (txtDescricao.Text.Trim() == "")
            {
                Msg.Warning("Informe a justificativa.");
                return;
            }
            bs.Tab.DESCRICAO = txtDescricao.Text.Trim();
            // The form status picks the operation; a failed save shows the data access error and
            // keeps the form open.
            if (!bs.Save(StatusForm == enmStatusForm.Insert ? enmCrud.Insert : enmCrud.Update))
            {
                Global.showDataAccessError();
                return;
            }
            // The key is taken from the record after Save, so the caller receives it through ID.
            ID.CentralObject = bs.Tab.IDCMTCOMANDAJUSTIFICATIVAS;
            base.ToConfirm();
        }
    }
}
