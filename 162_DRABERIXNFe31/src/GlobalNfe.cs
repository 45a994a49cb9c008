/*
 * Static helpers for the NFe component. They build database connections from WebConfigDb settings,
 * generate keys from a TABLE_CONTROL counter, and write LOG_DB rows using that generator. The
 * connection factories return null and GenerateID returns 0 on any exception; GravaLogDb has no
 * catch of its own.
 */
using Draberix.Database;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System.Data;
using DatabaseConnection = Draberix.Framework.Data.DatabaseConnection;

namespace DRABERIX.NFe31
{
    using System;
    public static class GlobalNfe
    {
        /// <summary>
        /// Set by getDbDraberix from the ConsultaServico setting. It becomes true only when that
        /// setting is "S" in either case.
        /// </summary>
        public static bool consultarStatusServico = true;

        /// <summary>
        /// Reading the configuration also refreshes consultarStatusServico before the main
        /// connection is built from the Cfg settings. If WebConfigDb fails, or a null
        /// ConsultaServico throws on ToUpper, null is returned and the flag keeps its old value.
        /// </summary>
        public static Draberix.Framework.Data.DatabaseConnection getDbDraberix()
        {
            try { 
                WebConfigDb config = new WebConfigDb();
                consultarStatusServico = config.ConsultaServico.ToUpper().Equals("S");
                return new DatabaseConnection(config.DbTypeCfg, config.ServerCfg, config.DatabaseCfg, config.UserCfg, config.PasswordCfg);
            }
            catch {
                return null;
            }
        }
        /// <summary>
        /// Connects with the NFe server, user and password but the Cfg database type, on the
        /// database the caller names.
        /// </summary>
        public static Draberix.Framework.Data.DatabaseConnection getDbNFe(string DbName)
        {
            try {
                WebConfigDb config = new WebConfigDb();

                if (config.DbTypeNfe.ToUpper().StartsWith("S"))
                {
                    Draberix.Framework.Data.DatabaseConnection dbNfe = new DatabaseConnection(config.DbTypeCfg, config.ServerNfe, DbName, config.UserNfe, config.PasswordNfe);
                    return dbNfe;
                }
                return new DatabaseConnection(config.DbTypeCfg, config.ServerNfe, DbName, config.UserNfe, config.PasswordNfe);
            }
            catch {
                return null;
            }            
        }

        /// <summary>
        /// Looks up the NFe database name in CDEMPRESAS by authentication code, then connects as
        /// the overload above does. When no row matches, dbname stays empty and a connection is
        /// still returned. A null DbDraberix or a missing result table ends in the catch and
        /// returns null.
        /// </summary>
        public static Draberix.Framework.Data.DatabaseConnection getDbNFe(Draberix.Framework.Data.DatabaseConnection DbDraberix, string autenticacao)
        {
            try {
                string dbname = "";
                WebConfigDb config = new WebConfigDb();
                // A null code becomes empty and each quote is doubled, so O'Neil is sent as
                // 'O''Neil'.
                DataSet dsDbName = DbDraberix.GetDataSet(" SELECT DBNAME FROM CDEMPRESAS WHERE AUTENTICACAO = '" + (autenticacao ?? "").Replace("'", "''") + "'");

                if (dsDbName.Tables[0].Rows.Count > 0)
                {
                    DataRow r = dsDbName.Tables[0].Rows[0];
                    dbname = ConvertType.ToString(r["DBNAME"]);
                }

                if (config.DbTypeNfe.ToUpper().StartsWith("S"))
                {
                    Draberix.Framework.Data.DatabaseConnection dbNfe = new DatabaseConnection(config.DbTypeCfg, config.ServerNfe, dbname, config.UserNfe, config.PasswordNfe);
                    return dbNfe;
                }
                return new DatabaseConnection(config.DbTypeCfg, config.ServerNfe, dbname, config.UserNfe, config.PasswordNfe);
            }
            catch
            {
                return null;
            }
        }       

        /// <summary>
        /// Returns the next key for aTable. With a TABLE_CONTROL row holding CURRENT_ID 41, it
        /// returns 42 and stores 42 back. Without such a row, it returns MAX(aPrimaryKey)+1 from
        /// the table itself, e.g. 17 gives 18. It returns 1 when that maximum is missing or not
        /// above 0, and creates no counter row.
        /// </summary>
        public static int GenerateID(Draberix.Framework.Data.DatabaseConnection DbNFeKmcs, string aTable, string aPrimaryKey)
        {
            int result;
            try
            {
                DataTable dtNFeBiz = DbNFeKmcs.GetDataTable("SELECT TABLE_NAME, CURRENT_ID FROM TABLE_CONTROL WHERE TABLE_NAME = " + aTable.ToQuoted());

                if (dtNFeBiz != null && dtNFeBiz.Rows.Count > 0)
                {
                    result = dtNFeBiz.Rows[0]["CURRENT_ID"].ConvertTo<int>();
                    result++;
                    DbNFeKmcs.TryExecuteNonQuery("UPDATE TABLE_CONTROL SET CURRENT_ID = " + result + " WHERE TABLE_NAME = " + aTable.ToQuoted());
                }
                else
                {
                    if (dtNFeBiz != null)
                        dtNFeBiz.Clear();

                    // aTable and aPrimaryKey go into the SQL unquoted, so they must be plain
                    // identifiers.
                    dtNFeBiz = DbNFeKmcs.GetDataTable("SELECT MAX( " + aPrimaryKey + " ) AS MAXIMO FROM " + aTable);
                    if (dtNFeBiz != null && dtNFeBiz.Rows.Count > 0 && dtNFeBiz.GetCell<int>("MAXIMO") > 0)
                    {
                        result = dtNFeBiz.GetCell<int>("MAXIMO");
                        result++;
                    }
                    else
                    {
                        result = 1;
                    }
                }
            }
            catch
            {
                return 0;
            }

            return result;
        }

        /// <summary>
        /// Cuts the message to 600 characters, takes an IDLOG from GenerateID and inserts the row
        /// with quotes doubled. The date is written as yyyy-MM-dd and the time in the current
        /// culture's long time format. A null MsgLog throws at the length check, and a failed
        /// GenerateID gives IDLOG 0.
        /// </summary>
        public static void GravaLogDb(Draberix.Framework.Data.DatabaseConnection DbNFeKmcs, string MsgLog)
        {
            if (MsgLog.Length > 600)
            {
                MsgLog = MsgLog.Substring(0, 600);
            }

            int Id = GenerateID(DbNFeKmcs, "LOG_DB", "IDLOG");
            string tSQL = "INSERT INTO LOG_DB (IDLOG, MSG, DTLOG, HRLOG) VALUES (" + Id + ",'" + MsgLog.Replace("'", "''") + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "','" + DateTime.Now.ToLongTimeString() + "')";
            DbNFeKmcs.TryExecuteNonQuery(tSQL);
        }
    }
}
