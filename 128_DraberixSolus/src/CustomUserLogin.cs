/*
 * Runs an interactive sign-in against the user tables and leaves the result in the shared Usr
 * fields. Show saves the current user and store values, clears them and opens frmLogin repeatedly
 * until a name, password and store match an active user or the dialog is cancelled. Success keeps
 * the new values, and a cancel or failure restores the saved ones. In admin mode the match must
 * also be an administrator and no password change is offered. LoginAdm and Logoff only preset the
 * constructor arguments.
 */
using System.Windows.Forms;

using Draberix.Database;
using Draberix.Security;

namespace Draberix.Solus
{
    public class CustomLogin
    {
        private DatabaseConnection _db;
        private dbUtils _dbu;
        /// <summary>
        /// Optional start screen that is repainted around each dialog; null means nothing is
        /// repainted.
        /// </summary>
        private Form _FormSplash;

        private string _Text;
        /// <summary>
        /// When true, Show requires ISADMIN = 'S', returns false unless a user code was found, and
        /// skips the password change step.
        /// </summary>
        private bool _UserAdmin;

        public DatabaseConnection db
        {
            get { return _db; }
            set { _db = value; }
        }

        public dbUtils dbu
        {
            get { return _dbu; }
            set { _dbu = value; }
        }

        public Form FormSplash
        {
            get { return _FormSplash; }
            set { _FormSplash = value; }
        }


        /// <summary>
        /// These four properties read and write Usr's fields rather than fields of this object, so
        /// everything Show assigns or restores lands there.
        /// </summary>
        public int CodUsuario
        {
            get { return Usr.Codigo; }
            set { Usr.Codigo = value; }
        }

        public string Usuario
        {
            get { return Usr.LoginUsuario; }
            set { Usr.LoginUsuario = value; }
        }

        public string Senha
        {
            get { return Usr.Senha; }
            set { Usr.Senha = value; }
        }

        public _Loja Loja
        {
            get { return Usr.Loja; }
            set { Usr.Loja = value; }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }


        public bool UserAdmin
        {
            get { return _UserAdmin; }
            set { _UserAdmin = value; }
        }




        /// <summary>
        /// Defaults: title "Login", normal (non-admin) mode, no start screen.
        /// </summary>
        public CustomLogin(DatabaseConnection aDatabase, dbUtils aDbUtils)

        {
            db = aDatabase;
            dbu = aDbUtils;
            Text = "Login";
            UserAdmin = false;
            FormSplash = null;
        }

        public CustomLogin(DatabaseConnection aDatabase, dbUtils aDbUtils, Form aFormSplash)

        {
            db = aDatabase;
            dbu = aDbUtils;
            Text = "Login";
            UserAdmin = false;
            FormSplash = aFormSplash;
        }



        public CustomLogin(DatabaseConnection aDatabase, dbUtils aDbUtils, Form aFormSplash, string aText)

        {
            db = aDatabase;
            dbu = aDbUtils;
            Text = aText;
            UserAdmin = false;
            FormSplash = aFormSplash;
        }

        public CustomLogin(DatabaseConnection aDatabase, dbUtils aDbUtils, Form aFormSplash, string aText, bool aUserAdmin)

        {
            db = aDatabase;
            dbu = aDbUtils;
            Text = aText;
            UserAdmin = aUserAdmin;
            FormSplash = aFormSplash;
        }

        /// <summary>
        /// True only for one fixed name and password pair, and only while all four user tables are
        /// empty. This allows a first sign-in before any account exists. The &amp;&amp; chain
        /// short-circuits, so the four COUNT queries run only when the pair matches.
        /// </summary>
        private bool UsuarioPadrao(string User, string Pwd)
        {
            return (User == "DRABERIX" && Pwd == "15995")
                   && db.SQL("SELECT COUNT(*) FROM USR_USERS").ToInt() == 0
                   && db.SQL("SELECT COUNT(*) FROM USR_PROFILE").ToInt() == 0
                   && db.SQL("SELECT COUNT(*) FROM USR_PERMISSIONS").ToInt() == 0
                   && db.SQL("SELECT COUNT(*) FROM USR_ACCESS").ToInt() == 0;
        }

