using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Draberix.Config;
using Draberix.Database;
using Draberix.Models;
using Enterprise.Tests.OldStack;
using Xunit;

namespace Enterprise.Tests.Tools
{
    /// <summary>The CFG (002) behind its login and licence check, connected as Program.Main connects it (_Db).</summary>
    [Collection("ErpLibs.Db")]
    public class ConfigTests
    {
        static DatabaseConnection Conecta()
        {
            Global.Db = new _Db(new[] { "SQLSERVER", DevolucaoTests.NewDbName(), "127.0.0.1", "sa", "sa" });
            return Global.Db.Dados;
        }

        // The main window's menu opens the registers; a company is inserted from the register and then edited.
        [Fact]
        public void CompanyInsertedAndEdited()
        {
            var db = Conecta();
            using (var main = new frmPrincipal())
            {
                main.Show();
                Assert.Contains("Cadastros", ((MenuStrip)Ui.Find(main, "menuPrincipal")).Items[0].Text);
            }
            Ui.WhenOpen(f => f is frmCadEmpresa, f =>
            {
                Ui.Find(f, "txtRAZAOSOCIAL").Text = "LOJA DOIS";
                Ui.Find(f, "txtCNPJ").Text = "11222333000181";
                ((mdlBase)f).ToConfirm();
            });
            int cod;
            CadEmpr.Rg_OnInsert(out cod);
            Assert.NotEqual(0, cod);
            Ui.WhenOpen(f => f is frmCadEmpresa, f =>
            {
                Assert.Equal("LOJA DOIS", Ui.Find(f, "txtRAZAOSOCIAL").Text);
                Ui.Find(f, "txtFANTASIA").Text = "DOIS";
                ((mdlBase)f).ToConfirm();
            });
            Assert.Equal(cod, Global.Run(cod, enmStatusForm.Edit, new frmCadEmpresa()));
            Assert.Equal("DOIS", db.SQL("SELECT FANTASIA FROM EMPRESA WHERE CODLOJA = '" + cod + "'").ToString());
        }

        // A register's edit form refuses to save with its first field empty.
        [Fact]
        public void TefWithoutDescriptionRefused()
        {
            var db = Conecta();
            Ui.WhenOpen(f => f is frmCadTef, f =>
            {
                Ui.WhenOpen(m => m.GetType().Name.Contains("MessageBox"), m => { m.Close(); f.Close(); });
                ((mdlBase)f).ToConfirm();
            });
            Assert.Equal(0, Global.Run(new frmCadTef()));
            Assert.Equal(0, db.SQL("SELECT COUNT(*) FROM CDTEF").ToInt());
        }

        // A tab justification is saved with the user signed in.
        [Fact]
        public void JustificationSavedWithUser()
        {
            var db = Conecta();
            Draberix.Solus.Usr.Codigo = 7;
            Ui.WhenOpen(f => f is frmCadJustificativaComanda, f =>
            {
                Ui.Find(f, "txtDescricao").Text = "Cliente desistiu";
                ((mdlBase)f).ToConfirm();
            });
            int cod;
            CadJustificativaComanda.OnInsert(out cod);
            Assert.NotEqual(0, cod);
            Assert.Equal(7, db.SQL("SELECT CODUSUARIO FROM CMTCOMANDAJUSTIFICATIVAS WHERE IDCMTCOMANDAJUSTIFICATIVAS = " + cod).ToInt());
        }
    

        // Till parameters: a new PDV is saved from frmParamPdv, then opened again with its values loaded and edited.
        [Fact]
        public void PdvParametersSavedAndLoaded()
        {
            var db = Conecta();
            Ui.WhenOpen(f => f is frmParamPdv, f =>
            {
                Assert.Equal("1", Ui.Find(f, "txtPDV").Text);
                Ui.Find(f, "txtDescr").Text = "CAIXA 1";
                ((CheckBox)Ui.Find(f, "chkHabilitaComanda")).Checked = true;
                ((mdlBase)f).ToConfirm();
            });
            Assert.Equal(1, Global.Run(new frmParamPdv()));
            Ui.WhenOpen(f => f is frmParamPdv, f =>
            {
                Assert.Equal("CAIXA 1", Ui.Find(f, "txtDescr").Text);
                Assert.True(((CheckBox)Ui.Find(f, "chkHabilitaComanda")).Checked);
                Ui.Find(f, "txtPortaImpressao").Text = "COM2";
                ((mdlBase)f).ToConfirm();
            });
            Assert.Equal(1, Global.Run(1, enmStatusForm.Edit, new frmParamPdv()));
            Assert.Equal("COM2", db.SQL("SELECT PORTA_IMPRESSAO FROM PARAM_PDV WHERE PDV = 1").ToString());
            Assert.Equal(1, db.SQL("SELECT COUNT(*) FROM PARAM_PDV").ToInt());
        }

        // The SAT register first copies the SAT units of the cloud (integration) database linked to this one when it has none.
        [Fact]
        public void SatRegisterCopiesTheCloudUnits()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var db = Conecta();
                string nuvem = "sat_cloud_" + Guid.NewGuid().ToString("N").Substring(0, 10);
                using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + nuvem + ";User ID=sa;Password=sa;Pooling=false;"))
                {
                    c.Open();
                    new SqlCommand("CREATE TABLE param_integrador (nome_bd_externo VARCHAR(100)); INSERT INTO param_integrador VALUES ('" + db.Database + "');"
                        + "CREATE TABLE cad_sat (id_empresa INT, id_sat INT, marca VARCHAR(255), modelo VARCHAR(255), modo_sat VARCHAR(255), cod_ativacao VARCHAR(255), num_serie VARCHAR(255), it_sat VARCHAR(255), inativo BIT, datahora_insercao DATETIME, datahora_alteracao DATETIME, assinatura_ac VARCHAR(4000));"
                        + "INSERT INTO cad_sat VALUES (1, 3, 'ELGIN', 'SMART', 'PRODUCAO', '12345678', '900004019', 'ELGIN', 0, '2026-12-13 10:00:00', '2026-12-13 10:00:00', 'ASSINATURA')", c).ExecuteNonQuery();
                }
                FrmCadSat.VerificaSatCloud();
                Assert.Equal("900004019", db.SQL("SELECT NUM_SERIE FROM CAD_SAT WHERE ID_SAT = 3").ToString());
            }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
        }
    }
}
