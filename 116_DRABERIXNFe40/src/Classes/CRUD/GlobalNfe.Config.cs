/*
 * Builds database connections from WebConfigDb settings and provides id generation and logging on
 * any given connection. GetDbDraberix connects with the Cfg server, database and credentials, and
 * on the way refreshes ConsultarStatusServico. The two GetDbNFe overloads connect to a named
 * database on the Nfe server: one takes the name directly, and the other reads CDEMPRESAS.DBNAME
 * for an autenticacao value on a connection the caller supplies. GravaLogDb calls GenerateId to
 * pick the next IDLOG before inserting.
 */
using System;
using System.Data;
using Draberix.Framework.Data;
using Draberix.Framework.Core;


namespace DRABERIX.NFe40.Classes.CRUD
{
    public static class GlobalNfe
    {
        /// <summary>
        /// This flag changes as a side effect of GetDbDraberix. Its value reflects the last
        /// successful call and stays true until that first call.
        /// </summary>
        public static bool ConsultarStatusServico = true;

        /* Captura dados de conexão com o DB Servidor e o retorna */
        public static DatabaseConnection GetDbDraberix()
        {
            try
            {
                WebConfigDb nWebConfigDb = new WebConfigDb();
                // Only "S" in either case sets the flag true; for example "N" or "" sets it false.
                // The flag changes before the connection is built, so it is updated even if that
                // constructor then throws.
                ConsultarStatusServico = nWebConfigDb.ConsultaServico.ToUpper().Equals("S") ? true : false;
                return new DatabaseConnection(nWebConfigDb.DbTypeCfg,
                                               nWebConfigDb.ServerCfg,
                                               nWebConfigDb.DatabaseCfg,
                                               nWebConfigDb.UserCfg,
                                               nWebConfigDb.PasswordCfg);
            }
            catch
            {
                // Any exception, whether from reading the settings or from building the
                // connection, gives null, so callers must check for it.
                return null;
            }
        }

        /* Captura dados de conexão com o DB específico Nfe e o retorna */
        public static DatabaseConnection GetDbNFe(string dbName)
        {
            try
            {
                // The connection uses ServerNfe with the Nfe user and password, but DbTypeCfg as
                // its database type; dbName is passed through as given.
                WebConfigDb nWebConfigDb = new WebConfigDb();
                if (nWebConfigDb.DbTypeNfe.ToUpper().StartsWith("S"))
                {
                    DatabaseConnection dbConnect = new DatabaseConnection(
                                                      nWebConfigDb.DbTypeCfg,
                                                      nWebConfigDb.ServerNfe,
                                                      dbName,
                                                      nWebConfigDb.UserNfe,
                                                      nWebConfigDb.PasswordNfe);

                    return dbConnect;
                }
                else
                    return new DatabaseConnection(nWebConfigDb.DbTypeCfg,
                                                  nWebConfigDb.ServerNfe,
                                                  dbName,
                                                  nWebConfigDb.UserNfe,
                                                  nWebConfigDb.PasswordNfe);
            }
            catch
            {
                return null;
            }
        }

        /* Captura dados de conexão com o DB específico Nfe e o retorna */
        public static DatabaseConnection GetDbNFe(DatabaseConnection dbDraberix,string autenticacao)
        {
            try
            {
                string dbName = "";
                WebConfigDb nWebConfigDb = new WebConfigDb();

                /* Captura o nome do database referente a autenticação e retorna a conexão*/
                var dsDb = dbDraberix.GetDataSet(" SELECT DBNAME FROM CDEMPRESAS WHERE AUTENTICACAO = '" + (autenticacao ?? "").Replace("'", "''") + "'");
                // With no matching company dbName stays empty, and a connection is still returned
                // with that name.
                if (dsDb.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = dsDb.Tables[0].Rows[0];
                    dbName = ConvertType.ToString(dr["DBNAME"]);
                }
                if (nWebConfigDb.DbTypeNfe.ToUpper().StartsWith("S"))
                {
                    DatabaseConnection dbConnect = new DatabaseConnection(
                                                      nWebConfigDb.DbTypeCfg,
                                                      nWebConfigDb.ServerNfe,
                                                      dbName,
                                                      nWebConfigDb.UserNfe,
                                                      nWebConfigDb.PasswordNfe);

                    return dbConnect;
                }
                else
                    return new DatabaseConnection(nWebConfigDb.DbTypeCfg,
                                                  nWebConfigDb.ServerNfe,
                                                  dbName,
                                                  nWebConfigDb.UserNfe,
                                                  nWebConfigDb.PasswordNfe);
            }
            catch
            {
                // This is also the result when dbDraberix is null, because its GetDataSet call
                // then throws inside the try.
                return null;
            }
        }


        /// <summary>
        /// Returns one more than the largest aPrimaryKey in aTable, or 1 when there are no rows or
        /// the maximum is 0 or less. For example, a maximum of 41 gives 42 and an empty table gives
        /// 1. Since success always yields at least 1, the 0 returned on an exception never collides
        /// with a real id.
        /// </summary>
        public static int GenerateId(DatabaseConnection dbNFeKmcs, string aTable, string aPrimaryKey)
        {
            try
            {
                var dtGenerator = dbNFeKmcs.GetDataTable(
                                "SELECT MAX( " + aPrimaryKey + " ) AS MAXIMO " +
                                "FROM " + aTable);

                int intRetorno;

                if ((dtGenerator != null) &&
                   (dtGenerator.Rows.Count > 0) &&
                   (dtGenerator.GetCell<int>("MAXIMO") > 0))
                {
                    intRetorno = dtGenerator.GetCell<int>("MAXIMO");
                    intRetorno++;
                }
                else
                    intRetorno = 1;

                return intRetorno;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Inserts the message into LOG_DB with an IDLOG from GenerateId, the date formatted as
        /// dd/MM/yyyy and the time in the current culture's long time pattern. The message is cut
        /// to 600 characters first. If GenerateId fails, 0 is written as IDLOG.
        /// </summary>
        public static void GravaLogDb(DatabaseConnection dbNFeKmcs, string msgLog)
        {
            if (msgLog.Length > 600) msgLog = msgLog.Substring(0, 600);
            int nId = GenerateId(dbNFeKmcs, "LOG_DB", "IDLOG");
            string sql = "INSERT INTO LOG_DB (" +
                                            "IDLOG, " +
                                            "MSG, " +
                                            "DTLOG, " +
                                            "HRLOG)" +
                                      " VALUES (" +
                                             nId.ToString() + "," +
                                             msgLog.Replace("'", "''").ToQuoted() + "," +
                                             DateTime.Now.Date.ToString("dd/MM/yyyy").ToQuoted() + "," +
                                             DateTime.Now.ToLongTimeString().ToQuoted() + ")";
            dbNFeKmcs.TryExecuteNonQuery(sql);
        }
    }
}
