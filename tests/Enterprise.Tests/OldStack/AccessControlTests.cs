using System.Reflection;
using System.Windows.Forms;
using Draberix.Controls.AccessControl;
using Draberix.Database;
using Draberix.Security;
using Xunit;

namespace Enterprise.Tests.OldStack
{
    [Collection("OldStack")]
    public class AccessControlTests
    {
        private readonly OldStackDb _Db;
        public AccessControlTests(OldStackDb db) { _Db = db; }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void AddsUserToProfileWithEncryptedPassword()
        {
            DatabaseConnection db = _Db.Open();
            Assert.True(db.ToModify("INSERT INTO USR_PROFILE (IDPROFILE, PROFILE_NAME) VALUES (10, 'CAIXA')"));

            using (frmConfig frm = new frmConfig())
            {
                frm.DB = db;
                frm.Show();
                TreeView trvUser = Field<TreeView>(frm, "trvUser");
                TreeNode perfil = trvUser.Nodes[0];
                Assert.Equal("CAIXA", perfil.Text);
                trvUser.SelectedNode = perfil;

                Ui.WhenOpen(f => f is frmUser, f =>
                {
                    Ui.Find(f, "txtNome").Text = "MARIA";
                    Ui.Find(f, "txtSenha").Text = "segredo";
                    ((Button)Ui.Find(f, "btnOk")).PerformClick();
                });
                Field<MenuItem>(frm, "mnInserirUsuario").PerformClick();

                Assert.Equal("MARIA", perfil.Nodes[0].Text);
                frm.Close();
            }

            string pwd = db.SQL("SELECT USER_PWD FROM USR_USERS WHERE USER_NAME = 'MARIA' AND IDPROFILE = 10").ToString();
            Assert.Equal(Criptografy.Crypto("segredo"), pwd);
            Assert.NotEqual("segredo", pwd);
            Assert.Equal("S", db.SQL("SELECT ISACTIVE FROM USR_USERS WHERE USER_NAME = 'MARIA'").ToString());
        }
    }
}
