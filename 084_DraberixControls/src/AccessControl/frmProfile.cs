/*
 * Dialog for editing a profile name. The caller sets Profile and calls AtualizaControles before
 * showing it. OK copies the text back into Profile and closes with OK, while Cancel closes with
 * Profile unchanged.
 */
namespace Draberix.Controls.AccessControl
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Edits the name of one profile of USR_PROFILE for frmConfig.
	/// </summary>
	public class frmProfile : System.Windows.Forms.Form
	{
		public int CodProfile = 0;
		public string Profile = "";

		internal TextBox txtProfile;
		internal Button btnOk;
		internal Button btnCancelar;

		public frmProfile()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Label lblProfile = new Label();
			this.txtProfile = new TextBox();
			this.btnOk = new Button();
			this.btnCancelar = new Button();
			this.SuspendLayout();
			lblProfile.Text = "Perfil";
			lblProfile.SetBounds(12, 15, 70, 20);
			this.txtProfile.Name = "txtProfile";
			this.txtProfile.SetBounds(90, 12, 200, 20);
			this.btnOk.Name = "btnOk";
			this.btnOk.Text = "OK";
			this.btnOk.SetBounds(134, 45, 75, 25);
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancelar.Name = "btnCancelar";
			this.btnCancelar.Text = "Cancelar";
			this.btnCancelar.DialogResult = DialogResult.Cancel;
			this.btnCancelar.SetBounds(215, 45, 75, 25);
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancelar;
			this.ClientSize = new System.Drawing.Size(304, 82);
			this.Controls.AddRange(new Control[] { lblProfile, this.txtProfile, this.btnOk, this.btnCancelar });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProfile";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Perfil";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows Profile in the text box.
		/// </summary>
		public void AtualizaControles()
		{
			txtProfile.Text = Profile;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Profile = txtProfile.Text;
			this.DialogResult = DialogResult.OK;
		}
	}
}
