/*
 * Checks the logging and exception-handling paths by where their output lands: LogWriter sends one
 * error entry to a fresh text-log folder and to a database table, and ExceptionHandler, once its
 * policies are added and its settings point at a folder, writes a caught exception to the text
 * log. Each test gets its own folder from NewDirectory, so Single() can expect exactly one file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Xunit;

namespace Enterprise.Tests.Framework
{
    public class LogHandlingTests
    {
        private static string NewDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "draberix_log_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// One error entry through LogWriter reaches the text file and the sys_event_log table
        /// (T-SQL, so on the SQL Server stand-in), which the listener creates on first use.
        /// </summary>
        [Fact]
        public void LogWriterWritesTextFileAndDatabase()
        {
            string dir = NewDirectory();
            // A random eight-character suffix gives each run its own database name.
            DatabaseConnection db = new DatabaseConnection("SqlServer", "127.0.0.1", "fwlog_" + Guid.NewGuid().ToString("N").Substring(0, 8), "sa", "sa");
            // Only the id control table is created here; sys_event_log is left to the listener.
            db.ExecuteNonQuery("CREATE TABLE SYS_TABLE_CONTROL (TABLE_NAME VARCHAR(100) NOT NULL, CURRENT_ID BIGINT)");

            LogWriter writer = new LogWriter(db);
            writer.Settings.LOG_EVENT_FILE_DIRECTORY = dir;
            AssemblyLogEntry entry = new AssemblyLogEntry(Assembly.GetExecutingAssembly(), MethodBase.GetCurrentMethod());
            entry.Severity = TraceLogEventType.Error;
            entry.Category = "Teste";
            entry.Message = "Falha ao gravar venda 17";
            writer.Write(entry, true, true, false, false);

            string file = Directory.GetFiles(dir).Single();
            Assert.Contains("Falha ao gravar venda 17", File.ReadAllText(file));
            DataTable rows = db.GetDataTable("select event_log_id, severity, message from sys_event_log");
            Assert.Equal(1, rows.Rows.Count);
            // The message column holds the entry's Message text exactly as given.
            Assert.Equal("Falha ao gravar venda 17", rows.Rows[0]["message"]);
        }

        /// <summary>
        /// ExceptionHandler with the Draberix policies writes the handled exception to the text log.
        /// </summary>
        [Fact]
        public void ExceptionHandlerWritesTheEntry()
        {
            string dir = NewDirectory();
            ExceptionHandler handler = new ExceptionHandler();
            // The policies are added first, with only text-file output switched on; the settings
            // below then pick the Base policy, the folder and the entry assembly.
            handler.AddDraberixHandlerPolicies(new HandlerOutput { WriteInTextFile = true }, null);
            handler.Settings.POLICY = "Base";
            handler.Settings.LOG_FILE_DIRECTORY = dir;
            handler.Settings.ENTRY_ASSEMBLY = Assembly.GetExecutingAssembly();

            try
            {
                throw new InvalidOperationException("Caixa fechado");
            }
            catch (Exception ex)
            {
                handler.Handle(ex);
            }

            string file = Directory.GetFiles(dir).Single();
            Assert.Contains("Caixa fechado", File.ReadAllText(file));
        }
    }
}
