/*
 * Dialog for editing one user. The caller fills User and calls AtualizaControles before showing
 * it. OK writes the name, password and both flags back into that same User object and closes with
 * OK. The dialog never changes ID, IDProfile or Profile, and Cancel leaves User untouched.
 */
namespace Draberix.Controls.AccessControl
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Edits one user of USR_USERS for frmConfig: name, password, active and administrator flags. The
	/// profile is shown but chosen in the tree.
	/// </summary>
	public class frmUser : System.Windows.Forms.Form
	{
		public class Usuario
		{
			public int ID = 0;
			public string Nome = "";
			public string Senha = "";
			public int IDProfile = 0;
			public string Profile = "";
			public bool Atv = true;
			public bool Adm = false;
		}

		public Usuario User = new Usuario();

		internal TextBox txtNome;
		internal TextBox txtSenha;
		internal Label lblProfile;
		internal CheckBox chkAtv;
		internal CheckBox chkAdm;
		internal Button btnOk;
		internal Button btnCancelar;

		public frmUser()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Label lblNome = new Label();
			Label lblSenha = new Label();
			this.txtNome = new TextBox();
			this.txtSenha = new TextBox();
			this.lblProfile = new Label();
			this.chkAtv = new CheckBox();
			this.chkAdm = new CheckBox();
			this.btnOk = new Button();
			this.btnCancelar = new Button();
			this.SuspendLayout();
			lblNome.Text = "Usuário";
			lblNome.SetBounds(12, 15, 70, 20);
			this.txtNome.Name = "txtNome";
			this.txtNome.SetBounds(90, 12, 200, 20);
			lblSenha.Text = "Senha";
			lblSenha.SetBounds(12, 45, 70, 20);
			this.txtSenha.Name = "txtSenha";
			this.txtSenha.PasswordChar = '*';
			this.txtSenha.SetBounds(90, 42, 200, 20);
			this.lblProfile.Name = "lblProfile";
			this.lblProfile.SetBounds(12, 72, 280, 20);
			this.chkAtv.Name = "chkAtv";
			this.chkAtv.Text = "Ativo";
			this.chkAtv.SetBounds(12, 96, 100, 20);
			this.chkAdm.Name = "chkAdm";
			this.chkAdm.Text = "Administrador";
			this.chkAdm.SetBounds(120, 96, 150, 20);
			this.btnOk.Name = "btnOk";
			this.btnOk.Text = "OK";
			this.btnOk.SetBounds(134, 128, 75, 25);
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancelar.Name = "btnCancelar";
			this.btnCancelar.Text = "Cancelar";
			this.btnCancelar.DialogResult = DialogResult.Cancel;
			this.btnCancelar.SetBounds(215, 128, 75, 25);
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancelar;
			this.ClientSize = new System.Drawing.Size(304, 165);
			this.Controls.AddRange(new Control[] { lblNome, this.txtNome, lblSenha, this.txtSenha, this.lblProfile, this.chkAtv, this.chkAdm, this.btnOk, this.btnCancelar });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUser";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Usuário";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the values of User in the controls.
		/// </summary>
		public void AtualizaControles()
		{
			txtNome.Text = User.Nome;
			txtSenha.Text = User.Senha;
			// The profile is only displayed, as a label prefixed "Perfil: ", so it cannot be
			// edited here.
			lblProfile.Text = "Perfil: " + User.Profile;
			chkAtv.Checked = User.Atv;
			chkAdm.Checked = User.Adm;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			User.Nome = txtNome.Text;
			User.Senha = txtSenha.Text;
			User.Atv = chkAtv.Checked;
			User.Adm = chkAdm.Checked;
			this.DialogResult = DialogResult.OK;
		}
	}
}
