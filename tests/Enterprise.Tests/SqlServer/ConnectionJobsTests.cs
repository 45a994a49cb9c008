/*
 * Exercises the program's two database connection classes and its entity context against the local
 * SQL Server. Each test runs create, insert, select, update and delete through the class under
 * test and checks the values read back. The connection tests name their databases with this
 * class's Run suffix. The two context tests take theirs from TSqlFormsTests.LoadedDbsolus and so
 * share that class's loaded database for the run.
 */
using System;
using System.Data;
using System.Linq;
using Draberix.Solus.Entity.Contexts;
using Xunit;
using OldConnection = Draberix.Database.DatabaseConnection;
using NewConnection = Draberix.Framework.Data.DatabaseConnection;
using NewCommand = Draberix.Framework.Data.DatabaseCommand;

namespace Enterprise.Tests.SqlServer
{
    /// <summary>The project's own connection classes against the SQL Server stand-in on 127.0.0.1.</summary>
    public class ConnectionJobsTests
    {
        /// <summary>
        /// Eight hex characters of a new GUID, fixed for the class, so names differ between runs
        /// but repeat within one.
        /// </summary>
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);

        // 042 Draberix.Database.DatabaseConnection, type "SQLSERVER".
        [Fact]
        public void OldStackConnectionCreatesInsertsSelectsUpdatesDeletes()
        {
            // This class takes the database name before the server; the framework class below
            // takes the server first.
            var db = new OldConnection("SQLSERVER", "old_" + Run, "127.0.0.1", "sa", "sa");
            Assert.Equal(Draberix.Database.enmDatabaseStatus.Connected, db.Status);
            Assert.True(db.ToModify("CREATE TABLE CDGRUPOS (CODIGO INT, DESCRICAO VARCHAR(40), DTALTER DATETIME, HRALTER DATETIME)"));
            var dia = new DateTime(2026, 12, 13, 9, 45, 0);
            // On the empty table GetNextIdFromTable gives the first code, which the UPDATE and
            // DELETE below expect to be 1; date and time go into separate columns as two literals
            // from getDbDateValue.
            Assert.True(db.ToModify("INSERT INTO CDGRUPOS VALUES (" + db.GetNextIdFromTable("CDGRUPOS", "CODIGO") + ", 'BEBIDAS', '"
                + db.getDbDateValue(Draberix.Database.enmTypeDateField.Date, dia) + "', '" + db.getDbDateValue(Draberix.Database.enmTypeDateField.Time, dia) + "')"));
            Assert.True(db.ToModify("INSERT INTO CDGRUPOS (CODIGO, DESCRICAO) VALUES (" + (db.GetNextIdFromTable("CDGRUPOS", "CODIGO") + 1) + ", 'LANCHES')"));
            // Asked in lower case for a table created in upper case, so the lookup must not depend
            // on case.
            Assert.True(db.TableExists("cdgrupos"));
            Assert.Equal(2, db.SQL("SELECT COUNT(*) FROM CDGRUPOS").ToInt());
            // getDateTimeConcatenado folds the two columns into one value; ordering by CODIGO puts
            // the dated row first, and it must equal the original DateTime to the minute.
            var ds = db.AsDataset("SELECT CODIGO, DESCRICAO, " + db.getDateTimeConcatenado("DTALTER", "HRALTER") + " AS QUANDO FROM CDGRUPOS ORDER BY CODIGO");
            Assert.Equal("BEBIDAS", ds.Tables[0].Rows[0]["DESCRICAO"]);
            Assert.Equal(dia, ds.Tables[0].Rows[0]["QUANDO"]);
            Assert.True(db.ToModify("UPDATE CDGRUPOS SET DESCRICAO = 'BEBIDAS FRIAS' WHERE CODIGO = 1"));
            Assert.Equal("BEBIDAS FRIAS", db.SQL("SELECT DESCRICAO FROM CDGRUPOS WHERE CODIGO = 1").ToString());
            Assert.True(db.ToModify("DELETE FROM CDGRUPOS WHERE CODIGO = 1"));
            Assert.Equal(1, db.SQL("SELECT COUNT(*) FROM CDGRUPOS").ToInt());
            // Duration makes the difference positive, so the server clock may be up to a minute
            // ahead or behind.
            Assert.True((DateTime.Now - db.DateTimeServer()).Duration() < TimeSpan.FromMinutes(1));
        }

