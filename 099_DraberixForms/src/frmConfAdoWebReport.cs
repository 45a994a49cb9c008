/*
 * Grid for choosing which fields of the report are shown and which are summed. The constructor
 * adds one row per entry of ListaCampos, in list order. Confirm writes the two check columns back
 * to the entries by the same index. Edits go straight into the ConfigBaseCadastro objects passed
 * in; Cancel writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Database;

namespace Draberix.Forms
{
    /// <summary>
    /// Chooses, for the configured report of a register screen, which fields are shown (ExibeNoAwr) and
    /// which are summed (SomaNoAwr). The choice lasts while the screen is open.
    /// </summary>
    public class frmConfAdoWebReport : Form
    {
        private ConfigBaseCadastro _Config;
        private DatabaseConnection _Db;
        private DataGridView dgCampos;
        private Button btnConfirmar;
        private Button btnCancelar;

        public frmConfAdoWebReport(ConfigBaseCadastro aConfig, DatabaseConnection aDb)
        {
            _Config = aConfig;
            _Db = aDb;
            InitializeComponent();
            for (int i = 0; i < _Config.ListaCampos.Count; i++)
                dgCampos.Rows.Add(_Config.ListaCampos[i].DescricaoTela, _Config.ListaCampos[i].ExibeNoAwr, _Config.ListaCampos[i].SomaNoAwr);
        }

        private void InitializeComponent()
        {
            this.dgCampos = new DataGridView();
            this.btnConfirmar = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            this.dgCampos.Name = "dgCampos";
            this.dgCampos.AllowUserToAddRows = false;
            this.dgCampos.AllowUserToDeleteRows = false;
            this.dgCampos.RowHeadersVisible = false;
            this.dgCampos.SetBounds(8, 8, 376, 250);
            this.dgCampos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            DataGridViewTextBoxColumn colCampo = new DataGridViewTextBoxColumn();
            colCampo.HeaderText = "Campo";
            colCampo.ReadOnly = true;
            colCampo.Width = 220;
            DataGridViewCheckBoxColumn colExibe = new DataGridViewCheckBoxColumn();
            colExibe.HeaderText = "Exibir";
            colExibe.Width = 70;
            DataGridViewCheckBoxColumn colSoma = new DataGridViewCheckBoxColumn();
            colSoma.HeaderText = "Somar";
            colSoma.Width = 70;
            this.dgCampos.Columns.AddRange(new DataGridViewColumn[] { colCampo, colExibe, colSoma });
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Text = "&Confirmar";
            this.btnConfirmar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnConfirmar.SetBounds(202, 266, 88, 25);
            this.btnConfirmar.Click += new EventHandler(this.btnConfirmar_Click);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Text = "C&ancelar";
            this.btnCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.SetBounds(296, 266, 88, 25);
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new Size(392, 299);
            this.Controls.AddRange(new Control[] { this.dgCampos, this.btnConfirmar, this.btnCancelar });
            this.Name = "frmConfAdoWebReport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Configuração do relatório";
            this.ResumeLayout(false);
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            // EndEdit commits a checkbox still being edited, which otherwise may be missing from
            // its cell's Value.
            dgCampos.EndEdit();
            // Row i matches field i only because the rows come from the same list and the user
            // cannot add or delete rows.
            for (int i = 0; i < _Config.ListaCampos.Count; i++)
            {
                // Convert.ToBoolean turns a null cell into false.
                _Config.ListaCampos[i].ExibeNoAwr = Convert.ToBoolean(dgCampos.Rows[i].Cells[1].Value);
                _Config.ListaCampos[i].SomaNoAwr = Convert.ToBoolean(dgCampos.Rows[i].Cells[2].Value);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
