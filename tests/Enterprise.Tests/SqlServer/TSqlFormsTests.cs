/*
 * Runs the T-SQL forms the program sends straight through SqlClient against the local SQL Server
 * and checks what comes back. Open connects as sa to a named catalog. Schema finds a script under
 * a database folder above the test assembly and returns its text. LoadedDbsolus runs dbsolus.sql
 * into a database named with this class's Run suffix and returns that name. Every test needing the
 * main schema calls LoadedDbsolus first, so they and ConnectionJobsTests share one database per
 * run. The script must therefore leave an already loaded database as it was.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.SqlServer
{
    /// <summary>
    /// The T-SQL the project sends, through System.Data.SqlClient to the SQL Server stand-in on 127.0.0.1:1433
    /// (stubs/SqlServer/start.sh starts it). Each run works in fresh databases.
    /// </summary>
    public class TSqlFormsTests
    {
        /// <summary>
        /// One suffix per run for every database name in the class; the same string also serves as
        /// the lock object in LoadedDbsolus.
        /// </summary>
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);

        internal static SqlConnection Open(string db)
        {
            // SQL authentication on port 1433; the caller owns the opened connection and disposes
            // it.
            var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + db + ";User ID=sa;Password=sa;");
            c.Open();
            return c;
        }

        internal static string Schema(string file)
        {
            var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(TSqlFormsTests).Assembly.Location));
            while (!File.Exists(Path.Combine(dir.FullName, "database", file))) dir = dir.Parent;
            return File.ReadAllText(Path.Combine(dir.FullName, "database", file));
        }

        internal static string LoadedDbsolus()
        {
            // The same name on every call within a run, so each caller gets the one shared
            // database.
            string db = "dbsolus_" + Run;
            // xUnit may run test classes in parallel and ConnectionJobsTests calls this too, so
            // the lock keeps two loads of the script from running into the same database at once.
            lock (Run)
                using (var c = Open(db)) new SqlCommand(Schema("dbsolus.sql"), c).ExecuteNonQuery();
            return db;
        }

        static DataTable Table(SqlConnection c, string sql)
        {
            var dt = new DataTable();
            // Fill leaves an already open connection open, so the caller's connection stays usable
            // afterwards.
            new SqlDataAdapter(sql, c).Fill(dt);
            return dt;
        }

        [Fact]
        public void BothSchemaFilesLoadIntoFreshDatabases()
        {
            using (var c = Open(LoadedDbsolus()))
            {
                // COUNT(*) comes back as a boxed int, so the direct cast unboxes; the schema seeds
                // one EMPRESA row and leaves the other two tables empty.
                Assert.Equal(1, (int)new SqlCommand("SELECT COUNT(*) FROM EMPRESA WHERE CODLOJA = 1", c).ExecuteScalar());
                Assert.Equal(0, (int)new SqlCommand("SELECT COUNT(*) FROM USR_USERS", c).ExecuteScalar());
                Assert.Equal(0, (int)new SqlCommand("SELECT COUNT(*) FROM IDCONTROL", c).ExecuteScalar());
                // A second load changes nothing.
                new SqlCommand(Schema("dbsolus.sql"), c).ExecuteNonQuery();
                // This count takes every EMPRESA row, not only CODLOJA 1, so a second seeded row
                // of any code would show.
                Assert.Equal(1, (int)new SqlCommand("SELECT COUNT(*) FROM EMPRESA", c).ExecuteScalar());
            }
            using (var c = Open("supervisor_pdv_" + Run))
            {
                new SqlCommand(Schema("supervisor_pdv.sql"), c).ExecuteNonQuery();
                Assert.Equal(0, (int)new SqlCommand("SELECT COUNT(*) FROM imp_cad_justificativas_cancelamento", c).ExecuteScalar());
            }
        }

        // 146 RequisitoSistema: DDL_Drop_*/DDL_Create_* (sys.tables, IF EXISTS ... BEGIN ... END), DML_Insert_CDESTADOS,
        // and DML_Update_CDCLIENTES_CDFORNECEDOR_PROVINCIA (sys.columns, Object_ID, IF NOT EXISTS, several statements in one batch).
        [Fact]
        public void RequisitoSistemaScriptsRun()
        {
            using (var c = Open(LoadedDbsolus()))
            {
                // Dropping municipalities, then states, then countries removes each referencing
                // table before the table it references; the sys.tables test lets each drop run
                // whether or not the table exists.
                foreach (var t in new[] { "CDMUNICIPIOS", "CDESTADOS", "CDPAISES" })
                    new SqlCommand(" IF EXISTS(SELECT * FROM sys.tables WHERE Name = N'" + t + "')  BEGIN  DROP TABLE " + t + "  END ", c).ExecuteNonQuery();
                // Created parent first, since CDESTADOS and CDMUNICIPIOS declare REFERENCES to the
                // tables made before them.
                new SqlCommand(" CREATE TABLE CDPAISES (  IDPAISES INTEGER PRIMARY KEY,  NOME VARCHAR(60),  DTALTER DATE,  HRALTER TIME, "
                    + " IDSERVER INTEGER,  ENVIADO CHAR(1),  CODBACEN VARCHAR(5)); ", c).ExecuteNonQuery();
                new SqlCommand(" CREATE TABLE CDESTADOS   (  IDESTADO INTEGER PRIMARY KEY,   SIGLA CHAR(2),   ESTADO VARCHAR(60),  CODIBGE VARCHAR(20), "
                    + " IDPAIS INTEGER REFERENCES CDPAISES(IDPAISES)); ", c).ExecuteNonQuery();
                new SqlCommand(" CREATE TABLE CDMUNICIPIOS(  IDMUNICIPIO INTEGER PRIMARY KEY,  MUNICIPIO VARCHAR(60),  IDESTADO INTEGER REFERENCES CDESTADOS(IDESTADO), "
                    + " CODIBGE VARCHAR(20));", c).ExecuteNonQuery();
                new SqlCommand("INSERT INTO CDPAISES (IDPAISES, NOME) VALUES (35, 'Brasil')", c).ExecuteNonQuery();
                // SqlClient sessions have quoted identifiers on, so the double-quoted names are
                // columns; INSERT with a SELECT ... UNION ALL adds both rows at once and reports
                // 2.
                Assert.Equal(2, new SqlCommand(" INSERT INTO CDESTADOS (\"IDESTADO\",\"IDPAIS\",\"SIGLA\",\"ESTADO\",\"CODIBGE\")   "
                    + "SELECT 1,35,'AC','Acre','12' UNION ALL  SELECT 25,35,'SP','São Paulo','35' ", c).ExecuteNonQuery());
                new SqlCommand("INSERT INTO CDMUNICIPIOS VALUES (3550308, 'São Paulo', 25, '3550308')", c).ExecuteNonQuery();
                // This client's CIDADE and ESTADO are what the second UPDATE below matches against
                // municipality and state.
                new SqlCommand("INSERT INTO CDCLIENTES (CIDADE, ESTADO) VALUES ('São Paulo', 'SP')", c).ExecuteNonQuery();

                string update = "";
                // Each guard looks up the column by the text before the first space, so 'CODBACEN
                // VARCHAR(5);' checks CODBACEN, and the semicolon lands inside that ALTER; only
                // missing columns get added.
                foreach (var col in new[] { "CODIBGE_MUNICIPIO INTEGER", "CODPAIS INTEGER", "CODBACEN VARCHAR(5);" })
                    update += " if Not Exists(select * from sys.columns where Name = N'" + col.Split(' ')[0] + "' and Object_ID = Object_ID(N'CDCLIENTES')) "
                        + " BEGIN  ALTER TABLE CDCLIENTES ADD " + col + "  END ";
                // Only rows still missing both values are filled, so a rerun leaves rows already
                // set unchanged.
                update += " UPDATE CDCLIENTES SET CODPAIS = 35, CODBACEN = '01058' WHERE CODPAIS IS NULL AND CODBACEN IS NULL ";
                // The correlated subquery matches the client's city and state code to a
                // municipality and writes its varchar CODIBGE into the integer column, '3550308'
                // becoming 3550308.
                update += " UPDATE CDCLIENTES SET CODIBGE_MUNICIPIO =   (SELECT M.CODIBGE FROM CDMUNICIPIOS M INNER JOIN CDESTADOS E ON (M.IDESTADO = E.IDESTADO) "
                    + "WHERE M.MUNICIPIO = CDCLIENTES.CIDADE AND E.SIGLA = CDCLIENTES.ESTADO)  WHERE CODIBGE_MUNICIPIO IS NULL ";
                new SqlCommand(update, c).ExecuteNonQuery();
                // Run twice: on the second pass the guards skip the existing columns and the IS
                // NULL filters match no row.
                new SqlCommand(update, c).ExecuteNonQuery();

                var row = Table(c, "SELECT CODPAIS, CODBACEN, CODIBGE_MUNICIPIO FROM CDCLIENTES").Rows[0];
                Assert.Equal(35, row["CODPAIS"]);
                Assert.Equal("01058", row["CODBACEN"]);
                // Convert.ToString lets the check pass whether the column comes back as a number
                // or as text.
                Assert.Equal("3550308", Convert.ToString(row["CODIBGE_MUNICIPIO"]));
                Assert.Equal(2, (int)new SqlCommand("SELECT COUNT(*) FROM CDESTADOS", c).ExecuteScalar());
            }
        }

        // 134 EnviaCargaPdv: DATEADD/DATEDIFF, CAST(time AS DATETIME2(7)), ISNULL, dd/MM/yyyy literal, and db..table across databases.
        [Fact]
        public void EnviaCargaDateAddQueryJoinsTheSupervisorDatabase()
        {
            // The x keeps this supervisor database apart from the one the load test creates.
            string sup = "supervisor_pdv_x" + Run;
            using (var s = Open(sup))
            {
                new SqlCommand(Schema("supervisor_pdv.sql"), s).ExecuteNonQuery();
                // The literal is written day first, and the datahora_alteracao assert below
                // expects it read that way, so the session must parse dd/MM/yyyy.
                new SqlCommand("insert into imp_cad_justificativas_cancelamento (id_empresa, id_justificativa_cancelamento, justificativa_descricao, datahora_alteracao, cod_usuario)"
                    + " values (1, 2, 'Antiga', '01/02/2020 08:00:00', 7)", s).ExecuteNonQuery();
            }
            using (var c = Open(LoadedDbsolus()))
            {
                new SqlCommand("INSERT INTO CMTCOMANDAJUSTIFICATIVAS (IDCMTCOMANDAJUSTIFICATIVAS, DESCRICAO, DTALTER, HRALTER, CODUSUARIO) "
                    + "VALUES (1, 'Desistiu', '05/03/2020', '14:30:00', 7), (2, 'Errou', '06/03/2020', '09:15:00', 7), (3, 'Velha', '01/01/2019', '09:15:00', 7)", c).ExecuteNonQuery();
                // DATEDIFF counts whole days from the base date 19000101 to DTALTER, and DATEADD
                // adds them to HRALTER cast to DATETIME2, whose own date is that base date, so the
                // result is DTALTER's day at HRALTER's time. The left join names the supervisor
                // table as database..table; ISNULL gives the base date when a part is null and -1
                // for an id with no match.
                string sql = "select  IDCMTCOMANDAJUSTIFICATIVAS, JUSTCANC.DESCRICAO,isnull(just_can.datahora_alteracao, '1900-01-01') as datahora_alteracao, "
                    + "isnull(DATEADD(day, DATEDIFF(day,'19000101',JUSTCANC.DTALTER), CAST(JUSTCANC.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter,  HRALTER, CODUSUARIO, "
                    + " isnull(just_can.id_justificativa_cancelamento,-1) as id_justificativa_cancelamento from CMTCOMANDAJUSTIFICATIVAS JUSTCANC "
                    + " left join " + sup + ".. imp_cad_justificativas_cancelamento just_can on just_can.id_justificativa_cancelamento = JUSTCANC.IDCMTCOMANDAJUSTIFICATIVAS"
                    + " where isnull(DATEADD(day, DATEDIFF(day,'19000101',JUSTCANC.DTALTER), CAST(JUSTCANC.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= "
                    + "'" + new DateTime(2020, 3, 5, 12, 0, 0).ToString("dd/MM/yyyy HH:mm:ss") + "' order by 1";
                // The cutoff is noon on the first justification's day, so that 14:30 row and the
                // next day's row pass and the older one drops, leaving two rows in id order.
                var dt = Table(c, sql);
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal(new DateTime(2020, 3, 5, 14, 30, 0), dt.Rows[0]["dtalter"]);
                // Id 1 has no supervisor row, so it gets -1; id 2 matches the row inserted above
                // and carries its datahora_alteracao.
                Assert.Equal(-1, dt.Rows[0]["id_justificativa_cancelamento"]);
                Assert.Equal(2, dt.Rows[1]["id_justificativa_cancelamento"]);
                Assert.Equal(new DateTime(2020, 2, 1, 8, 0, 0), dt.Rows[1]["datahora_alteracao"]);
            }
        }

        // 129 ComandaBO: SELECT TOP 1 (also TOP(n) in a subquery), and 178 SolusWinService: sp_configure / sys.configurations with variables.
        [Fact]
        public void TopQueriesAndServerMemorySettingRun()
        {
            using (var c = Open(LoadedDbsolus()))
            {
                new SqlCommand("INSERT INTO CMT_MESAS_COMANDAS (COD_MESA, COD_COMANDA) VALUES (4, 10), (9, 10), (5, 11)", c).ExecuteNonQuery();
                // Tab 10 holds tables 4 and 9; with no ORDER BY the test expects 4, the first
                // inserted.
                Assert.Equal(4, new SqlCommand(String.Format("select top 1 COD_MESA from CMT_MESAS_COMANDAS where COD_COMANDA = {0}", 10), c).ExecuteScalar());
                // With no matching row ExecuteScalar returns null, not DBNull.
                Assert.Null(new SqlCommand("select top 1 1 from CMT_MESAS_COMANDAS where COD_COMANDA = 99", c).ExecuteScalar());
                // TOP(1) with ORDER BY COD_MESA DESC gives 9, the highest table of tab 10; the
                // bracketed dbo name in lower case must reach the same table.
                Assert.Equal(9, new SqlCommand("SELECT (SELECT TOP(1) [COD_MESA] FROM [dbo].[cmt_mesas_comandas] WHERE COD_COMANDA = 10 ORDER BY COD_MESA DESC)", c).ExecuteScalar());

                // max server memory is an advanced option, so show advanced options is turned on
                // and RECONFIGURE run before the new value 2048 is set and applied, each through
                // sp_executesql.
                string set = " declare @memory sql_variant; select @memory = value from sys.configurations where name Like '%max server memory%';"
                    + " declare @query1 NVARCHAR(max) = 'sp_configure ''show advanced options'', 1;'; declare @query2 NVARCHAR(max) = 'RECONFIGURE;';"
                    + " declare @query3 NVARCHAR(max) = 'sp_configure ''max server memory'', " + 2048 + ";'; declare @query4 NVARCHAR(max) = 'RECONFIGURE;';"
                    + " EXECUTE sp_executesql @query1 EXECUTE sp_executesql @query2 EXECUTE sp_executesql @query3 EXECUTE sp_executesql @query4 ";
                new SqlCommand(set, c).ExecuteNonQuery();
                // sys.configurations.value is a sql_variant, hence Convert.ToInt32 rather than a
                // cast.
                Assert.Equal(2048, Convert.ToInt32(new SqlCommand("SELECT value FROM sys.configurations WHERE name like '%max server memory%' ORDER BY name OPTION (RECOMPILE);", c).ExecuteScalar()));
            }
        }

        // Parameters by RPC and in a batch sp_executesql; IDENTITY with SCOPE_IDENTITY/@@IDENTITY and 101's ident_current query;
        // ISNULL, GETDATE(), string + string, datetime + datetime, [brackets], names in any case, INFORMATION_SCHEMA.
        [Fact]
        public void ParametersIdentityAndExpressions()
        {
            using (var c = Open(LoadedDbsolus()))
            {
                new SqlCommand("CREATE TABLE [PedidoTeste] ([ID] INT IDENTITY(1,1) PRIMARY KEY, [Nome] NVARCHAR(60), [Data] DATETIME, [Hora] DATETIME, [Valor] NUMERIC(15,2), [Ativo] BIT)", c).ExecuteNonQuery();
                // SCOPE_IDENTITY returns numeric, so the result is converted before comparing with
                // 1, the new table's first identity.
                var ins = new SqlCommand("INSERT INTO PEDIDOTESTE (NOME, DATA, HORA, VALOR, ATIVO) VALUES (@nome, @data, @hora, @valor, @ativo); SELECT SCOPE_IDENTITY()", c);
                ins.Parameters.AddWithValue("@nome", "Ana");
                ins.Parameters.AddWithValue("@data", new DateTime(2026, 12, 13));
                // The time of day travels as a DATETIME on the base day so that adding Data and
                // Hora later gives the full moment.
                ins.Parameters.AddWithValue("@hora", new DateTime(1900, 1, 1, 10, 30, 0));
                ins.Parameters.AddWithValue("@valor", 12.5m);
                ins.Parameters.AddWithValue("@ativo", true);
                Assert.Equal(1, Convert.ToInt32(ins.ExecuteScalar()));
                // The first string is the statement, the second declares its parameters, and the
                // values follow by name; one row is affected.
                Assert.Equal(1, new SqlCommand("EXECUTE sp_executesql N'INSERT INTO PedidoTeste (Nome, Valor) VALUES (@n, @v)', N'@n nvarchar(10), @v int', @n = N'Bia', @v = 3", c).ExecuteNonQuery());
                // @@IDENTITY is the last identity made on this connection: 2 after the second
                // insert.
                Assert.Equal(2, Convert.ToInt32(new SqlCommand("SELECT @@IDENTITY", c).ExecuteScalar()));
                // The first else belongs to the inner IF, the second to the outer one, so an empty
                // table yields 0 or ident_current; here the table has two rows, so the outer else
                // returns ident_current, 2.
                string ident = " if (select count(*) from [PEDIDOTESTE] ) <=0 "
                    + " if(select ident_current('PEDIDOTESTE')) <= 1 select 0;    else select ident_current('PEDIDOTESTE')  else select ident_current('PEDIDOTESTE') ";
                Assert.Equal(2, Convert.ToInt32(new SqlCommand(ident, c).ExecuteScalar()));

                // CAST of NUMERIC(15,2) to VARCHAR keeps two decimals, so 12.5 gives 'Ana -
                // 12.50'; adding the DATETIMEs puts Hora's time onto Data's day; GETDATE() + 1
                // adds one day.
                var sel = new SqlCommand("SELECT [ID], nome + ' - ' + ISNULL(CAST(Valor AS VARCHAR(20)), '') AS Rotulo, CAST(Data AS DATETIME) + CAST(Hora AS DATETIME) AS Quando, "
                    + "Valor, Ativo FROM dbsolus_" + Run + "..PEDIDOTESTE WHERE Data < GETDATE() + 1 AND ID = @id", c);
                sel.Parameters.AddWithValue("@id", 1);
                using (var r = sel.ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal("Ana - 12.50", r.GetString(r.GetOrdinal("Rotulo")));
                    Assert.Equal(new DateTime(2026, 12, 13, 10, 30, 0), r.GetDateTime(2));
                    Assert.Equal(12.5m, r.GetDecimal(3));
                    Assert.True(r.GetBoolean(4));
                    // GetName gives the name as the query wrote it, [ID] without brackets.
                    Assert.Equal("ID", r.GetName(0));
                }
                var upd = new SqlCommand("UPDATE PedidoTeste SET Valor = @v WHERE Ativo = 1", c);
                upd.Parameters.AddWithValue("@v", 20m);
                // Bia's insert left Ativo null, so only Ana's row has Ativo = 1 and one row
                // changes.
                Assert.Equal(1, upd.ExecuteNonQuery());
                // LoadedDbsolus runs the schema script again and returns the same name; the
                // three-part name reaches that database's INFORMATION_SCHEMA.
                Assert.Equal(1, new SqlCommand("select count(*) from " + LoadedDbsolus() + ".INFORMATION_SCHEMA.TABLES where TABLE_NAME='PedidoTeste'", c).ExecuteScalar());
            }
        }

        [Fact]
        public void ErrorsComeBackAsSqlExceptionsAndRollbackUndoes()
        {
            using (var c = Open(LoadedDbsolus()))
            {
                // The missing table is checked by the error number SQL Server reports for it, 208,
                // rather than by message text.
                var ex = Assert.Throws<SqlException>(() => new SqlCommand("SELECT * FROM NAO_EXISTE", c).ExecuteNonQuery());
                Assert.Equal(208, ex.Number);
                // SqlClient refuses a command on a connection with a pending local transaction
                // unless the command carries that transaction, so every command until the rollback
                // is given tx.
                var tx = c.BeginTransaction();
                new SqlCommand("INSERT INTO IDCONTROL (NOMETABELA, VALORID) VALUES ('CDCLIENTES', 41)", c, tx).ExecuteNonQuery();
                Assert.Throws<SqlException>(() => new SqlCommand("INSERT INTO IDCONTROL (NAO_EXISTE) VALUES (1)", c, tx).ExecuteNonQuery());
                // The failed insert leaves the transaction open, and the count inside it still
                // sees the first row.
                Assert.Equal(1, (int)new SqlCommand("SELECT COUNT(*) FROM IDCONTROL", c, tx).ExecuteScalar());
                tx.Rollback();
                // After the rollback IDCONTROL is empty again, which the load test's count of zero
                // relies on in the shared database.
                Assert.Equal(0, (int)new SqlCommand("SELECT COUNT(*) FROM IDCONTROL", c).ExecuteScalar());
            }
        }

        // T-SQL's data-type precedence where PostgreSQL would refuse: 155's layout UNION of '' with a datetime, 010's CASE
        // of SUBSTRING with 0, 050's ISNULL(int column, ' ') and its join of an int column with a varchar one.
        [Fact]
        public void MixedTypesFollowPrecedence()
        {
            using (var c = Open(LoadedDbsolus()))
            {
                // '' and a datetime in one UNION column resolve to datetime, the higher type; ''
                // converts to the base date, which sorts first.
                Assert.Equal(new DateTime(1900, 1, 1), new SqlCommand("SELECT '' AS DTHR FROM EMPRESA UNION ALL SELECT GETDATE() AS DTHR ORDER BY 1", c).ExecuteScalar());
                // The CASE mixes SUBSTRING's text with the integer 0, so the result is int:
                // CODLOJA '1' gives 1.
                Assert.Equal(1, new SqlCommand("SELECT CASE WHEN LEN(CODLOJA) = 1 THEN SUBSTRING(CODLOJA, 1, 1) ELSE 0 END FROM EMPRESA", c).ExecuteScalar());
                // Either a stored 0 or the ' ' fallback, which converts to int 0, gives 0.
                Assert.Equal(0, new SqlCommand("SELECT ISNULL(REGIME_TRIBUTACAO, ' ') FROM EMPRESA", c).ExecuteScalar());
                // Comparing the integer 1 with the text column converts CODLOJA to int.
                Assert.Equal(1, new SqlCommand("SELECT COUNT(*) FROM EMPRESA WHERE 1 = CODLOJA", c).ExecuteScalar());
            }
        }
            // SELECT * gives a table's columns as it declared them (FIS_CST_PIS: descricao), and ISNULL takes its first
        // argument's type (ISNULL(NOMETECLADO, 0) on a varchar column).
        [Fact]
        public void ColumnsKeepTheirTablesSpellingAndIsnullTakesTheFirstType()
        {
            using (var c = Open(LoadedDbsolus()))
            {
                // Contains compares names exactly, so the column read back in another case would
                // fail.
                Assert.Contains("descricao", Table(c, "SELECT * FROM FIS_CST_PIS").Columns.Cast<DataColumn>().Select(k => k.ColumnName));
                new SqlCommand("INSERT INTO CDTECLADO (NOMETECLADO) VALUES (NULL)", c).ExecuteNonQuery();
                Assert.Equal("0", new SqlCommand("SELECT ISNULL(NOMETECLADO, 0) FROM CDTECLADO", c).ExecuteScalar());
            }
        }

        // 087's HRALTER = DateTime.Now.ToString("HH:mm:ss") into a DATETIME column, and LIKE on sys.databases names.
        [Fact]
        public void TimeOnlyStringsAreDatetimesAndLikeIgnoresCase()
        {
            using (var c = Open(LoadedDbsolus()))
            {
                new SqlCommand("CREATE TABLE HORAS (HRALTER DATETIME)", c).ExecuteNonQuery();
                var cmd = new SqlCommand("INSERT INTO HORAS (HRALTER) VALUES (@HRALTER)", c);
                // AddWithValue with a string sends text, and the server turns the time alone into
                // a DATETIME on the base day at 17:25:13.
                cmd.Parameters.AddWithValue("@HRALTER", "17:25:13");
                cmd.ExecuteNonQuery();
                Assert.Equal(new DateTime(1900, 1, 1, 17, 25, 13), new SqlCommand("SELECT HRALTER FROM HORAS", c).ExecuteScalar());
                // The upper-case pattern must find the database and return its name as created;
                // Run is lower-case hex already, so only the prefix differs in case.
                Assert.Equal(c.Database.ToLowerInvariant(), new SqlCommand("SELECT name FROM sys.databases WHERE name LIKE '%DBSOLUS_" + Run + "%'", c).ExecuteScalar());
                // Plain equality with the upper-case name also matches, giving 1.
                Assert.Equal(1, new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = 'DBSOLUS_" + Run + "'", c).ExecuteScalar());
            }
        }
}
}
