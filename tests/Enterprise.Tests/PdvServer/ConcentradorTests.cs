/*
 * Tests the Concentrador's preparation of the integration databases on a local SQL Server. It also
 * provides the raw Exec and Scalar helpers that the Integrador tests reuse. Database names get a
 * short random suffix per run, so runs do not share databases.
 */
using System;
using System.Data.SqlClient;
using Concentrador.BL;
using Xunit;
using DatabaseConnection = Draberix.Framework.Data.DatabaseConnection;

namespace Enterprise.Tests.PdvServer
{
    /// <summary>The Concentrador's database work (010) against the SQL Server stand-in on 127.0.0.1.</summary>
    public class ConcentradorTests
    {
        internal const string Server = "127.0.0.1";
        /// <summary>
        /// Eight hex characters of a GUID, fixed for the class and appended to the database names.
        /// </summary>
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Opens a new connection to the named catalog for each call, runs the text as one batch,
        /// and disposes the connection afterwards.
        /// </summary>
        internal static void Exec(string db, string sql)
        {
            using (var c = new SqlConnection("Data Source=" + Server + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;"))
            {
                c.Open();
                new SqlCommand(sql, c).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Works like Exec but returns the first column of the first row, or null when no row comes
        /// back.
        /// </summary>
        internal static object Scalar(string db, string sql)
        {
            using (var c = new SqlConnection("Data Source=" + Server + ";Initial Catalog=" + db + ";User ID=sa;Password=sa;"))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        // FNC.PrepararBancoIntegracao: the supervisor's old keys go (none here), the ERP's out-of-range values are
        // clamped and the tax origin is filled from the tax situation.
        [Fact]
        public void PreparesAFreshIntegrationDatabase()
        {
            string solus = "dbsolus_prep_" + Run, supervisor = "supervisor_pdv_prep_" + Run;
            // The schema scripts come from SqlServer.TSqlFormsTests.Schema, which those tests
            // share.
            Exec(solus, SqlServer.TSqlFormsTests.Schema("dbsolus.sql"));
            Exec(supervisor, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            // 123456.5 is above the clamp value, so after preparation it must read 99999.9999.
            Exec(solus, "INSERT INTO CDPRODUTOS (CODBARRA, MARGPARAM) VALUES ('789', 123456.5)");
            // ORIGEM is not inserted, so the "2" asserted below can only come from SITTRIB '260'.
            Exec(solus, "INSERT INTO CDTRIBUTACAO (CODTRIB, SITTRIB, SIMPLESNACIONAL) VALUES (1, '260', 'N')");

            Exception erro;
            // The ERP connection is passed first and the supervisor second. The out parameter
            // carries the exception when preparation fails.
            bool ok = FNC.PrepararBancoIntegracao(new DatabaseConnection("SqlServer", Server, solus, "sa", "sa"),
                new DatabaseConnection("SqlServer", Server, supervisor, "sa", "sa"), out erro);

            // The exception text becomes the assertion message, so a failure shows its cause.
            Assert.True(ok, erro?.ToString());
            // A decimal literal is used because ExecuteScalar returns a numeric column as decimal.
            Assert.Equal(99999.9999m, Scalar(solus, "SELECT MARGPARAM FROM CDPRODUTOS WHERE CODBARRA = '789'"));
            Assert.Equal("2", Scalar(solus, "SELECT ORIGEM FROM CDTRIBUTACAO WHERE CODTRIB = 1"));
        }
    }
}
