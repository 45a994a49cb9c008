/*
 * Writes log entries as rows of a database table named sys_event_log, through the connection held
 * in _db. WriteLog first passes the entry through the inherited GetNewestLogEntry repeat filter.
 * It then calls CreateTable, which makes the table when a probe query yields no result table. Next
 * it asks the connection for a new id and runs a parameterized insert. TryWriteLog wraps WriteLog
 * and turns any exception into false. The connection comes from the two-argument constructor or
 * from Db; with the one-argument constructor it stays null until Db is assigned, yet WriteLog uses
 * it for the command, the table check and the id.
 */
using System;
using System.Text;
using Draberix.Framework.IO;
using System.Diagnostics;
using System.Data;
using Draberix.Framework.Core;
using Draberix.Framework.Data;

namespace Draberix.Framework.Log.TraceListeners
{
    public class DataTraceListener : TraceListener
    {
        /// <summary>
        /// Atributo privado que representa a conexão com o banco de dados, que o objeto irá trabalhar.
        /// </summary>
        private IBaseConnection _db = null;

        /// <summary>
	    /// Gets or sets the database connection to use for the Trace
	    /// </summary>
        public IBaseConnection Db
        {
            get
            {
                return _db;
            }
            set
            {
                _db = value;
            }
        }

        /// <summary>
        /// Construtor de carga utilizado, para inicializar os valores, na classe 
        /// TraceSource.
        /// </summary>
        /// <param name="settings">Configurações para criação do log, de acordo com o web.config.</param>
        public DataTraceListener(Properties.LoggingSetting settings, IBaseConnection conn)
            : base(settings)
        {
            _db = conn;
        }

        /// <summary>
        /// Construtor de carga utilizado, para inicializar os valores, na classe 
        /// TraceSource.
        /// </summary>
        /// <param name="settings">Configurações para criação do log, de acordo com o web.config.</param>
        public DataTraceListener(Properties.LoggingSetting settings)
            : base(settings)
        {

        }

