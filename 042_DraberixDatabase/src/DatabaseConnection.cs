/*
 * Wraps one database-specific connection object behind a single class. A type given as an enum or
 * as a letter or name picks the subclass of Connection.Base in Connect. The connection is then
 * tested with retries, and its parameters are remembered for RecreateDb and ConnectionParams.
 * Queries, statements and SQL-dialect helpers are forwarded to that object. Two lookup methods
 * search the same SQL Server for related databases and return new connections to them. DataBaseLog
 * decides whether SQL errors are saved or thrown, and dbUtils hands out ids through an IDCONTROL
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Draberix.Database.Connection;
using Draberix.Class;
using Draberix.Serialization;
using System.Windows.Forms;


namespace Draberix.Database
{
    /// <summary>
    /// _db holds the provider object. Almost every member forwards to it, so they throw
    /// NullReferenceException when it was never created, as after an aborted parameter file.
    /// </summary>
    [Serializable]
    public class DatabaseConnection
    {
        /// <summary>
        /// Fallback password, used whenever a password is empty or null.
        /// </summary>
        private const string senhaBanco = "<db-password>";
        private Connection.Base _db;
        /// <summary>
        /// Closes, disposes and drops the connection, after which Status reports Disconnected. The
        /// _db object is kept, so RecreateDb can build a new connection later.
        /// </summary>
        public void Dispose()
        {
            if (_db == null || _db.Conn == null)
                return;
            _db.Conn.Close();
            _db.Conn.Dispose();
            _db.Conn = null;
        }
        /// <summary>
        /// Construtor para carregar os parametros do param.xml
        /// </summary>
        public DatabaseConnection()
        {
            Params.Param  P = null;
            string Base = "";
            string DataB = "";
            string DataS = "";
            string User = "";
            string Pass = "";
            do
            {
                // Reads db.param.xml from the application folder. The reading repeats for as long
                // as P.Save() returns true, and the last values read are the ones used.
                P = new Params.Param (Application.StartupPath + "\\db.param.xml", SerializeFormats.XML_Simple, true);

                Base = P.Key("Base", "").ToString();
                DataB = P.Key("Path", "").ToString();
                DataS = P.Key("Server", "").ToString();
                User = P.Key("User", "").ToString();
                Pass = P.Key("Password", "").ToString();
                // An empty Password key falls back to senhaBanco before the shared password is
                // set.
                if (string.IsNullOrEmpty(Pass))
                    Pass = senhaBanco;
            }
            while (P.Save());

            // When P.Aborted is true, nothing is connected and _db stays null.
            if (!P.Aborted)
            {
                // As in the constructor that takes a password, the password of the file reaches the
                // connection classes that read it through getPwdDb (Interbase, Odbc, OleDb...).
                Connection.Base.setPwdDb(Pass);
                Connect(GetTypeDatabase(Base), null, DataB, DataS, User, Pass);
            }
        }

        /// <summary>
        /// Database type last used by Connect; RecreateDb reads it back.
        /// </summary>
        private enmTypeDatabase _LastDb = enmTypeDatabase.Interbase;
        /// <summary>
        /// Construtor que recebe um Tipo de banco da enmTypeDatabase, database e servidor para conectar a uma base
        /// </summary>
        /// <param name="aTypeDatabase"></param>
        /// <param name="aDatabase"></param>
        /// <param name="aServerName"></param>
        public DatabaseConnection(enmTypeDatabase aTypeDatabase, string aDatabase, string aServerName)
        {
            // Passes no password, so Connect substitutes senhaBanco for the providers that take
            // one.
            Connect(aTypeDatabase, null, aDatabase, aServerName, "", null);
        }

        /// <summary>
        /// Construtor que recebe um Tipo de banco (interline, firebird, oracle, sqlserver etc), database e servidor para conectar a uma base
        /// </summary>
        /// <param name="aTypeDatabase"></param>
        /// <param name="aDatabase"></param>
        /// <param name="aServerName"></param>
        public DatabaseConnection(string aTypeDatabase, string aDatabase, string aServerName, string oUser)
        {
            Connect(GetTypeDatabase(aTypeDatabase), null, aDatabase, aServerName, oUser, null);
        }

        public DatabaseConnection(string aTypeDatabase, string aDatabase, string aServerName, string oUser, string aPassword)
        {
            // Stores the password at class level first, so providers that read it through getPwdDb
            // see it as well as those that receive it as an argument.
            Base.setPwdDb(aPassword);
            Connect(GetTypeDatabase(aTypeDatabase), null, aDatabase, aServerName, oUser, aPassword);
        }

        public DatabaseConnection(string aTypeDatabase, string aDatabase, string aServerName)
        {
            Connect(GetTypeDatabase(aTypeDatabase), null, aDatabase, aServerName, "", null);
        }
        /// <summary>
        /// Construtor que recebe um Tipo de banco da enmTypeDatabase e uma conexao para conectar a uma base
        /// </summary>
        /// <param name="aTypeDatabase"></param>
        /// <param name="aConn"></param>
        public DatabaseConnection(enmTypeDatabase aTypeDatabase, IDbConnection aConn)
        {
            Connect(aTypeDatabase, aConn, "", "", "", null);
        }
        /// <summary>
        /// Construtor que recebe um Tipo de banco (interline, firebird, oracle, sqlserver etc) e uma conexao para conectar a uma base
        /// </summary>
        /// <param name="aTypeDatabase"></param>
        /// <param name="aConn"></param>
        public DatabaseConnection(string aTypeDatabase, IDbConnection aConn)
        {
            Connect(GetTypeDatabase(aTypeDatabase), aConn, "", "", "", null);
        }

        /// <summary>
        /// Trata o tipo de banco recebido.
        /// </summary>
        /// <param name="aTypeDatabase"></param>
        /// <returns></returns>
        private enmTypeDatabase GetTypeDatabase(string aTypeDatabase)
        {
            // The match ignores case: "sql", "s" and "SqlServer" all give SqlServer. Any
            // unrecognised text falls to Oracle, and a null argument throws
            // NullReferenceException.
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
        /// Conecta a uma base de dados definida pelos parametros passados na construção da classe.
        /// explicado nos construtores que utilizam este método
        /// </summary>
        private void Connect(enmTypeDatabase aTypeDatabase, IDbConnection aConn, string aDatabase, string aServerName, string oUser, string oPwd)
        {
            // With a ready connection, the provider only wraps it, and no password substitution
            // happens. _LastPwd then stays null, and database and server are recorded as empty
            // strings.
            if (aConn != null)
            {
                //Com conexão pronta
                switch (aTypeDatabase)
                {
                    case enmTypeDatabase.Oracle:
                        _db = new Connection.Oracle(aConn);
                        break;
                    case enmTypeDatabase.Interbase:
                        _db = new Connection.Interbase(aConn);
                        break;
                    case enmTypeDatabase.Odbc:
                        _db = new Connection.Odbc(aConn);
                        break;
                    case enmTypeDatabase.OleDb:
                        _db = new Connection.OleDb(aConn);
                        break;
                    case enmTypeDatabase.SqlServer:
                        _db = new Connection.SqlServer(aConn);
                        break;
                    case enmTypeDatabase.Access:
                        _db = new Connection.Access(aConn);
                        break;
                    case enmTypeDatabase.Postgres:
                        _db = new Connection.Postgres(aConn);
                        break;
                    case enmTypeDatabase.MySql:
                        _db = new Connection.Mysql(aConn);
                        break;
                    default:
                        _db = new Connection.Oracle(aConn);
                        break;
                }

            }
            else
            {
                // Only the Oracle and SqlServer constructors receive a password, and Mysql
                // receives the user. The other providers get database and server only, and rely on
                // the shared password.
                if (string.IsNullOrEmpty(oPwd))
                    oPwd = senhaBanco;
                //Sem conexão
                switch (aTypeDatabase)
                {
                    case enmTypeDatabase.Oracle:
                        _db = new Connection.Oracle(aDatabase, aServerName, oUser, oPwd);
                        break;
                    case enmTypeDatabase.Interbase:
                        _db = new Connection.Interbase(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.Odbc:
                        _db = new Connection.Odbc(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.OleDb:
                        _db = new Connection.OleDb(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.SqlServer:
                        _db = new Connection.SqlServer(aDatabase, aServerName, oUser, oPwd);
                        break;
                    case enmTypeDatabase.Access:
                        _db = new Connection.Access(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.Postgres:
                        _db = new Connection.Postgres(aDatabase, aServerName);
                        break;
                    case enmTypeDatabase.MySql:
                        _db = new Connection.Mysql(aDatabase, aServerName, oUser);
                        break;
                    default:
                        _db = new Connection.Oracle(aDatabase, aServerName, oUser, oPwd);
                        break;

                }
            }


            // Runs before the parameters are recorded. A failed test leaves Conn null but still
            // records them, so RecreateDb can retry the same settings.
            TestarConectividade();

            // The enum name round-trips through GetTypeDatabase: "SqlServer" uppercases to
            // "SQLSERVER", and every other member's name is also one of its cases.
            _LastBase = aTypeDatabase.ToString();
            _LastDatabase = aDatabase;
            _LastServerName = aServerName;
            _LastDb = aTypeDatabase;
            _LastUser = oUser;
            _LastPwd = oPwd;
        }

        public void RecreateDb()
        {
            // The saved password is passed; Connect substitutes the fallback password only when
            // _LastPwd is empty.
            Connect(_LastDb, null, _LastDatabase, _LastServerName, _LastUser, _LastPwd);
        }
        /// <summary>
        /// Tries OpenDatabase up to three times, sleeping three seconds after each failure. Trace:
        /// failures at i = 0, 1 and 2 raise i to 3 after about nine seconds of sleep, the loop
        /// stops, and Conn is set to null so Status reports Disconnected.
        /// </summary>
        private void TestarConectividade()
        {
            bool T = false;
            int i = 0;
            while (! T)
            {
                if (i >= 3)
                {
                    _db.Conn = null; //Indica que não foi possível estabelecer a comunicação
                    break;
                }
                T = _db.OpenDatabase();//Conectou em ao menos 1 tentativa
                if (!T)
                {
                    i++;
                    System.Threading.Thread.Sleep(3000);
                }//Tentando em outros 3 segundos
            }
            // A successful test closes the connection again, so later calls open it on demand.
            if (T) _db.CloseDatabase();


        }


        /// <summary>
        /// Retorna como ConvertValue o valor existente na celula da consulta
        /// </summary>
        /// <param name="Sql">Objetivamente recomenda-se que o SQL seja para retorno de uma unica tabela e uma unica celula</param>
        /// <returns></returns>
        public ConvertValue SQL(string Sql)
        {
            // Wraps the first cell of the first row, or an empty string when there is no row or an
            // error.
            return new ConvertValue(_db.AsString(Sql));
        }

        /// <summary>
        /// Retorna se a última consulta gerou algum erro
        /// </summary>
        public bool ErrorInSql { get { return _db.ErrorInSql; } }
        /// <summary>
        /// Retorna um dataset conforme a sql recebida
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataSet AsDataset(string sql)
        {
            // The text is uppercased before it runs, and a DataSet is returned even after an
            // error. Check ErrorInSql or Tables.Count.
            return _db.AsDataset(sql);
        }

        /// <summary>
        /// Retorna um dataset conforme a sql recebida
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataSet AsDataset(string sql, string table)
        {
            return _db.AsDataset(sql, table);
        }

        /// <summary>
        /// Retorna um dataset conforme a sql recebida
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataSet AsDataset(string sql, int rows)
        {
            // Only a positive row count adds a TOP clause.
            return _db.AsDataset(sql, rows);
        }

        public DateTime DateTimeServer()
        {
            return _db.DateTimeServer();
        }

        /// <summary>
        /// Irá gerar um comando SQL, recebe o comando, retorna se o comando foi executado com sucesso
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public bool ToModify(string sql)
        {
            return _db.ToModify(sql);
        }
        public string LoadConnectionString()
        {
            return _db.LoadConnectionString();
        }

        /// <summary>
        /// Refreshes the cache that TableExists reads.
        /// </summary>
        public string[] ShowTables()
        {
            _Tables = _db.ShowTables();
            return _Tables;
        }

        private string[] _Tables;
        /// <summary>
        /// Compares exactly, with case sensitivity. Before the first ShowTables, _Tables is null,
        /// so the loop throws and the catch returns false.
        /// </summary>
        private bool TableInTables(string TableName)
        {
            try
            {
                for (int i = 0; i < _Tables.Length; i++)
                {
                    if (TableName == _Tables[i])
                        return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Checks the cache first, then refreshes it once on a miss. A table created after the last
        /// ShowTables is therefore found at the cost of one extra query.
        /// </summary>
        public bool TableExists(string TableName)
        {
            try
            {
                if (TableInTables(TableName))
                    return true;

                ShowTables();

                if (TableInTables(TableName))
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Values recorded by the latest Connect. ConnectionParams and the properties below expose
        /// them, and RecreateDb reuses them.
        /// </summary>
        private string _LastBase;
        private string _LastDatabase;
        private string _LastServerName;
        private string _LastUser;
        private string _LastPwd;


        /// <summary>
        /// Todas as chaves do campo são tratadas na própria classe. 
        /// O parametro deve ser enviado como se estivesse em um campo comum
        /// </summary>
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
            return _db.getFieldJoin(Fields, AliasName);
        }

        public string getDateTimeConcatenado(string Date, string Time)
        {
            return _db.getDateTimeConcatenado(Date, Time);
        }

        public string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas)
        {
            return _db.getSqlLimitandoRegistros(sqlSelect, quantidadeLinhas);
        }

        public string[] getSqlExtracaoDiaMesAno(string data)
        {
            return _db.getSqlExtracaoDiaMesAno(data);
        }

        public string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno)
        {
            return _db.getSqlExtracaoDiaMesAno(dataParaDia, dataParaMes, dataParaAno);
        }

        public int GetNextIdFromTable(string tableName, string columnName)
        {
            return _db.GetNextIdFromTable(tableName, columnName);
        }

        public bool Backup(string DirBackup)
        {
            return _db.Backup(DirBackup);
        }

        public bool Restore(string BackupFile)
        {
            return _db.Restore(BackupFile);
        }

        public string ServerName
        {
            get { return _LastServerName; }
        }
        public string Database
        {
            get { return _LastDatabase; }
        }
        public string BaseType
        {
            get { return _LastBase; }
        }

        public string LastSql { get { return _db.LastSql; } }
        public string LastError { get { return _db.LastError; } }

        public IDbConnection Conn { get { return _db.Conn; } }

        public enmDatabaseStatus Status
        {
            get
            {
                return (_db != null && _db.Conn != null) ?
                                    enmDatabaseStatus.Connected :
                                    enmDatabaseStatus.Disconnected;
            }
        }
        /// <summary>
        /// Order is type name, database, server, user, password. Index 0 is the enum name, so it
        /// can be passed back as the type string of a constructor, as the lookup methods below do.
        /// </summary>
        public string[] ConnectionParams
        {
            get
            {
                string[] connector = new string[5];
                connector[0] = _LastBase;
                connector[1] = _LastDatabase;
                connector[2] = _LastServerName;
                connector[3] = _LastUser;
                connector[4] = _LastPwd;

                return connector;
            }
        }

        /// <summary>
        /// Searches the server for a database whose name contains "cloud", whose sys.tables lists
        /// param_integrador, and whose param_integrador has a row with nome_bd_externo equal to the
        /// current database name in lowercase. The first match gets a new connection with the same
        /// type, server, user and password; no match returns null. It relies on SQL Server catalog
        /// views.
        /// </summary>
        public DatabaseConnection FindDbIntegracao()
        {
            DatabaseConnection retorno = null;
            try
            {
                // AsDataset uppercases this text, so the pattern reaches the server as '%CLOUD%'.
                string nameQuery = "select name from sys.databases where name like '%cloud%'";
                DataSet databases = this.AsDataset(nameQuery);
                List<string> listaDb = new List<string>();
                string aliasDb;

                //popula aliasDb com nome real da base de dados


                if (databases != null)
                {
                    foreach (DataTable dt in databases.Tables)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            aliasDb = ConvertValue.ToString(dr["name"]);
                            listaDb.Add(aliasDb);
                        }
                    }
                }

                string dbInt = string.Empty;

                foreach (string baseDados in listaDb)
                {
                    aliasDb = baseDados;

                    //check de tabela param_integrador
                    string checkTabParam = "select count(*) as achou from [" + aliasDb.Replace("]", "]]") + "].sys.tables where name = 'param_integrador'";

                    //check da tabela com o nome do banco atual. tabela param_integrador
                    string checkBaseIntegrada = "select count(*) as achou from [" + aliasDb.Replace("]", "]]") + "]..param_integrador where nome_bd_externo = '" + _db.Database.ToLower().Replace("'", "''") + "'";

                    // The table check runs first so the second query is sent only to databases
                    // that have param_integrador.
                    if (this.SQL(checkTabParam).ToInt() > 0)
                    {
                        if (this.SQL(checkBaseIntegrada).ToInt() > 0)
                        {
                            dbInt = aliasDb;
                            break;
                        }
                    }
                }

                //Ajusta dbInt
                if (!string.IsNullOrEmpty(dbInt))
                {
                    // The new connection runs its own connectivity test, with up to three tries
                    // and sleeps.
                    retorno = new DatabaseConnection(this.ConnectionParams[0], dbInt, this.ConnectionParams[2], this.ConnectionParams[3], this.ConnectionParams[4]);
                }

            }
            catch (Exception e)
            {

                throw e;
            }

            return retorno;

        }
        /// <summary>
        /// Same search as FindDbIntegracao, but over names matching '%Supervisor_Pdv%'. In LIKE the
        /// underscore matches any single character.
        /// </summary>
        public DatabaseConnection FindDbSupervisorPdv()
        {
            DatabaseConnection retorno = null;
            try
            {
                string nameQuery = "select name from sys.databases where name like '%Supervisor_Pdv%'";
                DataSet databases = this.AsDataset(nameQuery);
                List<string> listaDb = new List<string>();
                string aliasDb;

                //popula aliasDb com nome real da base de dados


                if (databases != null)
                {
                    foreach (DataTable dt in databases.Tables)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            aliasDb = ConvertValue.ToString(dr["name"]);
                            listaDb.Add(aliasDb);
                        }
                    }
                }

                string dbInt = string.Empty;

                foreach (string baseDados in listaDb)
                {
                    aliasDb = baseDados;

                    //check de tabela param_integrador
                    string checkTabParam = "select count(*) as achou from [" + aliasDb.Replace("]", "]]") + "].sys.tables where name = 'param_integrador'";

                    //check da tabela com o nome do banco atual. tabela param_integrador
                    string checkBaseIntegrada = "select count(*) as achou from [" + aliasDb.Replace("]", "]]") + "]..param_integrador where nome_bd_externo = '" + _db.Database.ToLower().Replace("'", "''") + "'";

                    if (this.SQL(checkTabParam).ToInt() > 0)
                    {
                        if (this.SQL(checkBaseIntegrada).ToInt() > 0)
                        {
                            dbInt = aliasDb;
                            break;
                        }
                    }
                }

                //Ajusta dbInt
                if (!string.IsNullOrEmpty(dbInt))
                {
                    retorno = new DatabaseConnection(this.ConnectionParams[0], dbInt, this.ConnectionParams[2], this.ConnectionParams[3], this.ConnectionParams[4]);
                }

            }
            catch (Exception e)
            {

                throw e;
            }

            return retorno;

        }
    }


    #region Enumeradores
    /// <summary>
    /// Reading and Writing get 0 and 1. The aliases share those values, so gnOnlyValue compares
    /// equal to Reading, and every other alias to Writing.
    /// </summary>
    public enum enmTypeGenerator
    {
        Reading,
        Writing,
        // Names the callers use: gnOnlyValue only reads the next id, the others store it.
        gnOnlyValue = Reading,
        genDelphi = Writing,
        GeradorCentralizado = Writing,
        ID = Writing,
        LikeSQL = Writing,
        Default = Writing
    }

    /// <summary>
    /// Explicit numbers fix each type's integer value.
    /// </summary>
    public enum enmTypeDatabase
    {
        Interbase = 0,
        SqlServer = 1,
        Oracle = 2,
        OleDb = 3,
        Odbc = 4,
        Access = 5,
        Postgres = 6,
        MySql = 7
    }

    public enum enmTypeDateField
    {
        Date,
        DateTime,
        Time
    }

    public enum enmDatabaseStatus
    {
        Connected = 0,
        Disconnected = 1
    }
    #endregion

    #region Classes Auxiliares
    /// <summary>
    /// Collects the SQL error texts the connection classes produce. With ShowErros on, Add throws
    /// instead of saving, and each caller's own try blocks decide whether that exception escapes.
    /// </summary>
    public static class DataBaseLog
    {
        static Log_Events.LogEvents log = new Log_Events.LogEvents();

        private static bool _ShowErros;
        public static bool ShowErros { get => _ShowErros; set => _ShowErros = value; }

        public static void Add(string xMessage)
        {
            if (ShowErros)
                throw new Exception(xMessage);
            else
                log.Save(xMessage);
        }
    }

    [Serializable]
    public class dbUtils
    {
        private DatabaseConnection _Connection;

        public dbUtils(DatabaseConnection aConnection)
        {
            _Connection = aConnection;
        }

        /// <summary>
        /// Wraps the text in single quotes and doubles any quote inside, so "O'Neil" becomes
        /// 'O''Neil'. A null value throws.
        /// </summary>
        public string QuotedStr(string aValue)
        {
            return ("'" + aValue.Replace("'", "''") + "'");
        }

        public int GeneratorID(string aTable, string aPrimaryKey)
        {
            return GeneratorID(aTable, aPrimaryKey, enmTypeGenerator.Reading);
        }

        /// <summary>
        /// Next id for a table. An IDCONTROL row wins; otherwise the id is MAX of the key column
        /// plus one. Reading returns the id without storing it. Writing stores it and returns 0
        /// when the update or insert fails. Example: VALORID 10 gives 11, and Writing writes 11
        /// back.
        /// </summary>
        public int GeneratorID(string aTable, string aPrimaryKey, enmTypeGenerator aRW)
        {
            int Id = 0;
            DataSet dS = new DataSet("GENERATOR_ID");
            dS = _Connection.AsDataset("SELECT NOMETABELA, VALORID FROM IDCONTROL WHERE NOMETABELA = " + QuotedStr(aTable));
            if (dS.Tables.Count > 0 && dS.Tables[0].Rows.Count > 0)
            {
                Id = ConvertValue.ToInt(dS.Tables[0].Rows[0]["VALORID"].ToString());
                Id++;
                if (aRW == enmTypeGenerator.Reading)
                    return Id;
                else if (_Connection.ToModify("UPDATE IDCONTROL SET VALORID = " + Id + " WHERE NOMETABELA = " + QuotedStr(aTable)))
                    return Id;
                else
                    return 0;
            }
            else
            {
                // No IDCONTROL row: the id comes from the table itself, and Writing then inserts
                // the first IDCONTROL row for it.
                dS.Tables.Clear();
                dS = _Connection.AsDataset("SELECT MAX( " + aPrimaryKey + " ) AS MAXIMO FROM " + aTable);
                if (dS.Tables.Count > 0 && dS.Tables[0].Rows.Count > 0)
                {
                    Id = ConvertValue.ToInt("MAXIMO", dS);
                    Id++;
                }
                else
                    Id = 1;

                // Without Writing, nothing is stored, so two Reading calls return the same id.
                if (aRW == enmTypeGenerator.Reading)
                    return Id;
                else if (_Connection.ToModify("INSERT INTO IDCONTROL(NOMETABELA, VALORID) VALUES(" + QuotedStr(aTable) + "," + Id + ")"))
                    return Id;
                else
                    return 0;
            }

        }
    }
    #endregion
}
