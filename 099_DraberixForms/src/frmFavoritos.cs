/*
 * Asks for a caption for the register screen held in ConfigBaseCadastro and, on Confirmar, stores
 * it through Param before closing with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Params;

namespace Draberix.Forms
{
    /// <summary>
    /// Adds the register screen to the favourites: the form's class name is kept with the caption the
    /// user gives it in favoritos.dat beside the program.
    /// </summary>
    public class frmFavoritos : Form
    {
        private ConfigBaseCadastro _Config;
        private DatabaseConnection _Db;
        private TextBox txtNome;
        private Button btnConfirmar;
        private Button btnCancelar;

        public frmFavoritos(ConfigBaseCadastro aConfig, DatabaseConnection aDb)
        {
            _Config = aConfig;
            _Db = aDb;
            InitializeComponent();
            txtNome.Text = _Config.TextoForm;
        }

        private void InitializeComponent()
        {
            Label lblNome = new Label();
            this.txtNome = new TextBox();
            this.btnConfirmar = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            lblNome.Text = "Nome";
            lblNome.SetBounds(12, 15, 60, 20);
            this.txtNome.Name = "txtNome";
            this.txtNome.SetBounds(76, 12, 250, 20);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Text = "&Confirmar";
            this.btnConfirmar.SetBounds(144, 45, 88, 25);
            this.btnConfirmar.Click += new EventHandler(this.btnConfirmar_Click);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Text = "C&ancelar";
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.SetBounds(238, 45, 88, 25);
            this.AcceptButton = this.btnConfirmar;
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(338, 80);
            this.Controls.AddRange(new Control[] { lblNome, this.txtNome, this.btnConfirmar, this.btnCancelar });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmFavoritos";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Adicionar aos favoritos";
            this.ResumeLayout(false);
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            // A blank name (spaces only count as blank) or a missing form object leaves the dialog
            // open, since btnConfirmar sets no DialogResult of its own.
            if (txtNome.Text.Trim() == "" || _Config.ObjForm == null)
                return;
            Param favoritos = new Param("favoritos.dat");
            // The key is the runtime class name, so two screens of the same class share one key.
            favoritos.EditKey(_Config.ObjForm.GetType().Name, txtNome.Text.Trim());
            favoritos.Save();
            this.DialogResult = DialogResult.OK;
        }
    }
}