        /// <summary>
        /// Inserts one row per accepted entry. Failures from the table check, the id, the cast or
        /// the insert all end in the catch below and leave as TraceSourceException.
        /// </summary>
        public void WriteLog(AssemblyLogEntry logEntry)
        {
            try
            {
                DatabaseCommand command = new DatabaseCommand(_db);
                // Null comes back for a null entry or for an entry equal to the last accepted one
                // within TIMEOUT_ON_WRITE_LAST_EQUAL milliseconds. For example, with 5000, an
                // entry accepted at 10:00:00 makes an equal one at 10:00:03 be dropped. A dropped
                // entry does not move the stored time, so repeats cannot stretch the window. An
                // accepted entry is recorded as last before the insert runs, so a failed write
                // still blocks an equal retry inside the window.
                AssemblyLogEntry newLog = this.GetNewestLogEntry(logEntry);
                if (newLog != null)
                {
                    // verifica e cria a tabela do log, caso não exista
                    this.CreateTable();

                    // gera o id do evento caso a conexão possa
                    long idEvent = ((DatabaseConnection)_db).GenerateID("sys_event_log", "event_log_id");

                    // The column list and the values list must stay in the same order, 25 columns
                    // against 25 values. user_id is left out, so it stays NULL.
                    StringBuilder builder = new StringBuilder();
                    string commandInsert = null;
                    builder.Append(" insert into sys_event_log (");
                    builder.Append("company_id, ");
                    builder.Append("event_log_id, ");
                    builder.Append("severity, ");
                    builder.Append("source_name, ");
                    builder.Append("source_location, ");
                    builder.Append("source_class_name, ");
                    builder.Append("source_method_name, ");
                    builder.Append("source_version, ");
                    builder.Append("source_timestamp,");
                    builder.Append("category, ");
                    builder.Append("insert_datetime, ");
                    builder.Append("update_datetime, ");

                    builder.Append("entry_name, ");
                    builder.Append("entry_location, ");
                    builder.Append("entry_version, ");
                    builder.Append("entry_timestamp,");

                    builder.Append("message, ");
                    builder.Append("stack_site, ");
                    builder.Append("stack_trace, ");
                    builder.Append("machine_name, ");
                    builder.Append("machine_user, ");
                    builder.Append("process_id, ");
                    builder.Append("process_name, ");
                    builder.Append("thread_id, ");
                    builder.Append("thread_name ");
                    builder.Append(" ) values (");
                    // company_id is the literal 1, so every row gets company 1 and the key
                    // (company_id, event_log_id) depends only on the generated id.
                    builder.Append("1, ");
                    builder.Append("@event_log_id, ");
                    builder.Append("@severity, ");
                    builder.Append("@source_name, ");
                    builder.Append("@source_location, ");
                    builder.Append("@source_class_name, ");
                    builder.Append("@source_method_name, ");
                    builder.Append("@source_version, ");
                    builder.Append("@source_timestamp,");
                    builder.Append("@category, ");
                    builder.Append("@insert_datetime, ");
                    builder.Append("@update_datetime, ");

                    builder.Append("@entry_name, ");
                    builder.Append("@entry_location, ");
                    builder.Append("@entry_version, ");
                    builder.Append("@entry_timestamp,");

                    builder.Append("@message, ");
                    builder.Append("@stack_site, ");
                    builder.Append("@stack_trace, ");
                    builder.Append("@machine_name, ");
                    builder.Append("@machine_user, ");
                    builder.Append("@process_id, ");
                    builder.Append("@process_name, ");
                    builder.Append("@thread_id, ");
                    builder.Append("@thread_name ");
                    builder.Append(" )");
                    commandInsert = builder.ToString();

                    // Each of the 24 placeholders gets a value below, keyed by its name without
                    // the leading @.
                    command.CommandText = commandInsert;
                    command.Parameters["event_log_id"] = idEvent;
                    command.Parameters["source_name"] = logEntry.SourceName;
                    command.Parameters["source_class_name"] = logEntry.SourceClassName;
                    command.Parameters["source_method_name"] = logEntry.SourceMethodName;
                    command.Parameters["source_location"] = logEntry.SourceLocation;
                    command.Parameters["source_version"] = logEntry.SourceVersion;
                    // The timestamps are converted to DateTime to match the datetime columns
                    // created in CreateTable.
                    command.Parameters["source_timestamp"] = logEntry.SourceTimestamp.ConvertTo<DateTime>();

                    command.Parameters["entry_name"] = logEntry.EntryName;
                    command.Parameters["entry_location"] = logEntry.EntryLocation;
                    command.Parameters["entry_version"] = logEntry.EntryVersion;
                    command.Parameters["entry_timestamp"] = logEntry.EntryTimestamp.ConvertTo<DateTime>();

                    command.Parameters["category"] = logEntry.Category;
                    // Severity is stored as its text form, which has to fit varchar(20).
                    command.Parameters["severity"] = logEntry.Severity.AsString();
                    // Both insert_datetime and update_datetime take the entry's own date, not the
                    // time of the write.
                    command.Parameters["insert_datetime"] = logEntry.Date;
                    command.Parameters["update_datetime"] = logEntry.Date;

                    command.Parameters["message"] = logEntry.Message;
                    command.Parameters["stack_site"] = logEntry.StackSite;
                    command.Parameters["stack_trace"] = logEntry.StackTrace;
                    command.Parameters["machine_name"] = logEntry.MachineName;
                    command.Parameters["machine_user"] = logEntry.MachineUser;
                    command.Parameters["process_id"] = logEntry.ProcessId;
                    command.Parameters["process_name"] = logEntry.ProcessName;
                    command.Parameters["thread_id"] = logEntry.ThreadId;
                    command.Parameters["thread_name"] = logEntry.ThreadName;

                    int intCountOfRows = command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from CreateTable are already TraceSourceException and get wrapped
                // once more here.
                throw new TraceSourceException(ex);
            }
        }

        /// <summary>
        /// Gera log, armazenando-o na base de dados.
        /// </summary>
        /// <param name="logEntry">Informações do log ocorrido.</param>
        /// <returns>Retorna verdadeiro caso a operação seja efetuada, falso caso contrário.</returns>
        public bool TryWriteLog(AssemblyLogEntry logEntry)
        {
            // When the repeat filter drops an entry, WriteLog returns normally, so this still
            // returns true. On failure the exception and its reason are discarded.
            try
            {
                this.WriteLog(logEntry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Cria tabela para utilização do log, caso essa ainda não exista.
        /// </summary>
        private void CreateTable()
        {
            // Makes sure sys_event_log exists. The probe and the statement use SQL Server syntax:
            // top(1) and varchar(max).
            DataSet dsTest;
            DatabaseCommand command;

            try
            {
                // verifica se a tabela existe, caso contrário, cria
                dsTest = new DataSet();
                command = new DatabaseCommand(_db);

                // Any error from the probe, such as a missing table, is swallowed so that dsTest
                // stays empty.
                try
                {
                    _db.Fill(dsTest, "select top(1) 1 from sys_event_log");
                }
                catch (Exception)
                {
                }

                // No result table is read as "table absent". The check relies on Fill adding a
                // table to dsTest whenever the query succeeds, even with no rows. If the probe
                // failed for another reason, the CREATE TABLE below runs and its own error
                // surfaces.
                if (dsTest.Tables.Count == 0)
                {
                    // a tabela não existe, então vamos criá-la
                    StringBuilder builder = new StringBuilder();
                    // The NOT NULL columns (severity, source_name, source_class_name,
                    // source_method_name, category, entry_name and both datetimes) make the insert
                    // fail for entries lacking those values. Text longer than a column's width
                    // also fails.
                    builder.Append("CREATE TABLE sys_event_log (");
                    builder.Append("event_log_id bigint NOT NULL,");
                    builder.Append("company_id int NOT NULL,");
                    builder.Append("user_id int NULL,");
                    builder.Append("severity varchar(20) NOT NULL,");
                    builder.Append("source_name varchar(80) NOT NULL,");
                    builder.Append("source_class_name varchar(80) NOT NULL,");
                    builder.Append("source_method_name varchar(80) NOT NULL,");
                    builder.Append("source_location varchar(200) NULL,");
                    builder.Append("source_version varchar(40) NULL,");
                    builder.Append("source_timestamp datetime NULL,");
                    builder.Append("category varchar(80) NOT NULL,");
                    builder.Append("entry_name varchar(80) NOT NULL,");
                    builder.Append("entry_location varchar(200) NULL,");
                    builder.Append("entry_version varchar(40) NULL,");
                    builder.Append("entry_timestamp datetime NULL,");
                    builder.Append("message varchar(max) NULL,");
                    builder.Append("stack_site varchar(250) NULL,");
                    builder.Append("stack_trace varchar(max) NULL,");
                    builder.Append("machine_name varchar(60) NULL,");
                    builder.Append("machine_user varchar(60) NULL,");
                    builder.Append("process_id integer NULL,");
                    builder.Append("process_name varchar(80) NULL,");
                    builder.Append("thread_id integer NULL,");
                    builder.Append("thread_name varchar(80) NULL,");
                    builder.Append("insert_datetime datetime NOT NULL,");
                    builder.Append("update_datetime datetime NOT NULL,");
                    builder.Append("constraint pk_sys_event_log primary key (company_id, event_log_id))");

                    string strCommandCreateTable = builder.ToString();
                    // agora o comando para criar a tabela
                    command.ExecuteNonQuery(strCommandCreateTable);
                }
            }
            catch (Exception ex2)
            {
                // Both the creation error and a failure to build the command are wrapped here.
                throw new TraceSourceException(ex2);
            }
        }
    }
}
