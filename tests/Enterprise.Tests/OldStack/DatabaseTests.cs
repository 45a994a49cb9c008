using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Params;
using Draberix.Serialization;
using Draberix.Sql_Assistant;
using Xunit;

namespace Enterprise.Tests.OldStack
{
    [Collection("OldStack")]
    public class DatabaseTests
    {
        private readonly OldStackDb _Db;
        public DatabaseTests(OldStackDb db) { _Db = db; }

        [Fact]
        public void ConnectsFromParamFileFilledInTheDialog()
        {
            string file = Application.StartupPath + "\\db.param.xml";
            File.Delete(file);
            // The file is missing, so the settings dialog asks for the values.
            Ui.WhenOpen(f => f.Text == "Editor de parâmetros", f =>
            {
                foreach (Control c in f.Controls)
                    if (c is TextBox)
                        c.Text = (string)c.Tag == "Base" ? "FIREBIRD" : (string)c.Tag == "Path" ? _Db.File
                            : (string)c.Tag == "Server" ? OldStackDb.Server : (string)c.Tag == "User" ? "SYSDBA" : OldStackDb.Password;
                ((Button)Ui.Find(f, "btnConfirmar")).PerformClick();
            });

            DatabaseConnection db = new DatabaseConnection();
            string baseNoArquivo = new Param(file, SerializeFormats.XML_Simple).Key("Base").ToString();
            File.Delete(file);

            Assert.Equal("FIREBIRD", baseNoArquivo);
            Assert.True(db.ToModify("INSERT INTO CDGRUPOS (CODGRUPO, DESCRICAO, INATIVO) VALUES (" + db.GetNextIdFromTable("CDGRUPOS", "CODGRUPO") + ", 'BEBIDAS', 'N')"));
            int next = db.GetNextIdFromTable("CDGRUPOS", "CODGRUPO");
            Assert.True(next >= 2);
            Assert.Equal("BEBIDAS", db.SQL("SELECT DESCRICAO FROM CDGRUPOS WHERE CODGRUPO = " + (next - 1)).ToString());
            DataSet ds = db.AsDataset("SELECT * FROM CDGRUPOS");
            Assert.False(db.ErrorInSql);
            Assert.True(ds.Tables[0].Rows.Count >= 1);
        }

        [Fact]
        public void SqlAssistantInsertsUpdatesSelectsAndDeletes()
        {
            DatabaseConnection db = _Db.Open();
            SqlAssistant sa = new SqlAssistant(db, "CDGRUPOS");
            sa.AddField("DESCRICAO", "LIMPEZA");
            sa.AddField("INATIVO", false);
            int id;
            Assert.True(sa.Insert(out id, "CODGRUPO"));
            Assert.True(id > 0);

            sa.Clear();
            sa.AddField("DESCRICAO", "LIMPEZA E HIGIENE");
            Assert.True(sa.Update("WHERE CODGRUPO = " + id));

            sa.Clear();
            DataSet ds = sa.Select("WHERE CODGRUPO = " + id);
            Assert.Equal("LIMPEZA E HIGIENE", ds.Tables[0].Rows[0]["DESCRICAO"]);
            Assert.Equal("N", ds.Tables[0].Rows[0]["INATIVO"]);

            Assert.True(sa.Delete("WHERE CODGRUPO = " + id));
            Assert.Equal("", db.SQL("SELECT DESCRICAO FROM CDGRUPOS WHERE CODGRUPO = " + id).ToString());
        }

        [Fact]
        public void SqlAssistantUpdateKeepingItsOwnUniqueValue()
        {
            SqlAssistant sa = new SqlAssistant(_Db.Open(), "CDGRUPOS");
            sa.AddField("DESCRICAO", "FRIOS E LATICINIOS");
            sa.AddField("INATIVO", false);
            int id;
            Assert.True(sa.Insert(out id, "CODGRUPO"));

            sa.AddField("INATIVO", true);
            System.Collections.Generic.List<string> duplicadas;
            Assert.True(sa.Update("WHERE CODGRUPO = " + id, new System.Collections.Generic.List<string> { "DESCRICAO" }, out duplicadas));
            Assert.Empty(duplicadas);
        }

        [Fact]
        public void UnreachableServerLeavesTheConnectionDisconnected()
        {
            DatabaseConnection db = new DatabaseConnection("FIREBIRD", _Db.File, "127.0.0.2", "SYSDBA", OldStackDb.Password);
            Assert.Equal(enmDatabaseStatus.Disconnected, db.Status);
        }

        [Fact]
        public void NextIdWithTheServerUnreachableIsAnErrorNotOne()
        {
            DatabaseConnection db = new DatabaseConnection("FIREBIRD", _Db.File, "127.0.0.2", "SYSDBA", OldStackDb.Password);
            Assert.Throws<InvalidOperationException>(() => db.GetNextIdFromTable("CDGRUPOS", "CODGRUPO"));
        }
    }
}
