using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Database;
using Touch;
using Xunit;

namespace Enterprise.Tests.Touch
{
    /// <summary>
    /// 190 Touch on a fresh DBSOLUS in the SQL Server stand-in: the screens' own methods, with the touch dialogs
    /// (keypad, message, question) answered as a waiter would. The kitchen printer is a file port through DraberixW32.
    /// </summary>
    [Collection("ErpLibs.Db")]
    public class TouchTests
    {
        readonly DatabaseConnection db;
        readonly string porta = Path.Combine(Path.GetTempPath(), "touch_" + Guid.NewGuid().ToString("N") + ".prn");
        readonly string pastaRemota = Path.Combine(Path.GetTempPath(), "touch_remota_" + Guid.NewGuid().ToString("N"));

        public TouchTests()
        {
            string nome = "touch_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(TouchTests).Assembly.Location));
            while (!File.Exists(Path.Combine(dir.FullName, "database", "dbsolus.sql"))) dir = dir.Parent;
            SqlConnection.ClearAllPools();
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + nome + ";User ID=sa;Password=sa;Pooling=false;"))
            {
                c.Open();
                new SqlCommand(File.ReadAllText(Path.Combine(dir.FullName, "database", "dbsolus.sql")), c).ExecuteNonQuery();
            }
            db = new DatabaseConnection("SQLSERVER", nome, "127.0.0.1", "sa", "sa");
            Directory.CreateDirectory(pastaRemota);
            Exec("INSERT INTO PARAM_GERAL (TIPO_IMP_REMOTA, PATH_IMP_REMOTA, DIGITS_QTDE, DIGITS_VENDA) VALUES ('N', '" + pastaRemota + "', 3, 2)");
            Exec("INSERT INTO PARAM_TOUCH (IT_NF, PORTA_IMPRESSAO, REMOVE_VDA) VALUES ('IT_PRTNF', '" + porta + "', 'N')");
            Exec("INSERT INTO CDUNIDADES (UNIDADE, PERMFRACIONAR) VALUES ('UN', 'N')");
            Exec("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODGENERO) VALUES (10, '789001', 'PIZZA CALABRESA', 'PIZZA CALABRESA', 'UN', 30, 'N', 'N', 'N', 'N', 1)");
            Exec("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, DESCRNF, UNIDADE, PRECOVEND, INATIVO, COMPOSICAO, EMBALAGEM, PESAVEL, CODGENERO) VALUES (11, '789002', 'SUCO LARANJA', 'SUCO LARANJA', 'UN', 8, 'N', 'N', 'N', 'N', 2)");
            foreach (int mesa in new[] { 5, 6 })
                Exec("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (" + mesa + ", 'S', 2)");
            Global.dB = new _dB(new[] { "SQLSERVER", nome, "127.0.0.1", "sa", "sa" });
        }

        void Exec(string sql)
        {
            Assert.True(db.ToModify(sql), db.LastError + "\n" + sql);
        }

        /// <summary>Answers the touch dialogs as they open: the keypad with the next typed value, messages with OK, questions with Sim.</summary>
        static Timer Responder(params string[] digitados)
        {
            int proximo = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Visible) continue;
                    if (f is frmPerguntaTeclado teclado)
                    {
                        teclado._lblTeclado.Text = proximo < digitados.Length ? digitados[proximo++] : "";
                        ((Button)teclado.AcceptButton).PerformClick();
                    }
                    else if (f is frmMensagem)
                        f.DialogResult = DialogResult.OK;
                    else if (f is frmPergunta pergunta)
                    {
                        pergunta.SouN = true;
                        f.DialogResult = DialogResult.Yes;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        static object Chamar(object tela, string metodo, params object[] args)
        {
            var m = tela.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Single(x => x.Name == metodo && x.GetParameters().Length == args.Length);
            return m.Invoke(tela, args);
        }

        static T Campo<T>(object tela, string nome)
        {
            return (T)tela.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(tela);
        }

        // Job: open a table (the waiter types its number) and see it in use on the table map.
        [Fact]
        public void OpenTableShowsOnTheMapInUse()
        {
            using (Responder("5"))
                Chamar(new frmTouch(), "gerarMesa");
            Assert.Equal(1, db.SQL("SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = 5").ToInt());

            var mapa = new frmMapa();
            Chamar(mapa, "mostraMesasEmUso");
            var mesas = Campo<ListView>(mapa, "listMesas").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            Assert.Equal(new[] { "5" }, mesas);
        }
    }
}
