/*
 * Lists the database access routes a connection can target, with no explicit numbers. Seven native
 * entries come first, then twenty-eight ODBC entries, then twenty-two OLE DB entries.
 * IBaseConnection.Provider reports one of these values.
 */
using System;

namespace Draberix.Framework.Data
{
    [Serializable]
    public enum DbConnectionProvider
    {
        /// <summary>
        /// Values are implicit and start at 0, so Firebird is also default(DbConnectionProvider).
        /// Inserting a member shifts every later value; for example, Firebird is 0 and SqlServer is
        /// 5 today.
        /// </summary>
        Firebird,
        MySql,
        Access,
        Oracle,
        Postgre,
        SqlServer,
        Interbase,
        OdbcMySql,
        OdbcFirebird,
        OdbcAccess,
        OdbcOracle,
        OdbcPostgre,
        OdbcSqlServer,
        OdbcInterbase,
        OdbcDB2,
        OdbcSybaseAdaptive,
        OdbcUniverse,
        OdbcInformix,
        OdbcSybaseAdvantage,
        OdbcAS400,
        OdbcParadox,
        OdbcMimerSQL,
        OdbcPervasive,
        OdbcCache,
        OdbcNetezzaDBMS,
        OdbcIngres,
        OdbcSQLBase,
        OdbcTeradata,
        OdbcValentina,
        OdbcSQLite,
        OdbcExcel,
        OdbcDBFFoxPro,
        OdbcTextFile,
        OdbcVisualFoxPro,
        OdbcZIM,
        OleDbAccess,
        OleDbAS400,
        OleDbDB2,
        OleDbDBFFoxPro,
        OleDbDBMarker,
        OleDbExcel,
        OleDbInformix,
        OleDbInterbase,
        OleDbMySQL,
        OleDbNetezzaDBMS,
        OleDbOracle,
        OleDbParadox,
        OleDbPervasive,
        OleDbPostgre,
        OleDbSQLBase,
        OleDbSqlServer,
        OleDbSybaseAdaptive,
        OleDbSybaseAdvantage,
        OleDbTeradata,
        OleDbTextFile,
        OleDbUniverse,
        OleDbVisualFoxPro
    }
}