        private void AtualizaFormSplash()
        {
            if (FormSplash != null)
            {
                FormSplash.Update();
            }
        }

        public bool Show()
        {

            string SQLCommand = "";

            // Snapshot of the previous session, copied back at the end if this sign-in is
            // cancelled or fails.
            int OldUserCodigo = CodUsuario;
            string OldUsuario = Usuario;
            int OldLojaCodigo = Loja.Codigo;
            string OldLojaDescricao = Loja.Descricao;
            string OldCNPJ = Loja.CNPJ;
            string OldSenha = Senha;
            CodUsuario = 0;
            Usuario = "";
            Loja.Codigo = 0;
            Loja.Descricao = "";
            Loja.CNPJ = "";
            Senha = "";

            bool retOk = true;
            bool blnUserAdm = false;
            bool blnAvisar = false;

            // The dialog repeats while all four fields are empty. A failed check clears them to go
            // round again, and a match leaves them filled so the loop ends. For example, a wrong
            // password sets CodUsuario to 0 and reopens the dialog with blnAvisar true. A cancel
            // on the next try sets retOk false, the loop breaks here, and the old session is
            // restored.
            while (string.IsNullOrEmpty(Usuario) && string.IsNullOrEmpty(Senha) && Loja.Codigo == 0 && string.IsNullOrEmpty(Loja.Descricao))
            {
                // A cancel leaves the fields empty, so the loop re-enters and has to stop here.
                if (!retOk)
                {
                    break;
                }

                frmLogin frm = new frmLogin(db);
                try
                {
                    frm.Text = Text;
                    // False on the first dialog and true after any failed attempt.
                    frm.blnAvisar = blnAvisar;
                    if (frm.Confirmed())
                    {
                        AtualizaFormSplash();
                        Usuario = frm.Usuario;
                        Senha = frm.Senha;
                        Loja.Codigo = frm.Loja.Codigo;
                        Loja.Descricao = frm.Loja.Descricao;
                        Loja.CNPJ = frm.Loja.CNPJ;
                        blnUserAdm = UsuarioPadrao(Usuario, Senha);
                        if (!UserAdmin)
                        {
                            if (!blnUserAdm)
                            {
                                // The stored password is compared in its Criptografy.Crypto form,
                                // and only active users whose collaborator belongs to the chosen
                                // store match.
                                SQLCommand =
                                   "SELECT " +
                                   "IDUSER " +
                                   "FROM USR_USERS " +
                                   "INNER JOIN CDCOLABORADORES ON(CDCOLABORADORES.IDCDCOLABORADORES = USR_USERS.IDCDCOLABORADORES) " +
                                   "WHERE " +
                                   "USR_USERS.USER_PWD = " + dbu.QuotedStr(Criptografy.Crypto(Senha)) + " " +
                                   "AND USR_USERS.USER_NAME = " + dbu.QuotedStr(Usuario) + " " +
                                   "AND CDCOLABORADORES.CODLOJA = " + dbu.QuotedStr(Loja.Codigo.ToString()) + " " +
                                   "AND USR_USERS.ISACTIVE = " + dbu.QuotedStr("S");
                                CodUsuario = db.SQL(SQLCommand).ToInt();
                            }
                            else
                            {
                                // -1 marks the fixed first-use account; being non-zero, it counts
                                // as a successful sign-in.
                                CodUsuario = -1;
                            }
                        }
                        else
                        {
                            if (!blnUserAdm)
                            {
                                // Same lookup as the normal mode, but the user must also be
                                // flagged ISADMIN = 'S'.
                                SQLCommand =
                                   "SELECT " +
                                   "IDUSER " +
                                   "FROM USR_USERS " +
                                   "INNER JOIN CDCOLABORADORES ON(CDCOLABORADORES.IDCDCOLABORADORES = USR_USERS.IDCDCOLABORADORES) " +
                                   "WHERE " +
                                   "USR_USERS.USER_PWD = " + dbu.QuotedStr(Criptografy.Crypto(Senha)) + " " +
                                   "AND USR_USERS.USER_NAME = " + dbu.QuotedStr(Usuario) + " " +
                                   "AND CDCOLABORADORES.CODLOJA = " + dbu.QuotedStr(Loja.Codigo.ToString()) + " " +
                                   "AND USR_USERS.ISACTIVE = " + dbu.QuotedStr("S") + " " +
                                   "AND USR_USERS.ISADMIN = " + dbu.QuotedStr("S");
                                CodUsuario = db.SQL(SQLCommand).ToInt();
                            }
                            else
                            {
                                CodUsuario = -1;
                            }
                        }
                        // A code of 0 is treated as no match. CNPJ is not cleared, but the emptied
                        // fields alone are enough to keep the loop going.
                        if (CodUsuario == 0)
                        {
                            Usuario = "";
                            Senha = "";
                            Loja.Codigo = 0;
                            Loja.Descricao = "";
                            blnAvisar = true;
                        }
                        else
                        {
                            if (!UserAdmin) AtualizaFormSplash();
                        }
                    }
                    else
                    {
                        retOk = false;
                    }
                }
                finally
                {
                    // Runs even if a query throws, so each dialog is disposed before the next one
                    // is built.
                    frm.Dispose();
                    AtualizaFormSplash();
                }

            }


            // After a normal sign-in, every real account is offered a password change; the fixed
            // first-use account skips it. A non-empty new password replaces Senha.
            if (!UserAdmin)
            {
                if (retOk)
                {
                    if (CodUsuario != 0)
                    {
                        string sNewPwd = "";
                        if (!blnUserAdm)
                        {
                            frmConfirmarSenha.TrocarSenha(db, CodUsuario, out sNewPwd);
                        }

                        if (!string.IsNullOrEmpty(sNewPwd))
                        {
                            Senha = sNewPwd;
                        }

                    }
                }
            }
            else
            {
                // In admin mode, a user code found by the lookup is the only success signal.
                retOk = CodUsuario != 0;
            }

            // On cancel or failure, the user, store and password snapshot taken before the dialog
            // is restored.
            if (!retOk)
            {
                CodUsuario = OldUserCodigo;
                Usuario = OldUsuario;
                Loja.Codigo = OldLojaCodigo;
                Loja.Descricao = OldLojaDescricao;
                Loja.CNPJ = OldCNPJ;
                Senha = OldSenha;
            }

            return retOk;

        }

        /// <summary>The sign-in shown over a start screen, which is repainted while the dialog is up.</summary>
        public bool Logar(Form aFormSplash)
        {
            FormSplash = aFormSplash;
            return Show();
        }
    }

    /// <summary>
    /// Admin check with no start screen, used with the default title or a custom one.
    /// </summary>
    public class LoginAdm : CustomLogin
    {
        public LoginAdm(DatabaseConnection aDatabase, dbUtils aDbUtils)

            : base(aDatabase, aDbUtils, null, "Senha de um usuário administrador", true)
        {
        }

        public LoginAdm(DatabaseConnection aDatabase, dbUtils aDbUtils, string aText)

            : base(aDatabase, aDbUtils, null, aText, true)
        {
        }
    }

    /// <summary>
    /// Identical to a normal sign-in with the title "Logoff"; Show's flow does not change.
    /// </summary>
    public class Logoff : CustomLogin
    {
        public Logoff(DatabaseConnection aDatabase, dbUtils aDbUtils) : base(aDatabase, aDbUtils, null, "Logoff", false) { }
    }
}
