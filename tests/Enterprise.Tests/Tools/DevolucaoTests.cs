using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Forms;
using DevolucaoApp;
using Enterprise.Tests.OldStack;
using Xunit;

namespace Enterprise.Tests.Tools
{
    /// <summary>DevolucaoApp (011) connected as Program.Main connects it; returns typed into Form1 and its item dialog, whose
    /// amounts are typed and read as on the stores' Brazilian machines (0,00).</summary>
    [Collection("ErpLibs.Db")]
    public class DevolucaoTests : IDisposable
    {
        readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;

        public DevolucaoTests() { Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR"); }

        public void Dispose() { Thread.CurrentThread.CurrentCulture = cultura; }

        /// <summary>Makes a fresh DBSOLUS copy (database/dbsolus.sql, found from this source file) and gives its name (the tools' programs connect from the name, as from their arguments).</summary>
        internal static string NewDbName([CallerFilePath] string src = "")
        {
            string sql = File.ReadAllText(Path.Combine(Path.GetDirectoryName(src), "../../../database/dbsolus.sql"));
            string name = "dbsolus_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + name + ";User ID=sa;Password=sa;Pooling=false;"))
            {
                c.Open();
                new SqlCommand(sql, c).ExecuteNonQuery();
            }
            return name;
        }

        static DatabaseConnection Conecta()
        {
            Assert.True(Global.Conecta(new[] { "SQLSERVER", NewDbName(), "127.0.0.1", "sa", "sa" }));
            Global.CarregarParametros();
            Assert.True(Global.Db.ToModify("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, PRECOVEND, INATIVO, EMBALAGEM) VALUES (1, '7891', 'SUCO', 3.5, 'N', 'N')"));
            Assert.True(Global.Db.ToModify("INSERT INTO CDPRODUTOS (CODPROD, CODBARRA, DESCRICAO, PRECOVEND, INATIVO, EMBALAGEM) VALUES (2, '7892', 'AGUA', 2, 'N', 'N')"));
            return Global.Db;
        }

        /// <summary>Closes each message box as it shows, keeping its text.</summary>
        static System.Windows.Forms.Timer Mensagens(List<string> textos)
        {
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && f.GetType().Name == "MessageBoxForm")
                    {
                        textos.Add(Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)));
                        f.Close();
                    }
            };
            t.Start();
            return t;
        }

        /// <summary>Adicionar on Form1: the barcode typed and left (looked up), the quantity typed and left, then Confirmar.</summary>
        static void Item(Form form1, string codBarra, string qtde, Action<Form> depois = null)
        {
            Ui.WhenOpen(f => f is frmProducaoItem, f =>
            {
                Ui.Find(f, "txtCodBarra").Text = codBarra;
                Ui.Find(f, "txtQtde").Select();
                Ui.Find(f, "txtQtde").Text = qtde;
                Ui.Find(f, "btnConfirmar").Select();
                ((Button)Ui.Find(f, "btnConfirmar")).PerformClick();
                if (depois != null) depois(f);
            });
            ((Button)Ui.Find(form1, "btnAdicionar")).PerformClick();
        }

        // The list's Inserir opens Form1; two products added by barcode are saved with the return, and come into stock.
        [Fact]
        public void ReturnOfTwoProductsSavedWithStockEntry()
        {
            var db = Conecta();
            var textos = new List<string>();
            using (Mensagens(textos))
            {
                Ui.WhenOpen(f => f is BaseRegister, reg =>
                {
                    Ui.WhenOpen(f => f is Form1, f =>
                    {
                        Item(f, "7891", "2");
                        Item(f, "7892", "3");
                        ((Button)Ui.Find(f, "btnConfirmar")).PerformClick();
                    });
                    ((BaseRegister)reg).btnIncluir.PerformClick();
                    reg.Close();
                });
                CadDevolucaoItem.Cadastrar();
            }
            Assert.Empty(textos);
            Assert.Equal("AB", db.SQL("SELECT STATUS FROM CDDEVOLUCAO").ToString());
            Assert.Equal(13m, db.SQL("SELECT SUM(VLRTOTAL) FROM CDDEVOLUCAOITEM").ToDecimal());
            Assert.Equal(5m, db.SQL("SELECT SUM(QTDE) FROM MOV_ESTOQUE WHERE TIPO = 'E'").ToDecimal());
        }

        // An item added and removed again before confirming was never posted: it takes nothing out of stock.
        [Fact]
        public void ItemRemovedBeforeConfirmingPostsNoOutflow()
        {
            var db = Conecta();
            Ui.WhenOpen(f => f is BaseRegister, reg =>
            {
                Ui.WhenOpen(f => f is Form1, f =>
                {
                    Item(f, "7891", "2");
                    Item(f, "7892", "3");
                    ((ListView)Ui.Find(f, "lstItens")).Items[1].Selected = true;
                    Ui.WhenOpen(m => m.GetType().Name == "MessageBoxForm", m => m.DialogResult = DialogResult.Yes);
                    ((Button)Ui.Find(f, "btnRemover")).PerformClick();
                    ((Button)Ui.Find(f, "btnConfirmar")).PerformClick();
                });
                ((BaseRegister)reg).btnIncluir.PerformClick();
                reg.Close();
            });
            CadDevolucaoItem.Cadastrar();
            Assert.Equal(2m, db.SQL("SELECT SUM(QTDE) FROM MOV_ESTOQUE WHERE TIPO = 'E'").ToDecimal());
            Assert.Equal(0, db.SQL("SELECT COUNT(*) FROM MOV_ESTOQUE WHERE TIPO = 'S'").ToInt());
        }

        // Saving a return without items is refused: nothing is written.
        [Fact]
        public void ReturnWithoutItemsRefused()
        {
            var db = Conecta();
            var textos = new List<string>();
            using (Mensagens(textos))
            {
                Ui.WhenOpen(f => f is Form1, f =>
                {
                    ((Button)Ui.Find(f, "btnConfirmar")).PerformClick();
                    f.Close();
                });
                Assert.Equal(0, Global.Run(new Form1()));
            }
            Assert.StartsWith("Falta preencher", textos.Single());
            Assert.Equal(0, db.SQL("SELECT COUNT(*) FROM CDDEVOLUCAO").ToInt());
        }

        // An unknown barcode is refused: the dialog warns, clears it and does not confirm, and the return gets no item.
        [Fact]
        public void UnknownBarcodeRefused()
        {
            Conecta();
            var textos = new List<string>();
            string codBarra = null;
            int itens = -1;
            using (Mensagens(textos))
            {
                Ui.WhenOpen(f => f is Form1, f =>
                {
                    Item(f, "0000", "1", item => { codBarra = Ui.Find(item, "txtCodBarra").Text; item.Close(); });
                    itens = ((ListView)Ui.Find(f, "lstItens")).Items.Count;
                    f.Close();
                });
                Global.Run(new Form1());
            }
            Assert.StartsWith("Não é possível encontrar o produto", textos[0]);
            Assert.Contains("O Codigo de Barra", textos[1]);
            Assert.Equal("", codBarra);
            Assert.Equal(0, itens);
        }
    }
}
