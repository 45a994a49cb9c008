/*
 * Builds the sign-in dialog in code and returns its entries through Usuario, Senha and Loja. On
 * load, the store list comes from EMPRESA and the first store is preselected; Entrar copies the
 * chosen store's row into Loja before confirming. frmConfirmarSenha changes a user's password
 * after two matching prompts. Sls keeps the session's database and company code, read from
 * Usr.Loja, so Inicialize must run after a store has been chosen.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Security;

namespace Draberix.Solus
{
    /// <summary>Sign-in dialog: user, password and store (EMPRESA); CustomLogin checks what it returns.</summary>
    public class frmLogin : mdlBase
    {
        private readonly DatabaseConnection db;
        /// <summary>
        /// Controls are created in field initializers, so they exist before the constructor adds
        /// them to the form.
        /// </summary>
        private readonly TextBox txtUsuario = new TextBox { Name = "txtUsuario", Location = new Point(90, 12), Width = 200 };
        private readonly TextBox txtSenha = new TextBox { Name = "txtSenha", Location = new Point(90, 40), Width = 200, UseSystemPasswordChar = true };
        private readonly ComboBox cmbLoja = new ComboBox { Name = "cmbLoja", Location = new Point(90, 68), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label lblAviso = new Label { Location = new Point(10, 98), Width = 290, ForeColor = Color.Red };
        private readonly Button btnOk = new Button { Text = "Entrar", Location = new Point(134, 122) };
        private readonly Button btnCancelar = new Button { Text = "Cancelar", Location = new Point(215, 122) };
        private DataTable lojas;

        /// <summary>
        /// Set before the dialog is shown; OnLoad then shows the invalid-credentials notice.
        /// </summary>
        public bool blnAvisar;
        /// <summary>
        /// The user name is trimmed but the password is returned exactly as typed.
        /// </summary>
        public string Usuario { get { return txtUsuario.Text.Trim(); } }
        public string Senha { get { return txtSenha.Text; } }
        public _Loja Loja = new _Loja();

        public frmLogin(DatabaseConnection adb)
        {
            db = adb;
            ClientSize = new Size(305, 155);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "Usuário", Location = new Point(10, 15), Width = 75 });
            Controls.Add(new Label { Text = "Senha", Location = new Point(10, 43), Width = 75 });
            Controls.Add(new Label { Text = "Loja", Location = new Point(10, 71), Width = 75 });
            Controls.AddRange(new Control[] { txtUsuario, txtSenha, cmbLoja, lblAviso, btnOk, btnCancelar });
            // Enter in any field clicks the OK button through AcceptButton, so it also runs
            // Entrar.
            AcceptButton = btnOk;
            btnOk.Click += delegate { Entrar(); };
            btnCancelar.Click += delegate { ToCancel(); };
        }

        /// <summary>
        /// Asks for an administrator's sign-in (as CustomLogin does); true once one is accepted.
        /// </summary>
        public static bool Login(DatabaseConnection adb)
        {
            return new CustomLogin(adb, new dbUtils(adb), null, "Login", true).Show();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (blnAvisar) lblAviso.Text = "Usuário ou senha inválidos";
            // The table is kept because each combo index is used as a row index in Entrar; both
            // follow the CODLOJA order.
            lojas = db.AsDataset("SELECT CODLOJA, FANTASIA, CNPJ FROM EMPRESA ORDER BY CODLOJA").Tables[0];
            foreach (DataRow r in lojas.Rows) cmbLoja.Items.Add(r["CODLOJA"] + " - " + r["FANTASIA"]);
            if (cmbLoja.Items.Count > 0) cmbLoja.SelectedIndex = 0;
        }

        private void Entrar()
        {
            // A user name of only spaces counts as empty because Usuario trims it.
            if (Usuario == "" || Senha == "")
            {
                Msg.Warning("Informe o usuário e a senha");
                return;
            }
            // With no store selected, Loja keeps its earlier values.
            if (cmbLoja.SelectedIndex >= 0)
            {
                DataRow r = lojas.Rows[cmbLoja.SelectedIndex];
                Loja.Codigo = ConvertValue.ToInt(r["CODLOJA"]);
                Loja.Descricao = Convert.ToString(r["FANTASIA"]);
                Loja.CNPJ = Convert.ToString(r["CNPJ"]);
            }
            ToConfirm();
        }
    }

    /// <summary>Offers the signed-in user a new password (typed twice); cancel keeps the old one.</summary>
    public static class frmConfirmarSenha
    {
        public static void TrocarSenha(DatabaseConnection db, int codUsuario, out string novaSenha)
        {
            novaSenha = "";
            string s1 = "", s2 = "";
            // A cancelled or blank first entry returns with novaSenha empty and the stored
            // password untouched.
            if (!InputBox.Confirmed("Nova senha (deixe em branco para manter a atual)", "Senha", ref s1) || s1 == "")
                return;
            // The second entry must match exactly; otherwise nothing is written.
            if (!InputBox.Confirmed("Confirme a nova senha", "Senha", ref s2) || s1 != s2)
            {
                Msg.Warning("As senhas não conferem");
                return;
            }
            dbUtils dbu = new dbUtils(db);
            // The password is stored as Criptografy.Crypto's output, quoted by QuotedStr.
            // novaSenha gets the plain text only when the update succeeds, so the caller reads
            // empty for every other outcome.
            if (db.ToModify("UPDATE USR_USERS SET USER_PWD = " + dbu.QuotedStr(Criptografy.Crypto(s1)) + " WHERE IDUSER = " + codUsuario.ToString()))
                novaSenha = s1;
        }
    }

    /// <summary>Session of the ERP: the company (store) signed in.</summary>
    public static class Sls
    {
        public static int codEmpresa;
        public static DatabaseConnection db;

        public static void Inicialize(DatabaseConnection adb)
        {
            db = adb;
            // Copied once: later changes to Usr.Loja do not reach codEmpresa until Inicialize runs
            // again.
            codEmpresa = Usr.Loja.Codigo;
        }
    }
}
