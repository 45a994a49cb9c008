/*
 * Maps a provider name, or a live DbConnection, to a DbConnectionProvider value.
 * CreateDbConnectionProvider upper-cases the name and compares it against a fixed set of labels in
 * three groups: native drivers, ODBC variants and OLE DB variants. Each label is the upper-cased
 * name of the value it returns, and anything unmatched becomes SqlServer. CreateDataConnection
 * picks one of those labels from the runtime type of a connection and runs it through
 * CreateDbConnectionProvider. It then wraps the connection, together with the resulting provider's
 * name, in a DatabaseConnection.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Draberix.Framework.Data
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly; both members are
    /// static and the class holds no state.
    /// </summary>
    class DataFactory
    {
        /// <summary>
        /// Returns the provider for a name given in any letter case, but the name must match a
        /// label whole, so a variant spelling such as "Postgres" upper-cases to POSTGRES, matches
        /// nothing and yields SqlServer.
        /// </summary>
        public static DbConnectionProvider CreateDbConnectionProvider(string provider)
        {
            // Upper-casing first is what lets "mysql", "MySql" and "MYSQL" all reach the MYSQL
            // case, which is why every label below must stay in upper case.
            provider = provider.AsString().ToUpper();
            switch (provider)
            {
                case "FIREBIRD":
                    return DbConnectionProvider.Firebird;
                case "MYSQL":
                    return DbConnectionProvider.MySql;
                case "ACCESS":
                    return DbConnectionProvider.Access;
                case "ORACLE":
                    return DbConnectionProvider.Oracle;
                case "POSTGRE":
                    return DbConnectionProvider.Postgre;
                case "SQLSERVER":
                    return DbConnectionProvider.SqlServer;
                case "INTERBASE":
                    return DbConnectionProvider.Interbase;

                #region ODBC_DBPROVIDER
                // ODBC labels are the engine name with an ODBC prefix; for example "OdbcSQLite"
                // upper-cases to ODBCSQLITE and returns OdbcSQLite.
                case "ODBCMYSQL":
                    return DbConnectionProvider.OdbcMySql;
                case "ODBCFIREBIRD":
                    return DbConnectionProvider.OdbcFirebird;
                case "ODBCACCESS":
                    return DbConnectionProvider.OdbcAccess;
                case "ODBCORACLE":
                    return DbConnectionProvider.OdbcOracle;
                case "ODBCPOSTGRE":
                    return DbConnectionProvider.OdbcPostgre;
                case "ODBCSQLSERVER":
                    return DbConnectionProvider.OdbcSqlServer;
                case "ODBCINTERBASE":
                    return DbConnectionProvider.OdbcInterbase;
                case "ODBCDB2":
                    return DbConnectionProvider.OdbcDB2;
                case "ODBCSYBASEADAPTIVE":
                    return DbConnectionProvider.OdbcSybaseAdaptive;
                case "ODBCUNIVERSE":
                    return DbConnectionProvider.OdbcUniverse;
                case "ODBCINFORMIX":
                    return DbConnectionProvider.OdbcInformix;
                case "ODBCSYBASEADVANTAGE":
                    return DbConnectionProvider.OdbcSybaseAdvantage;
                case "ODBCAS400":
                    return DbConnectionProvider.OdbcAS400;
                case "ODBCPARADOX":
                    return DbConnectionProvider.OdbcParadox;
                case "ODBCMIMERSQL":
                    return DbConnectionProvider.OdbcMimerSQL;
                case "ODBCPERVASIVE":
                    return DbConnectionProvider.OdbcPervasive;
                case "ODBCCACHE":
                    return DbConnectionProvider.OdbcCache;
                case "ODBCNETEZZADBMS":
                    return DbConnectionProvider.OdbcNetezzaDBMS;
                case "ODBCINGRES":
                    return DbConnectionProvider.OdbcIngres;
                case "ODBCSQLBASE":
                    return DbConnectionProvider.OdbcSQLBase;
                case "ODBCTERADATA":
                    return DbConnectionProvider.OdbcTeradata;
                case "ODBCVALENTINA":
                    return DbConnectionProvider.OdbcValentina;
                case "ODBCSQLITE":
                    return DbConnectionProvider.OdbcSQLite;
                case "ODBCEXCEL":
                    return DbConnectionProvider.OdbcExcel;
                case "ODBCDBFFOXPRO":
                    return DbConnectionProvider.OdbcDBFFoxPro;
                case "ODBCTEXTFILE":
                    return DbConnectionProvider.OdbcTextFile;
                case "ODBCVISUALFOXPRO":
                    return DbConnectionProvider.OdbcVisualFoxPro;
                case "ODBCZIM":
                    return DbConnectionProvider.OdbcZIM;
                #endregion

                #region OLEDB_DBPROVIDER
                // OLE DB labels follow the same pattern with an OLEDB prefix, but this group has
                // no Firebird, Cache, Ingres, MimerSQL, SQLite, Valentina or ZIM entry and adds
                // DBMarker, so a name like "OleDbSQLite" falls through to the default.
                case "OLEDBACCESS":
                    return DbConnectionProvider.OleDbAccess;
                case "OLEDBAS400":
                    return DbConnectionProvider.OleDbAS400;
                case "OLEDBDB2":
                    return DbConnectionProvider.OleDbDB2;
                case "OLEDBDBFFOXPRO":
                    return DbConnectionProvider.OleDbDBFFoxPro;
                case "OLEDBDBMARKER":
                    return DbConnectionProvider.OleDbDBMarker;
                case "OLEDBEXCEL":
                    return DbConnectionProvider.OleDbExcel;
                case "OLEDBINFORMIX":
                    return DbConnectionProvider.OleDbInformix;
                case "OLEDBINTERBASE":
                    return DbConnectionProvider.OleDbInterbase;
                case "OLEDBMYSQL":
                    return DbConnectionProvider.OleDbMySQL;
                case "OLEDBNETEZZADBMS":
                    return DbConnectionProvider.OleDbNetezzaDBMS;
                case "OLEDBORACLE":
                    return DbConnectionProvider.OleDbOracle;
                case "OLEDBPARADOX":
                    return DbConnectionProvider.OleDbParadox;
                case "OLEDBPERVASIVE":
                    return DbConnectionProvider.OleDbPervasive;
                case "OLEDBPOSTGRE":
                    return DbConnectionProvider.OleDbPostgre;
                case "OLEDBSQLBASE":
                    return DbConnectionProvider.OleDbSQLBase;
                case "OLEDBSQLSERVER":
                    return DbConnectionProvider.OleDbSqlServer;
                case "OLEDBSYBASEADAPTIVE":
                    return DbConnectionProvider.OleDbSybaseAdaptive;
                case "OLEDBSYBASEADVANTAGE":
                    return DbConnectionProvider.OleDbSybaseAdvantage;
                case "OLEDBTERADATA":
                    return DbConnectionProvider.OleDbTeradata;
                case "OLEDBTEXTFILE":
                    return DbConnectionProvider.OleDbTextFile;
                case "OLEDBUNIVERSE":
                    return DbConnectionProvider.OleDbUniverse;
                case "OLEDBVISUALFOXPRO":
                    return DbConnectionProvider.OleDbVisualFoxPro;
                #endregion
                // Unmatched names map to SqlServer instead of failing, so a misspelt provider name
                // selects SQL Server without any error; CreateDataConnection also depends on this
                // by passing an empty label for connection types it does not test.
                default:
                    return DbConnectionProvider.SqlServer;
            }
        }

        /// <summary>
        /// The ternary chain tests the runtime type in order and the first match wins; a
        /// SqlConnection matches none of the tests and reaches SqlServer through the default, and
        /// this method never produces Access, Interbase or any non-SQL-Server ODBC or OLE DB kind.
        /// </summary>
        public static DatabaseConnection CreateDataConnection(DbConnection dbcon)
        {
            // The kind follows the driver dbcon belongs to. An ODBC or OLE DB connection does not
            // name the engine behind it, so it takes the SQL Server kind of its bridge; any other
            // connection falls to the default, SqlServer.
            DbConnectionProvider provider = CreateDbConnectionProvider(
                dbcon is OdbcConnection ? "ODBCSQLSERVER" : dbcon is OleDbConnection ? "OLEDBSQLSERVER" :
                dbcon is FirebirdSql.Data.FirebirdClient.FbConnection ? "FIREBIRD" :
                dbcon is Npgsql.NpgsqlConnection ? "POSTGRE" :
                dbcon is MySql.Data.MySqlClient.MySqlConnection ? "MYSQL" :
                dbcon is Oracle.DataAccess.Client.OracleConnection ? "ORACLE" : "");
            // provider.ToString() yields the enum name, such as OleDbSqlServer, which upper-cases
            // to one of the labels above, so passing that string back through
            // CreateDbConnectionProvider gives the same value.
            DatabaseConnection conn = new DatabaseConnection(provider.ToString(), dbcon);
            return conn;
        }
    }
}
