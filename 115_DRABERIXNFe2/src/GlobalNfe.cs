/*
 * Opens Draberix database connections from settings read through WebConfigNFe and writes error
 * messages to the LOG_DB table. getDbDraberix connects to the configuration database over
 * SqlClient. The two getDbNFe overloads connect to a per-company NFe database and choose SQL
 * Server or MySQL from the DbTypeNfe setting; one of them first looks up the database name in
 * CDEMPRESAS through a configuration connection the caller supplies. Each connector catches any
 * exception and returns null, so callers must check the result. getDbDraberix also refreshes the
 * shared consultarStatusServico flag.
 */
using System;
using System.Data;

namespace DRABERIX.NFe2
{
    public static class GlobalNfe
    {
        public static Draberix.Sql_Assistant.SqlAssistant dbNfeAss;

        public static Draberix.Database.DatabaseConnection getDbDraberix()
        {
            try
            {
                Draberix.Database.DataBaseLog.ShowErros = true;

                WebConfigNFe webConfig = new WebConfigNFe();
                // Only an exact lowercase "s" sets the flag; WebConfigNFe supplies "n" when the
                // key is absent, so a missing setting turns the flag off.
                consultarStatusServico = (webConfig.ConsultaServico.Equals("s"));

                string connectionString = string.Format("packet size=4096;user id={0};password={1};data source={2};persist security info=false;initial catalog={3}", webConfig.UserCfg, webConfig.PasswordCfg, webConfig.ServerCfg, webConfig.DatabaseCfg);
                System.Data.IDbConnection conn = new System.Data.SqlClient.SqlConnection(connectionString);
                conn.Open();
                Draberix.Database.DatabaseConnection dbCon = new Draberix.Database.DatabaseConnection(webConfig.DbTypeCfg, conn);
                return dbCon;
            }
            catch
            {
                // A missing setting, a failed open or a bad connection string all end here, and no
                // error is rethrown.
                return null;
            }
        }

        public static Draberix.Database.DatabaseConnection getDbNFe(string DbName)
        {
            try
            {
                Draberix.Database.DataBaseLog.ShowErros = true;

                WebConfigNFe webConfig = new WebConfigNFe();
                // Any type starting with S or s, such as "SqlServer", takes the first branch;
                // every other value, empty included, is treated as MySQL.
                if (webConfig.DbTypeNfe.ToUpper().StartsWith("S"))
                {
                    Draberix.Database.DatabaseConnection dbCon = new Draberix.Database.DatabaseConnection(webConfig.DbTypeCfg, DbName, webConfig.ServerNfe, webConfig.UserNfe, webConfig.PasswordNfe);
                    return dbCon;
                }
                else
                {
                    string connectionString = string.Format("Server={0};Database={1};Uid={2};Pwd={3};", webConfig.ServerNfe, DbName, webConfig.UserNfe, webConfig.PasswordNfe);
                    System.Data.IDbConnection conn = new MySql.Data.MySqlClient.MySqlConnection(connectionString);
                    conn.Open();
                    Draberix.Database.DatabaseConnection dbCon = new Draberix.Database.DatabaseConnection(webConfig.DbTypeNfe, conn);
                    return dbCon;
                }
            }
            catch
            {
                return null;
            }
        }

        public static Draberix.Database.DatabaseConnection getDbNFe(Draberix.Database.DatabaseConnection DbDraberix, string autenticacao)
        {
            try
            {
                Draberix.Database.DataBaseLog.ShowErros = true;

                WebConfigNFe webConfig = new WebConfigNFe();

                // A null key is looked up as an empty string, and the name returned becomes the
                // catalog of the new connection.
                string DbName = DbDraberix.SQL(" SELECT DBNAME FROM CDEMPRESAS WHERE AUTENTICACAO = " + new Draberix.Database.dbUtils(DbDraberix).QuotedStr(autenticacao == null ? "" : autenticacao)).ToString();

                if (webConfig.DbTypeNfe.ToUpper().StartsWith("S"))
                {
                    string connectionString = string.Format("packet size=4096;user id={0};password={1};data source={2};persist security info=false;initial catalog={3}", webConfig.UserNfe, webConfig.PasswordNfe, webConfig.ServerNfe, DbName);
                    System.Data.IDbConnection conn = new System.Data.SqlClient.SqlConnection(connectionString);
                    conn.Open();
                    Draberix.Database.DatabaseConnection dbCon = new Draberix.Database.DatabaseConnection(webConfig.DbTypeCfg, conn);
                    return dbCon;
                }
                else
                {
                    string connectionString = string.Format("Server={0};Database={1};Uid={2};Pwd={3};", webConfig.ServerNfe, DbName, webConfig.UserNfe, webConfig.PasswordNfe);
                    System.Data.IDbConnection conn = new MySql.Data.MySqlClient.MySqlConnection(connectionString);
                    conn.Open();
                    Draberix.Database.DatabaseConnection dbCon = new Draberix.Database.DatabaseConnection(webConfig.DbTypeNfe, conn);
                    return dbCon;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <param name="sa">Classe do Comando SQL</param>
        /// <param name="MsgLog">Mensagem do Erro trocado</param>
        public static void GravaLogDb(Draberix.Sql_Assistant.SqlAssistant sa, string MsgLog)
        {
            // For a 750-character message only the first 600 characters are stored; a null message
            // throws before anything is written.
            if (MsgLog.Length > 600)
            {
                MsgLog = MsgLog.Substring(0, 600);
            }

            // The assistant may be shared, so it is cleared first to drop fields and the table
            // left from an earlier command.
            sa.Clear();
            sa.Table = "LOG_DB";
            sa.AddField("MSG", MsgLog);
            // Date and time come from two separate DateTime.Now calls, written as a date field and
            // a datetime field.
            sa.AddField("DTLOG", Draberix.Database.enmTypeDateField.Date, DateTime.Now);
            sa.AddField("HRLOG", Draberix.Database.enmTypeDateField.DateTime, DateTime.Now);
            int id;
            bool Ssim = sa.Insert(out id, "IDLOG");
        }

        /// <summary>
        /// Stays true until getDbDraberix first runs and replaces it with the configured value.
        /// </summary>
        public static bool consultarStatusServico = true;
    }
}
