/*
 * A base editing dialog that adds a tab control with a General page. It tracks the record's edit
 * mode in StatusForm and holds an ID value, and it asks for confirmation before cancelling an
 * insert or an update. Pressing F1 opens a help page named after the form. The constructor calls
 * the inherited SetToolTip, so Hints exists as soon as the form is built.
 */
#region Importações

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Help;
#endregion

namespace Draberix.Models
{
    public class mdlBaseEdit : mdlBaseDialog
    {

        #region Controles

        protected System.Windows.Forms.TabPage tbGeneral;
        protected global::Draberix.Controls.talsatorTabControl tcEdit;

        #endregion

        #region Declarações de variáveis
        /// <summary>
        /// This defaults to None, so if the caller never sets a mode, cancelling closes the form
        /// without asking.
        /// </summary>
        private enmStatusForm _StatusForm = enmStatusForm.None;
        private Draberix.Class.ConvertValue _ID = new Draberix.Class.ConvertValue();
        private IContainer components = null;

        #endregion

        #region Construtor

        public mdlBaseEdit()
        {
            InitializeComponent();
            base.SetToolTip();
        }
        #endregion

        #region Declaração da Propriedades


        public Draberix.Class.ConvertValue ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public enmStatusForm StatusForm
        {
            get { return _StatusForm; }
            set { _StatusForm = value; }
        }

        #endregion

        #region Declaração de Métodos

        public override void ToCancel()
        {
            string lstrMensagem = "";

            // Only Insert and Update show a prompt. Any other status closes the form at once
            // through the base ToCancel.
            if (StatusForm == enmStatusForm.Insert || StatusForm == enmStatusForm.Update)
            {
                if (StatusForm == enmStatusForm.Insert)
                {
                    lstrMensagem = "Deseja cancelar a inclusão?";
                }
                else if (StatusForm == enmStatusForm.Update)
                {
                    lstrMensagem = "Deseja cancelar a alteração?"; 
                }
                // Button2 (No) is the default button, so pressing Enter keeps the form open.
                // Answering No also leaves the form open.
                if (MessageBox.Show(lstrMensagem, "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.Yes)
                {
                    base.ToCancel();
                }
            }
            else
            {
                base.ToCancel();
            }
        }

        /// <summary>
        /// The check compares the raw WParam of the key message with F1 instead of using keyData.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //instrução para abrir help
            if (msg.WParam.ToInt32() == (int)Keys.F1)
            {
                // For a form named mdlBaseEdit this requests mdlBaseEdit.html. Returning true
                // marks the key as handled, so it is not processed further.
                WebHelp.ShowHelp(this.Name + ".html");
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The SetChildIndex calls at the end each move a control to index 0 in turn, so in z-order
        /// the buttons end up in front of the tab control.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcEdit = new global::Draberix.Controls.talsatorTabControl();
            this.tbGeneral = new System.Windows.Forms.TabPage();
            this.tcEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new Point(647, 487);
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Location = new Point(553, 487);
            // 
            // tcEdit
            // 
            this.tcEdit.Controls.Add(this.tbGeneral);
            this.tcEdit.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.tcEdit.Location = new Point(8, 5);
            this.tcEdit.Name = "tcEdit";
            this.tcEdit.SelectedIndex = 0;
            this.tcEdit.Size = new Size(729, 476);
            this.tcEdit.TabIndex = 2;
            // 
            // tbGeneral
            // 
            this.tbGeneral.Location = new Point(4, 22);
            this.tbGeneral.Name = "tbGeneral";
            this.tbGeneral.Padding = new Padding(3);
            this.tbGeneral.Size = new Size(721, 450);
            this.tbGeneral.TabIndex = 0;
            this.tbGeneral.Text = "Geral";
            this.tbGeneral.UseVisualStyleBackColor = true;
            // 
            // mdlBaseEdit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ClientSize = new Size(742, 516);
            this.Controls.Add(this.tcEdit);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "mdlBaseEdit";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "mdlBaseEdit";
            this.Controls.SetChildIndex(this.tcEdit, 0);
            this.Controls.SetChildIndex(this.btnCancelar, 0);
            this.Controls.SetChildIndex(this.btnConfirmar, 0);
            this.tcEdit.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