        // 101 Draberix.Framework.Data.DatabaseConnection, provider "SqlServer", with DatabaseCommand parameters.
        [Fact]
        public void FrameworkConnectionCreatesInsertsWithParametersSelectsUpdatesDeletes()
        {
            var con = new NewConnection("SqlServer", "127.0.0.1", "new_" + Run, "sa", "sa");
            con.ExecuteNonQuery("CREATE TABLE carga_pdv (id INT IDENTITY(1,1) PRIMARY KEY, id_empresa INT, cod_pdv INT, tipo VARCHAR(30), "
                + "datahora_envio_carga DATETIME, carga_em_consumo BIT, datahora_insercao DATETIME, datahora_carga_consumida DATETIME, carga_autorizada BIT)");
            var cmd = new NewCommand(con, "insert into carga_pdv(id_empresa, cod_pdv, tipo, datahora_envio_carga,carga_em_consumo, datahora_insercao,datahora_carga_consumida, carga_autorizada)"
                + " values(@id_empresa,@cod_pdv,@tipo,@datahora_envio_carga,@carga_em_consumo,@datahora_insercao,@datahora_carga_consumida,@carga_autorizada)");
            var agora = new DateTime(2026, 12, 13, 11, 0, 0);
            cmd.Parameters.Add("@id_empresa", 1);
            cmd.Parameters.Add("@cod_pdv", 3);
            cmd.Parameters.Add("@tipo", "produtos");
            cmd.Parameters.Add("@datahora_envio_carga", agora);
            cmd.Parameters.Add("@carga_em_consumo", false);
            cmd.Parameters.Add("@datahora_insercao", agora);
            // DBNull.Value stands for SQL NULL here and is read back as DBNull.Value below.
            cmd.Parameters.Add("@datahora_carga_consumida", DBNull.Value);
            cmd.Parameters.Add("@carga_autorizada", true);
            cmd.ExecuteNonQuery();
            // After one insert into a new IDENTITY(1,1) table the current identity is 1, so the
            // next id is 2.
            Assert.Equal(2, con.GetNextIdentID("carga_pdv"));

            var dt = con.GetDataTable("select * from carga_pdv where cod_pdv = 3");
            Assert.Single(dt.Rows);
            Assert.Equal("produtos", dt.Rows[0]["tipo"]);
            Assert.Equal(agora, dt.Rows[0]["datahora_envio_carga"]);
            // BIT columns come back as boxed bools, hence the comparison with true.
            Assert.Equal(true, dt.Rows[0]["carga_autorizada"]);
            Assert.Equal(DBNull.Value, dt.Rows[0]["datahora_carga_consumida"]);

            con.ExecuteNonQuery("update carga_pdv set carga_em_consumo = 1 where cod_pdv = 3");
            // The table holds just this row, so Rows[0] is it; the BIT set from the literal 1
            // reads back as true.
            Assert.Equal(true, con.GetDataTable("select carga_em_consumo from carga_pdv").Rows[0][0]);
            con.ExecuteNonQuery("delete from carga_pdv where cod_pdv = 3");
            Assert.Empty(con.GetDataTable("select * from carga_pdv").Rows);
        }

        // 133 DBSOLUSContext reads the EMPRESA row of a loaded DBSOLUS into its entity.
        [Fact]
        public void DbsolusContextReadsAnEntityTable()
        {
            // The database is the one TSqlFormsTests loads for this run, with its schema script
            // run again on each call.
            string db = TSqlFormsTests.LoadedDbsolus();
            using (var ctx = new DBSOLUSContext("SqlServer", "127.0.0.1", db, "sa", "sa"))
            {
                var empresa = ctx.Tables.EMPRESA.ToList();
                Assert.Single(empresa);
                // CODLOJA is read here as the string "1", while the T-SQL tests compare the same
                // column with the integer 1.
                Assert.Equal("1", empresa[0].CODLOJA);
                Assert.Equal("EMPRESA", empresa[0].RAZAOSOCIAL);
            }
        }

        // 133 DBSOLUSContext: a statement that fails (here a misspelt table) leaves the context usable for the next ones.
        [Fact]
        public void DbsolusContextWorksAfterAFailedStatement()
        {
            string db = TSqlFormsTests.LoadedDbsolus();
            using (var ctx = new DBSOLUSContext("SqlServer", "127.0.0.1", db, "sa", "sa"))
            {
                // Any exception type is accepted; only the failure itself matters before the next
                // statement runs.
                Assert.ThrowsAny<Exception>(() => ctx.ExecuteNonQuery("UPDATE EMPRESAS SET FANTASIA = 'LOJA'"));
                // The returned count of affected rows is 1 because the schema seeds a single
                // EMPRESA row.
                Assert.Equal(1, ctx.ExecuteNonQuery("UPDATE EMPRESA SET FANTASIA = 'LOJA'"));
                Assert.Single(ctx.Tables.EMPRESA.ToList());
            }
        }
    }
}
