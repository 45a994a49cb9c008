using System;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using Draberix.Database;
using DevolucaoApp;
using Draberix.Sql_Assistant;
using Xunit;

namespace Enterprise.Tests.Tools
{
    [Collection("ErpLibs.Db")]
    public class DevolucaoTests
    {
        /// <summary>A fresh DBSOLUS copy (database/dbsolus.sql, found from this source file) in the SQL Server stand-in.</summary>
        static DatabaseConnection NewDb()
        {
            return new DatabaseConnection("SQLSERVER", NewDbName(), "127.0.0.1", "sa", "sa");
        }

        /// <summary>Makes the copy and gives its name (the tools' programs connect from the name, as from their arguments).</summary>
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

        // 011: a product return with its item is saved as Form1 saves it and read back as the edit form opens it.
        [Fact]
        public void ReturnWithItemSavedAndReopened()
        {
            var db = NewDb();
            Assert.True(db.ToModify("INSERT INTO CDPRODUTOS (CODBARRA, DESCRICAO) VALUES ('7891', 'SUCO')"));
            var sa = new SqlAssistant(db);
            var bs = new bsCDDEVOLUCAO(db, sa);
            bs.Tab.OBS = "avaria";
            bs.Tab.STATUS = "AB";
            bs.Tab.DHCADASTRO = DateTime.Now;
            bs.Tab.DHALTER = bs.Tab.DHCADASTRO;
            var item = new bsCDDEVOLUCAOITEM(db, sa);
            item.Tab.CODBARRA = "7891";
            item.Tab.QTDE = 2;
            item.Tab.PRECOVEND = 3.5m;
            item.Tab.VLRTOTAL = 7;
            bs.Itens.Add(item);
            Assert.True(bs.Save(enmCrud.Insert), db.LastError);

            var lido = new bsCDDEVOLUCAO(db, new SqlAssistant(db));
            lido.Open(bs.Tab.CODDEVOLUCAO);
            Assert.Equal("avaria", lido.Tab.OBS);
            Assert.Single(lido.Itens);
            Assert.Equal("SUCO", lido.Itens[0].Tab.DESCRICAO);
            Assert.Equal(7m, lido.Itens[0].Tab.VLRTOTAL);
        }
    }
}
