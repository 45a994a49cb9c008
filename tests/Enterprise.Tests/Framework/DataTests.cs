using System;
using System.Data;
using System.IO;
using Draberix.Framework.Data;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using Xunit;

namespace Enterprise.Tests.Framework
{
    public class DataTests
    {
        /// <summary>
        /// Creates the table, inserts a row with parameters, reads it back and asks GenerateID
        /// for the next id (Writing stores it, Reading does not), all through the
        /// DatabaseConnection facade; a failing insert gives 0 and changes nothing.
        /// </summary>
        private static void CrudAndGenerateId(DatabaseConnection db, string table, string paramPrefix)
        {
            db.TryExecuteNonQuery("DROP TABLE " + table);
            db.TryExecuteNonQuery("DROP TABLE SYS_TABLE_CONTROL");
            db.ExecuteNonQuery("CREATE TABLE " + table + " (ID INTEGER NOT NULL PRIMARY KEY, NOME VARCHAR(40))");
            db.ExecuteNonQuery("CREATE TABLE SYS_TABLE_CONTROL (TABLE_NAME VARCHAR(100) NOT NULL, CURRENT_ID BIGINT)");

            DatabaseCommand cmd = new DatabaseCommand(db, "INSERT INTO " + table + " (ID, NOME) VALUES (" + paramPrefix + "ID, " + paramPrefix + "NOME)");
            cmd.Parameters.Add(paramPrefix + "ID", 41);
            cmd.Parameters.Add(paramPrefix + "NOME", "café O'Brien");
            Assert.Equal(1, cmd.ExecuteNonQuery());

            DataTable rows = db.GetDataTable("SELECT ID, NOME FROM " + table);
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal("café O'Brien", rows.Rows[0]["NOME"]);

            Assert.Equal(42, db.GenerateID(table, "ID", TypeGenerator.Writing));
            Assert.Equal(43, db.GenerateID(table, "ID", TypeGenerator.Writing));
            Assert.Equal(44, db.GenerateID(table, "ID"));
            Assert.Equal(44, db.GenerateID(table, "ID"));

            Assert.Equal(0, db.TryExecuteNonQuery("INSERT INTO " + table + " (ID, NOME) VALUES (41, 'repetido')"));
            Assert.Equal(1, db.GetDataTable("SELECT ID FROM " + table).Rows.Count);
        }

        [Fact]
        public void PostgresCrudAndGenerateId()
        {
            DatabaseConnection server = new DatabaseConnection("POSTGRE", "127.0.0.1", "postgres", "postgres", "postgres", "5432");
            if (!server.ExistsDatabase("draberix_fw_test"))
                server.CreateDatabase("draberix_fw_test");

            DatabaseConnection db = new DatabaseConnection("POSTGRE", "127.0.0.1", "draberix_fw_test", "postgres", "postgres", "5432");
            CrudAndGenerateId(db, "fw_cliente", "@");
        }

        /// <summary>
        /// NewID (SYS_TABLE_CONTROL against MAX of the table) with a control row behind the
        /// table's ids gives the id after the table's highest.
        /// </summary>
        [Fact]
        public void PostgresNewIdSkipsIdsTheTableAlreadyHolds()
        {
            DatabaseConnection server = new DatabaseConnection("POSTGRE", "127.0.0.1", "postgres", "postgres", "postgres", "5432");
            if (!server.ExistsDatabase("draberix_fw_test"))
                server.CreateDatabase("draberix_fw_test");

            DatabaseConnection db = new DatabaseConnection("POSTGRE", "127.0.0.1", "draberix_fw_test", "postgres", "postgres", "5432");
            db.TryExecuteNonQuery("DROP TABLE fw_venda");
            db.TryExecuteNonQuery("DROP TABLE SYS_TABLE_CONTROL");
            db.ExecuteNonQuery("CREATE TABLE fw_venda (id_venda INTEGER NOT NULL PRIMARY KEY)");
            db.ExecuteNonQuery("CREATE TABLE SYS_TABLE_CONTROL (TABLE_NAME VARCHAR(100) NOT NULL, CURRENT_ID BIGINT)");
            db.ExecuteNonQuery("INSERT INTO fw_venda (id_venda) VALUES (6)");
            db.ExecuteNonQuery("INSERT INTO fw_venda (id_venda) VALUES (7)");
            db.ExecuteNonQuery("INSERT INTO SYS_TABLE_CONTROL (TABLE_NAME, CURRENT_ID) VALUES ('fw_venda', 5)");

            Assert.Equal(8, db.NewID("fw_venda", "id_venda"));
        }

        /// <summary>
        /// An open Npgsql connection wrapped through CreateDataConnection runs its queries.
        /// </summary>
        [Fact]
        public void WrappedPostgresConnectionRunsQueries()
        {
            using (var pg = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Username=postgres;Password=postgres;Database=postgres"))
            {
                pg.Open();
                Assert.Equal(1, pg.CreateDataConnection().GetDataTable("SELECT 1 AS UM").Rows.Count);
            }
        }

        [Fact]
        public void FirebirdCrudAndGenerateId()
        {
            string file = FirebirdDatabase.Create("fw_data");
            DatabaseConnection db = new DatabaseConnection("FIREBIRD", "127.0.0.1", file, "SYSDBA", "masterkey");
            CrudAndGenerateId(db, "FW_CLIENTE", "@");
        }

        /// <summary>
        /// Restoring a backup into another file (a bare name goes beside the database) leaves the
        /// database the connection works on as it was.
        /// </summary>
        [Fact]
        public void FirebirdRestoreToAnotherFileKeepsTheLiveDatabase()
        {
            string file = FirebirdDatabase.Create("fw_restore");
            DatabaseConnection db = new DatabaseConnection("FIREBIRD", "127.0.0.1", file, "SYSDBA", "masterkey");
            db.ExecuteNonQuery("CREATE TABLE FW_VENDA (ID INTEGER NOT NULL PRIMARY KEY)");
            string backup = "/tmp/draberix_fw_restore.fbk";
            File.Delete(backup);
            FbBackup fbBackup = new FbBackup { ConnectionString = "User=SYSDBA;Password=masterkey;Database=" + file + ";DataSource=127.0.0.1;Port=3050;ServerType=0" };
            fbBackup.BackupFiles.Add(new FbBackupFile(backup));
            fbBackup.Execute();
            db.ExecuteNonQuery("INSERT INTO FW_VENDA (ID) VALUES (1)");
            FbConnection.ClearAllPools();

            Assert.Equal(1, db.RestoreDatabase(backup, "draberix_fw_restore_copia.fdb", true));
            Assert.Equal(1, db.GetDataTable("SELECT ID FROM FW_VENDA").Rows.Count);
        }

        public class Entrega
        {
            public DayOfWeek? Dia { get; set; }
            public byte? Volumes { get; set; }
        }

        /// <summary>
        /// A table's rows become a list whose nullable enum and byte properties take the cells.
        /// </summary>
        [Fact]
        public void DataTableToListFillsNullableProperties()
        {
            DataTable table = new DataTable();
            table.Columns.Add("DIA", typeof(int));
            table.Columns.Add("VOLUMES", typeof(int));
            table.Rows.Add(2, 7);

            var list = Draberix.Framework.Core.ConvertType.ToList<Entrega>(table);
            Assert.Equal(DayOfWeek.Tuesday, list[0].Dia);
            Assert.Equal((byte)7, list[0].Volumes);
        }
    }
}
