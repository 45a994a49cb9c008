// Stand-in for MySqlBackup.NET (MySqlBackup, ExportInfo, ImportInfo) on MySql.Data. Export writes
// each table's CREATE TABLE and its rows as INSERT statements to ExportInfo.FileName; Import runs
// ImportInfo.FileName as a script against ImportInfo's target database.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace MySql.Data.MySqlClient
{
    public class ExportInformations
    {
        public string FileName { get; set; }
    }

    public class ImportInformations
    {
        public string FileName { get; set; }
        public string TargetDatabase { get; private set; }

        public void SetTargetDatabase(string targetDatabase)
        {
            TargetDatabase = targetDatabase;
        }
    }

    public class MySqlBackup
    {
        private readonly MySqlConnection connection;

        public MySqlBackup(string connectionString)
            : this(new MySqlConnection(connectionString))
        {
        }

        public MySqlBackup(MySqlConnection connection)
        {
            this.connection = connection;
            ExportInfo = new ExportInformations();
            ImportInfo = new ImportInformations();
        }

        public ExportInformations ExportInfo { get; private set; }
        public ImportInformations ImportInfo { get; private set; }

        public void Export()
        {
            bool wasOpen = connection.State == ConnectionState.Open;
            if (!wasOpen) connection.Open();
            try
            {
                StringBuilder sql = new StringBuilder();
                List<string> tables = new List<string>();
                // Only base tables and their rows are dumped here, while MySqlBackup.NET also
                // exports views, stored routines, events and triggers by default.
                using (MySqlCommand cmd = new MySqlCommand("SHOW FULL TABLES WHERE Table_type = 'BASE TABLE'", connection))
                using (MySqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read()) tables.Add(reader.GetString(0));

                foreach (string table in tables)
                {
                    using (MySqlCommand cmd = new MySqlCommand("SHOW CREATE TABLE `" + table + "`", connection))
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                        if (reader.Read())
                            sql.AppendLine("DROP TABLE IF EXISTS `" + table + "`;").AppendLine(reader.GetString(1) + ";");

                    using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM `" + table + "`", connection))
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            string[] values = new string[reader.FieldCount];
                            for (int i = 0; i < reader.FieldCount; i++)
                                values[i] = ToLiteral(reader.GetValue(i));
                            // Each row becomes its own INSERT statement here, while
                            // MySqlBackup.NET by default groups many rows into one multi-row
                            // INSERT.
                            sql.AppendLine("INSERT INTO `" + table + "` VALUES (" + string.Join(",", values) + ");");
                        }
                }
                File.WriteAllText(ExportInfo.FileName, sql.ToString(), Encoding.UTF8);
            }
            finally
            {
                if (!wasOpen) connection.Close();
            }
        }

        public void Import()
        {
            bool wasOpen = connection.State == ConnectionState.Open;
            if (!wasOpen) connection.Open();
            try
            {
                if (!string.IsNullOrEmpty(ImportInfo.TargetDatabase))
                {
                    using (MySqlCommand cmd = new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + ImportInfo.TargetDatabase.Replace("`", "``") + "`", connection))
                        cmd.ExecuteNonQuery();
                    connection.ChangeDatabase(ImportInfo.TargetDatabase);
                }
                new MySqlScript(connection, File.ReadAllText(ImportInfo.FileName, Encoding.UTF8)).Execute();
            }
            finally
            {
                if (!wasOpen) connection.Close();
            }
        }

        private static string ToLiteral(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            if (value is byte[]) return "0x" + BitConverter.ToString((byte[])value).Replace("-", "");
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is IFormattable && !(value is string)) return ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            return "'" + MySqlHelper.EscapeString(value.ToString()) + "'";
        }
    }
}
