/*
 * Edits one ItemCfgTabela in place: loading copies its fields into the controls, and confirming
 * copies them back into the same object and calls ToConfirm. A caller can set bs before the form
 * loads; otherwise the new instance made in the constructor is edited.
 */
using System;
using System.Windows.Forms;
using Draberix.Models;

namespace Draberix.Solus.EnviaCargaPDV
{
  internal partial class frmEdit : mdlBase
  {
    public frmEdit()
    {
      InitializeComponent();
      bs = new ItemCfgTabela();
    }

    public ItemCfgTabela bs { get; set; }

    private void frmEdit_Load(object sender, EventArgs e)
    {
      CarregaDados();
    }

    private void CarregaDados()
    {
      txtTitulo.Text = bs.Titulo;
      txtTabela.Text = bs.Tabela;
      txtAlias.Text = bs.Alias;
      if (bs.Chaves.Length >= 1) txtCampoPrimario1.Text = bs.Chaves[0];
      if (bs.Chaves.Length >= 2) txtCampoPrimario2.Text = bs.Chaves[1];
      txtSql.Text = bs.SQL;
      cbGeraAbertura.Checked = bs.GeraAbertura;
      cbValData.Checked = bs.ValidaData;
      cbVerInativos.Checked = bs.VerificaInativos;
    }

    private void btnCancelar_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    private void btnConfirmar_Click(object sender, EventArgs e)
    {
      bs.Titulo = txtTitulo.Text;
      bs.Tabela = txtTabela.Text;
      bs.Alias = txtAlias.Text;
      // The second key sets the array length, so key 2 filled with key 1 blank gives Chaves = {"",
      // key2}.
      if (txtCampoPrimario2.Text != "")
      {
        bs.Chaves = new string[2];
        bs.Chaves[0] = txtCampoPrimario1.Text;
        bs.Chaves[1] = txtCampoPrimario2.Text;
      }
      else if (txtCampoPrimario1.Text != "")
      {
        bs.Chaves = new string[1];
        bs.Chaves[0] = txtCampoPrimario1.Text;
      }
      else
      {
        // An empty array rather than null keeps the Length checks in CarregaDados valid on the
        // next load.
        bs.Chaves = new string[0];
      }

      bs.SQL = txtSql.Text;
      bs.GeraAbertura = cbGeraAbertura.Checked;
      bs.ValidaData = cbValData.Checked;
      bs.VerificaInativos = cbVerInativos.Checked;
      ToConfirm();
    }
  }
}
