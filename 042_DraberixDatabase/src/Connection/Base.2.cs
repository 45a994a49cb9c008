/*
 * Defines the contract that each database flavour implements: opening and closing, queries that
 * return text or a DataSet, modifications, server time, SQL fragment builders, backup and restore,
 * and next-id lookup. It keeps the connection details, the shared IDbConnection, the last SQL and
 * error message, and an error flag, and the subclasses fill these in as they run. The password is
 * held in a static field, so a value set through setPwdDb reaches every instance in the process,
 * and subclasses read it back with getPwdDb.
 */
using System;
using System.Data;
using Draberix.Log_Events;

namespace Draberix.Database.Connection
{
    [Serializable]
    abstract public class Base
    {

        /// <summary>
        /// Per-instance logger; SqlServer writes failed connection attempts to it.
        /// </summary>
        protected LogEvents Log = new LogEvents();

        private string FServerName = "";
        private string FUser = "";
        private string FDatabase = "";
        private string FLastSql = "";
        private string FLastError = "";
        /// <summary>
        /// Supplied by the IDbConnection constructor or built by a subclass constructor; otherwise
        /// it stays null, and State reads through it without a check.
        /// </summary>
        private IDbConnection Fconn;
        /// <summary>
        /// Interbase and SqlServer clear it at the start of each AsString and AsDataset call and
        /// set it when the query fails.
        /// </summary>
        private bool FErrorInSql = false;

        abstract public bool Backup(string DirBackup);

        abstract public bool Restore(string BackupFile);

        abstract public string AsString(string sql);

        abstract public string[] ShowTables();

        abstract public bool OpenDatabase();

        abstract public void CloseDatabase();

        abstract public string LoadConnectionString();

        abstract public DataSet AsDataset(string sql);

        abstract public DataSet AsDataset(string sql, int rows);

        abstract public DataSet AsDataset(string sql, string table);

        abstract public DateTime DateTimeServer();

        abstract public bool ToModify(string sql);

        abstract public string getDateField(string field);

        abstract public string getDateValue(enmTypeDateField dtType, DateTime dtValue);

        abstract public string getFieldJoin(string[] Fields, string AliasName);

        abstract public string getDateTimeConcatenado(string campoDate, string campoTime);

        abstract public string getSqlLimitandoRegistros(string sqlSelect, int quantidadeLinhas);

        /// <summary>
        /// Interbase, Odbc, OleDb and SqlServer all return three expressions in the order day,
        /// month, year.
        /// </summary>
        abstract public string[] getSqlExtracaoDiaMesAno(string data);

        abstract public string[] getSqlExtracaoDiaMesAno(string dataParaDia, string dataParaMes, string dataParaAno);

        /// <summary>
        /// Interbase and SqlServer return the column's highest value plus one, and they throw when
        /// the query behind it fails.
        /// </summary>
        abstract public int GetNextIdFromTable(string nomeTabela, string nomeColuna);

        protected Base(string aDatabase, string aServerName)
        {
            FDatabase = aDatabase;
            FServerName = aServerName;
        }

        protected Base(string aDatabase, string aServerName, string aUser)
        {
            FDatabase = aDatabase;
            FServerName = aServerName;
            FUser = aUser;
        }

        protected Base(IDbConnection aConn)
        {
            Fconn = aConn;
        }

        protected Base(string strConnect)
        {
        }

        public string ServerName
        {
            get
            {
                return FServerName;
            }
            set
            {
                FServerName = value;
            }
        }

        public string User
        {
            get
            {
                return FUser;
            }
            set
            {
                FUser = value;
            }
        }

        public string Database
        {
            get
            {
                return FDatabase;
            }
            set
            {
                FDatabase = value;
            }
        }

        public IDbConnection Conn
        {
            get
            {
                return Fconn;
            }
            set
            {
                Fconn = value;
            }
        }

        public string LastSql
        {
            get
            {
                return FLastSql;
            }
            set
            {
                FLastSql = value;
            }
        }

        public string LastError
        {
            get
            {
                return FLastError;
            }
            set
            {
                FLastError = value;
            }
        }

        /// <summary>
        /// Reads the live connection state, so Conn must be set.
        /// </summary>
        public ConnectionState State
        {
            get
            {
                return Fconn.State;
            }
        }

        public bool ErrorInSql
        {
            get
            {
                return FErrorInSql;
            }
            set
            {
                FErrorInSql = value;
            }
        }

        /// <summary>
        /// True only when both the server name and the database are non-empty; Interbase and
        /// SqlServer create their connection only in that case.
        /// </summary>
        protected bool CanConnect()
        {
            return !string.IsNullOrEmpty(FServerName) && !string.IsNullOrEmpty(FDatabase);
        }

        #region Senhas de banco de dados
        /// <summary>
        /// Static, so the value applies to every instance, including ones built earlier;
        /// DatabaseConnection's five-argument string constructor calls it before connecting.
        /// </summary>
        public static void setPwdDb(string aPwd)
        {
            FPwdDb = aPwd;
        }

        /// <summary>
        /// Falls back to a built-in default when no password, or an empty one, was stored.
        /// </summary>
        protected string getPwdDb()
        {
            if (FPwdDb != null && FPwdDb != "")
            {
                return FPwdDb;
            }
            else
            {
                return "CHANGE_ME";
            }
        }

        static string FPwdDb = "";
        #endregion
    }
}
