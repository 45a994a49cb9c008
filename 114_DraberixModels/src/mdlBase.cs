/*
 * A base modal form that reports whether the user confirmed. Confirmed opens it with ShowDialog,
 * which blocks until the form closes, and then returns the flag that only ToConfirm sets. ToCancel
 * closes without setting that flag. SetToolTip creates the Hints instance that subclasses can use.
 */
#region Importações

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Draberix.Models
{
    public class mdlBase : Form
    {
        #region Declarações de variáveis

        private ToolTip _Hints;
        /// <summary>
        /// Only ToConfirm sets this. It is false by default, so closing through ToCancel or the
        /// window frame makes Confirmed return false.
        /// </summary>
        private bool _blnConfirmed;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Construtor

        public mdlBase()
        {
            InitializeComponent();
        }

        #endregion

        #region Declaração de Métodos

        public virtual void SetToolTip()
        {
            Hints = new ToolTip();
        }

        public virtual void ToConfirm()
        {
            // The flag must be set before Close, because Close ends the ShowDialog call inside
            // Confirmed, which then reads the flag.
            _blnConfirmed = true;
            this.Close();
        }

        public virtual void ToCancel()
        {
            this.Close();
        }

        public bool Confirmed()
        {
            ShowDialog();
            return _blnConfirmed;
        }

        #endregion

        #region Declaração das Propriedades

        public ToolTip Hints
        {
            get { return _Hints; }
            set { _Hints = value; }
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 266);
            this.Name = "mdlBase";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "mdlBase";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
