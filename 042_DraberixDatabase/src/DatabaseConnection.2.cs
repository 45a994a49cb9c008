/*
 * Wraps one Base subclass chosen by database type and forwards queries, modifications and SQL
 * fragment helpers to it. Each constructor, except a parameterless one whose Param is aborted,
 * goes through Connect. Connect builds the subclass from either an existing IDbConnection or the
 * database, server, user and password, tries to open it, and then records the parameters it used.
 * RecreateDb rebuilds from those records, and FindDbIntegracao and FindDbSupervisorPdv reuse them
 * to open a second connection to another database on the same server. ShowTables caches the table
 * list that TableExists checks before it asks the database again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draberix.Database.Connection;
using System.Data;
using System.Threading;
using Draberix.Params;
using Draberix.Serialization;
using Draberix.Class;

namespace Draberix.Database
{
    [Serializable]
    public class DatabaseConnection
    {
        /// <summary>
        /// Stays null when the parameterless constructor ends with oParam.Aborted true, and then
        /// every forwarding member throws.
        /// </summary>
        private Base _db;

        string _LastBase;
        string _LastDatabase;
        string _LastServerName;
        string _LastUser;
        string _LastPwd;

        /// <summary>
        /// Cache filled by ShowTables; while it is null, the lookup in TableInTables throws and its
        /// catch reports no match.
        /// </summary>
        string[] _Tables;

        /// <summary>
        /// Closes and disposes the wrapped connection and clears Conn, so Status reports
        /// Disconnected afterwards.
        /// </summary>
        public void Dispose()
        {
            _db.Conn.Close();
            _db.Conn.Dispose();
            _db.Conn = null;
        }

        private enmTypeDatabase _LastDb = enmTypeDatabase.Interbase;
        /// <summary>
        /// Default password for an empty Password entry in the parameter file and for Connect calls
        /// that pass none.
        /// </summary>
        private const string senhaBanco = "CHANGE_ME";

        /// <summary>
        /// Reads Base, Path, Server, User and Password from db.param.xml in the application folder.
        /// It builds a new Param on each pass while oParam.Save() returns true, so the values from
        /// the last pass are the ones used. An empty password becomes the default.
        /// </summary>
        public DatabaseConnection()
        {
            Param oParam = null;
            string strDBType = "";
            string strPath = "";
            string strServerName = "";
            string strUser = "";
            string strPassword = "";

            do
            {
                oParam = new Param(Application.StartupPath + "\\db.param.xml", SerializeFormats.Xml, true);
                strDBType = ((ConvertValue)oParam.Key("Base", "")).ToString();
                strPath = ((ConvertValue)oParam.Key("Path", "")).ToString();
                strServerName = ((ConvertValue)oParam.Key("Server", "")).ToString();
                strUser = ((ConvertValue)oParam.Key("User", "")).ToString();
                strPassword = ((ConvertValue)oParam.Key("Password", "")).ToString();

                if (String.IsNullOrEmpty(strPassword))
                {
                    strPassword = senhaBanco;
                }
            } while (oParam.Save());

            // No connection is made when the Param reports Aborted, which leaves _db null.
            if (!oParam.Aborted)
            {
                Connect(GetTypeDatabase(strDBType), null, strPath, strServerName, strUser, strPassword);
            }
        }

        public DatabaseConnection(enmTypeDatabase aTypeDatabase, string aDatabase, string aServerName)
        {
            // Passing null as the password makes Connect use the default.
            Connect(aTypeDatabase, null, aDatabase, aServerName, "", null);
        }

        public DatabaseConnection(string aTypeDatabase, string aDatabase, string aServerName, string oUser)
        {
            Connect(GetTypeDatabase(aTypeDatabase), null, aDatabase, aServerName, oUser, null);
        }

        /// <summary>
        /// Also stores the password process-wide through Base.setPwdDb, so every later connection
        /// reads it, including those of other DatabaseConnection instances.
        /// </summary>
        public DatabaseConnection(string aTypeDatabase, string aDatabase, string aServerName, string oUser, string aPassword)
        {
            Base.setPwdDb(aPassword);
            Connect(GetTypeDatabase(aTypeDatabase), null, aDatabase, aServerName, oUser, aPassword);
        }

        public DatabaseConnection(string aTypeDatabase, string aDatabase, string aServerName)
        {
            Connect(GetTypeDatabase(aTypeDatabase), null, aDatabase, aServerName, "", null);
        }

        public DatabaseConnection(enmTypeDatabase aTypeDatabase, IDbConnection aConn)
        {
            Connect(aTypeDatabase, aConn, "", "", "", null);
        }

        public DatabaseConnection(string aTypeDatabase, IDbConnection aConn)
        {
            Connect(GetTypeDatabase(aTypeDatabase), aConn, "", "", "", null);
        }

        /// <summary>
        /// Matching is case-insensitive on one-letter codes and full names, e.g. "s" and
        /// "SqlServer" both give SqlServer. Any unlisted text falls to the same value as "O", and a
        /// null argument throws on ToUpper.
        /// </summary>
        private enmTypeDatabase GetTypeDatabase(string aTypeDatabase)
        {
            switch (aTypeDatabase.ToUpper())
            {
                case "I":
                case "F":
                case "INTERBASE":
                case "FIREBIRD":
                    return enmTypeDatabase.Interbase;
                case "A":
                case "ACCESS":
                    return enmTypeDatabase.Access;
                case "P":
                case "POSTGRES":
                    return enmTypeDatabase.Postgres;
                case "O":
                case "ORA":
                case "ORACLE":
                    return enmTypeDatabase.Oracle;
                case "D":
                case "ODBC":
                    return enmTypeDatabase.Odbc;
                case "L":
                case "OLE":
                case "OLEDB":
                    return enmTypeDatabase.OleDb;
                case "S":
                case "SQL":
                case "SQLSERVER":
                    return enmTypeDatabase.SqlServer;
                case "M":
                case "MY":
                case "MYSQL":
                    return enmTypeDatabase.MySql;
                default:
                    return enmTypeDatabase.Oracle;
            }
        }

        /// <summary>
        /// With aConn, the type only picks the subclass, which wraps that connection. Without it,
        /// an empty password becomes the default and the subclass builds its own connection from
        /// the remaining arguments. Among those branches, only SqlServer, the one for "O" and the
        /// default branch are passed oPwd.
        /// </summary>
        private void Connect(enmTypeDatabase aTypeDatabase, IDbConnection aConn, string aDatabase, string aServerName, string oUser, string oPwd)
        {
            if (aConn != null)
            {
                switch (aTypeDatabase)
                {
                    case enmTypeDatabase.Oracle:
                        _db = new Oracle(aConn);
                        break;
                    case enmTypeDatabase.Interbase:
                        _db = new Interbase(aConn);
                        break;
                    case enmTypeDatabase.Odbc:
                        _db = new Odbc(aConn);
                        break;
                    case enmTypeDatabase.OleDb:
                        _db = new OleDb(aConn);
                        break;
                    case enmTypeDatabase.SqlServer:
                        _db = new SqlServer(aConn);
                        break;
                    case enmTypeDatabase.Access:
                        _db = new Access(aConn);
                        break;
                    case enmTypeDatabase.Postgres:
                        _db = new Postgres(aConn);
                        break;
                    case enmTypeDatabase.MySql:
                        _db = new Mysql(aConn);
                        break;
                    default:
                        _db = new Oracle(aConn);
                        break;
                }
            }
            else
            {
                if (String.IsNullOrEmpty(oPwd))
                {
                    oPwd = senhaBanco;
                }

                switch (aTypeDatabase)
                {
                    case enmTypeDatabase.Oracle:
                        _db = new Oracle(aDatabase, aServerName, oUser, oPwd);
                        break;
                    case enmTypeDatabase.Interbase:
                        _db = new Interbase(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.Odbc:
                        _db = new Odbc(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.OleDb:
                        _db = new OleDb(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.SqlServer:
                        _db = new SqlServer(aDatabase, aServerName, oUser, oPwd);
                        break;
                    case enmTypeDatabase.Access:
                        _db = new Access(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.Postgres:
                        _db = new Postgres(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.MySql:
                        _db = new Mysql(aDatabase, aServerName, oUser);
                        break;
                    default:
                        _db = new Oracle(aDatabase, aServerName, oUser, oPwd);
                        break;
                }
            }

            // Runs before the parameters are recorded; even when every attempt fails and Conn is
            // cleared, the parameters are still stored, so RecreateDb can try again.
            TestarConectividade();

            // The enum name, e.g. SqlServer or OleDb, upper-cases to a name that GetTypeDatabase
            // accepts, so passing ConnectionParams[0] back into a constructor selects the same
            // type.
            _LastBase = aTypeDatabase.ToString();
            _LastDatabase = aDatabase;
            _LastServerName = aServerName;
            _LastDb = aTypeDatabase;
            _LastUser = oUser;
            _LastPwd = oPwd;
        }

        /// <summary>
        /// Passes the saved password, so the rebuilt connection reuses _LastPwd.
        /// </summary>
        public void RecreateDb()
        {
            Connect(_LastDb, null, _LastDatabase, _LastServerName, _LastUser, _LastPwd);
        }

        /// <summary>
        /// Tries OpenDatabase up to three times and sleeps 3 seconds after each failure, so an
        /// unreachable server blocks the caller about 9 seconds before Conn is cleared. A success
        /// closes the connection again, and later calls reopen it. For SqlServer, the first failure
        /// already clears Conn, so the later attempts fail at once but still sleep.
        /// </summary>
        private void TestarConectividade()
        {
            bool bConectado = false;
            int nTentativa = 0;

            while (bConectado == false)
            {
                if (nTentativa >= 3)
                {
                    _db.Conn = null;
                    break;
                }
                bConectado = _db.OpenDatabase();
                if (bConectado == false)
                {
                    nTentativa = nTentativa + 1;
                    Thread.Sleep(3000);
                }
            }
            if (bConectado)
            {
                _db.CloseDatabase();
            }
        }

        /// <summary>
        /// Wraps the text from AsString in a ConvertValue so callers choose the conversion, as the
        /// Find methods do with ToInt.
        /// </summary>
        public ConvertValue SQL(string Sql)
        {
            return new ConvertValue(_db.AsString(Sql));
        }

        /// <summary>
        /// Reads the flag left by the last AsString or AsDataset call on the wrapped connection.
        /// </summary>
        public bool ErrorInSql
        {
            get
            {
                return _db.ErrorInSql;
            }
        }

        /// <summary>
        /// Odbc and OleDb rethrow fill errors here, while Interbase and SqlServer return an empty
        /// DataSet and set ErrorInSql.
        /// </summary>
        public DataSet AsDataset(string sql)
        {
            return _db.AsDataset(sql);
        }

        public DataSet AsDataset(string sql, string table)
        {
            return _db.AsDataset(sql, table);
        }

        public DataSet AsDataset(string sql, int rows)
        {
            return _db.AsDataset(sql, rows);
        }

        public DateTime DateTimeServer()
        {
            return _db.DateTimeServer();
        }

        /// <summary>
        /// Returns the subclass result; SqlServer lets command errors through, while the others
        /// report them through DataBaseLog.
        /// </summary>
        public bool ToModify(string sql)
        {
            return _db.ToModify(sql);
        }

        public string LoadConnectionString()
        {
            return _db.LoadConnectionString();
        }

        /// <summary>
        /// Refreshes the cache that TableExists reads, as well as returning the list.
        /// </summary>
        public string[] ShowTables()
        {
            _Tables = _db.ShowTables();
            return _Tables;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the cached names.
        /// </summary>
        private bool TableInTables(string TableName)
        {
            try
            {
                for (int i = 0; i < _Tables.Length; i++)
                {
                    if (TableName == _Tables[i])
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the cache first and queries only on a miss, so a table created after the last
        /// ShowTables is still found, while a dropped one keeps matching until the cache is
        /// refreshed.
        /// </summary>
        public bool TableExists(string TableName)
        {
            try
            {
                if (TableInTables(TableName))
                {
                    return true;
                }

                ShowTables();
                if (TableInTables(TableName))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public string getDbDateField(string dtField)
        {
            return _db.getDateField(dtField);
        }

        public string getDbDateValue(enmTypeDateField dtType, DateTime dtValue)
        {
            return _db.getDateValue(dtType, dtValue);
        }

        public string getFieldJoin(string[] Fields, string AliasName)
        {
            return this._db.getFieldJoin(Fields, AliasName);
        }

        public string getDateTimeConcatenado(string Date, string Time)
        {
            return this._db.getDateTimeConcatenado(Date, Time);
        }

        public string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
        {
            return this._db.getSqlLimitandoRegistros(sqlSelect, quantidadeLinhas);
        }

        public string[] getSqlExtracaoDiaMesAno(string data)
        {
            return this._db.getSqlExtracaoDiaMesAno(data);
        }

        public string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno)
        {
            return this._db.getSqlExtracaoDiaMesAno(dataParaDia, dataParaMes, dataParaAno);
        }

        public int GetNextIdFromTable(string tableName, string columnName)
        {
            return this._db.GetNextIdFromTable(tableName, columnName);
        }

        public bool Backup(string DirBackup)
        {
            return _db.Backup(DirBackup);
        }

        public bool Restore(string BackupFile)
        {
            return _db.Restore(BackupFile);
        }

        /// <summary>
        /// ServerName, Database and BaseType return the values recorded by the last Connect and are
        /// not read back from the connection.
        /// </summary>
        public string ServerName
        {
            get
            {
                return _LastServerName;
            }
        }

        public string Database
        {
            get
            {
                return _LastDatabase;
            }
        }

        /// <summary>
        /// The enum name chosen by Connect, e.g. SqlServer, not the text given to the constructor.
        /// </summary>
        public string BaseType
        {
            get
            {
                return _LastBase;
            }
        }

        public string LastSql
        {
            get
            {
                return _db.LastSql;
            }
        }

        public string LastError
        {
            get
            {
                return _db.LastError;
            }
        }

        /// <summary>
        /// Obtém a conexão com o banco de dados.
        /// </summary>
        public IDbConnection Conn
        {
            get
            {
                return _db.Conn;
            }
        }

        /// <summary>
        /// Connected only means a connection object exists, not that it is open; after all three
        /// test opens fail, Conn is null and this reports Disconnected.
        /// </summary>
        public enmDatabaseStatus Status
        {
            get
            {
                return _db != null && _db.Conn != null ? enmDatabaseStatus.Connected : enmDatabaseStatus.Disconnected;
            }
        }

        /// <summary>
        /// The order is type name, database, server, user, password; the Find methods pass indexes
        /// 0, 2, 3 and 4 together with a new database name.
        /// </summary>
        public string[] ConnectionParams
        {
            get
            {
                return new string[] { _LastBase, _LastDatabase, _LastServerName, _LastUser, _LastPwd };
            }
        }

        /// <summary>
        /// Monta uma conecção com o banco de dados que guarda os dados de integração
        /// </summary>
        /// <returns>DatabaseConnection</returns>
        public DatabaseConnection FindDbIntegracao()
        {
            DatabaseConnection bdIntegracao = null;
            try
            {
                #region Obtém a lista de bancos de dados que possuem esquema de CLOUD
                // The search is written against sys.databases, a SQL Server catalog view; LIKE
                // '%cloud%' matches any name containing that text.
                String sql = "select name from sys.databases where name like '%cloud%'";
                DataSet banco = AsDataset(sql);
                List<String> listaBanco = new List<String>();
                if (banco != null)
                {
                    foreach (DataTable tabela in banco.Tables)
                    {
                        foreach (DataRow linha in tabela.Rows)
                        {
                            String bancoDados = ConvertValue.ToString(linha["name"]);
                            listaBanco.Add(bancoDados);
                        }
                    }
                }
                #endregion

                #region Verifica dentro da lista de bancos de dados aquele que é utilizado para integração com a base atual
                String bancoIntegrador = String.Empty;
                foreach (String banco1 in listaBanco)
                {
                    // Brackets the name and doubles any ], e.g. a]b becomes [a]]b], so it is read
                    // as one identifier when spliced into the queries below.
                    String bancoSeguro = "[" + banco1.Replace("]", "]]") + "]";

                    #region Verifica se o banco possui a tabela de configuração da integração
                    sql = "select count(*) as achou from " + bancoSeguro + ".sys.tables where name = 'param_integrador'";
                    #endregion

                    #region Verifica se a chave de configuração informada na Tabela do integrador esta de acordo com o banco de dados atual
                    // Compares nome_bd_externo with the current database name, lower-cased and
                    // with single quotes doubled; the db..table form uses that database's default
                    // schema.
                    String sqlAchaDb = "select count(*) as achou from " + bancoSeguro + "..param_integrador where nome_bd_externo = '" + _db.Database.ToLower().Replace("'", "''") + "'";
                    #endregion

                    // The table check runs first, so the lookup query only touches databases that
                    // have param_integrador; the first database that passes both checks is used.
                    if (SQL(sql).ToInt() > 0)
                    {
                        if (SQL(sqlAchaDb).ToInt() > 0)
                        {
                            bancoIntegrador = banco1;
                            break;
                        }
                    }
                }
                #endregion

                if (!String.IsNullOrEmpty(bancoIntegrador))
                {
                    // The new connection reuses this one's type, server, user and password, and
                    // its constructor runs the open test and calls setPwdDb with that password.
                    bdIntegracao = new DatabaseConnection(ConnectionParams[0], bancoIntegrador, ConnectionParams[2], ConnectionParams[3], ConnectionParams[4]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Null when no database qualified.
            return bdIntegracao;
        }
        
        /// <summary>
        /// Monta uma conecção com o banco de dados que guarda os dados de integração
        /// </summary>
        /// <returns>DatabaseConnection</returns>
        public DatabaseConnection FindDbSupervisorPdv()
        {
            DatabaseConnection bdIntegracao = null;
            try
            {
                #region Obtém a lista de bancos de dados que possuem esquema de supervisor_pdv
                // Same search as FindDbIntegracao, but over names containing supervisor_pdv; in
                // LIKE, the _ characters also match any single character.
                String sql = "select name from sys.databases where name like '%supervisor_pdv%'";
                DataSet baseSupervisor = AsDataset(sql);
                List<String> listaBanco = new List<String>();
                if (baseSupervisor != null)
                {
                    foreach (DataTable tabela in baseSupervisor.Tables)
                    {
                        foreach (DataRow linha in tabela.Rows)
                        {
                            String bancoDados = ConvertValue.ToString(linha["name"]);
                            listaBanco.Add(bancoDados);
                        }
                    }
                }
                #endregion

                #region Verifica dentro da lista de bancos de dados aquele que é utilizado para integração com a base atual
                String bancoIntegrador = String.Empty;
                foreach (String banco1 in listaBanco)
                {
                    String bancoSeguro = "[" + banco1.Replace("]", "]]") + "]";

                    #region Verifica se o banco possui a tabela de configuração da integração
                    sql = "select count(*) as achou from " + bancoSeguro + ".sys.tables where name = 'param_integrador'";
                    #endregion

                    #region Verifica se a chave de configuração informada na Tabela do integrador esta de acordo com o banco de dados atual
                    String sqlAchaDb = "select count(*) as achou from " + bancoSeguro + "..param_integrador where nome_bd_externo = '" + _db.Database.ToLower().Replace("'", "''") + "'";
                    #endregion

                    if (SQL(sql).ToInt() > 0)
                    {
                        if (SQL(sqlAchaDb).ToInt() > 0)
                        {
                            bancoIntegrador = banco1;
                            break;
                        }
                    }
                }
                #endregion

                if (!String.IsNullOrEmpty(bancoIntegrador))
                {
                    // Built the same way as in FindDbIntegracao, so it shares the type, server,
                    // user and password of this connection.
                    bdIntegracao = new DatabaseConnection(ConnectionParams[0], bancoIntegrador, ConnectionParams[2], ConnectionParams[3], ConnectionParams[4]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bdIntegracao;
        }
    }
}
