/*
 * Looks up reference data (IBGE codes and ids for states and municipalities, BACEN country codes,
 * state abbreviations, municipality names) and checks login credentials against the param table,
 * all through plain SQL strings sent to one shared database connection. Every text value placed in
 * a query passes through EscapaAspas first, which doubles single quotes. Each lookup reads the
 * first row of the result, returns an empty string or 0 when nothing matches, and turns any
 * exception into null, 0 or false. Two municipality lookups also write the failing query and
 * message to LOG_DB through GravaLogDb.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Functions;
using Draberix.Sql_Assistant;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using DRABERIX.NFe31;
using Draberix.Security;

namespace DRABERIX.NFe31
{
    #region Classes que executam os procedimentos na base Draberix no SqlAssistant
    public class DbNFekcms
	{
		/// <summary>
		/// Builds adb on db.DbConnection and sa on adb, so db, adb and sa all work over the same
		/// underlying connection, and db must already be set up when this runs.
		/// </summary>
		public DbNFekcms(Draberix.Framework.Data.DatabaseConnection ndb)
		{
			this.db = ndb;
			this.adb = new Draberix.Database.DatabaseConnection("S", db.DbConnection);
            this.sa = new Draberix.Sql_Assistant.SqlAssistant(adb);
		}
		public Draberix.Framework.Data.DatabaseConnection db { get; set; }
		public SqlAssistant sa { get; set; }
		public Draberix.Database.DatabaseConnection adb { get; set; }

        /// <summary>
        /// Closes db only when it is present and connected, then drops the reference whether or not
        /// it was closed. Later calls find db null. adb and sa still hold the connection object.
        /// </summary>
        public void Disconnect()
		{
			if (db != null)
			{
				if (db.IsConnected())
				{
					db.Close();
				}
			}
			db = null;
		}

        /// <summary>
        /// Counts param rows whose usuario matches and whose senha equals the password in the form
        /// Criptografy.Crypto returns. Any count other than zero means success. A query or
        /// conversion error also returns false, so a database failure cannot be told apart from
        /// wrong credentials.
        /// </summary>
        public bool IsLoginDraberix(string Usuario, string Senha)
        {
            try
            {
                return (this.db.GetDataSet("select count(*) from param where usuario = " + EscapaAspas(Usuario).ToQuoted()
                                      + "and senha = " + EscapaAspas(Criptografy.Crypto(Senha)).ToQuoted()).Tables[0].Rows[0][0].ToInt32() != 0);
            }
            catch
            {
                return false;
            }            
        }

        /// <summary>
        /// Returns "" when no state has this sigla and null when the query throws, so callers can
        /// tell "not found" from "failed".
        /// </summary>
        public string CapturaCodIBGEEstado(string Sigla)
        {
            try
            {
                string result = "";
                string SQL = "select codibge from cdestados where sigla = " + EscapaAspas(Sigla).ToQuoted();
                DataSet dsT = db.GetDataSet(SQL);
                if (dsT.Tables[0].Rows.Count != 0)
                {
                    DataRow dr = dsT.Tables[0].Rows[0];
                    result = ConvertType.ToString(dr["CODIBGE"]);
                }                      
                return result;
            }
            catch
            {
                return null;
            }    
        }

        public string CapturaCodIBGEMunicipio(string Cidade, string SiglaUF)
        {
            // Declared outside the try so the catch block can log the query text. It stays null if
            // the exception came before it was assigned, for example when Cidade is null.
            string SQL = null;
            try
            {
                string result = "";
                // Cidade gets the same quote doubling inline as EscapaAspas gives, but a null
                // Cidade throws here instead of passing through.
                SQL = "select m.codibge from cdmunicipios m inner join cdestados e on e.idestado = m.idestado "
                       + " where m.municipio = " + Cidade.Replace("'", "''").ToQuoted() + "and e.sigla = " + EscapaAspas(SiglaUF).ToQuoted();
                DataSet dsT = db.GetDataSet(SQL);
                if (dsT.Tables[0].Rows.Count != 0)
                {
                    DataRow dr = dsT.Tables[0].Rows[0];
                    result = ConvertType.ToString(dr["CODIBGE"]);
                }
                return result;
            }
            catch (Exception ex)
            {
                string msgLog = "Exceção gerada na função CapturaCodIBGEMunicipio(" + Cidade + "," + SiglaUF + ")\n" +
                                "SQL = " + SQL + "\n" +
                                "Mensagem da exceção = " + ex.Message;

                // The logged message includes the raw arguments and the SQL. GravaLogDb cuts it to
                // 600 characters.
                GravaLogDb(msgLog);
                
                return null;
            }
        }
        /// <summary>
        /// Follows the same query, logging and failure path as CapturaIdMunicipio's sibling above.
        /// It returns the numeric id, with 0 for both "no match" and "error".
        /// </summary>
        public int CapturaIdMunicipio(string Cidade, string SiglaUF)
        {
            string SQL = null;
            try
            {
                int result = 0;
                SQL = "select m.idmunicipio from cdmunicipios m inner join cdestados e on e.idestado = m.idestado "
                       + "where m.municipio = " + Cidade.Replace("'", "''").ToQuoted() + "and e.sigla = " + EscapaAspas(SiglaUF).ToQuoted();
                DataSet dsT = db.GetDataSet(SQL);
                if (dsT.Tables[0].Rows.Count != 0)
                {
                    DataRow dr = dsT.Tables[0].Rows[0];
                    result = ConvertType.ToInt32(dr["IDMUNICIPIO"]);
                }
                return result;
            }
            catch (Exception ex)
            {
                string msgLog = "Exceção gerada na função CapturaIdMunicipio(" + Cidade + "," + SiglaUF + ")\n" +
                                "SQL = " + SQL + "\n" +
                                "Mensagem da exceção = " + ex.Message;
                GravaLogDb(msgLog);
                return 0;
            }
        }

        /// <summary>
        /// Returns 0 both when no state matches the sigla and when the query fails.
        /// </summary>
        public int CapturaIdEstado(string SiglaUF)
        {
            try
            {
                int result = 0;
                string SQL = "select idestado from cdestados where sigla = " + EscapaAspas(SiglaUF).ToQuoted();
                DataSet dsT = db.GetDataSet(SQL);
                if (dsT.Tables[0].Rows.Count != 0)
                {
                    DataRow dr = dsT.Tables[0].Rows[0];
                    result = ConvertType.ToInt32(dr["IDESTADO"]);
                }
                return result;
            }
            catch
            {
                return 0;
            }
        }

        public string CapturaCodBacen(string Pais)
        {
            try
            {
                string result = "";
                string SQL = "select codbacen from cdpaises where pais = " + EscapaAspas(Pais).ToQuoted();
                DataSet dsT = db.GetDataSet(SQL);
                if (dsT.Tables[0].Rows.Count != 0)
                {
                    DataRow dr = dsT.Tables[0].Rows[0];
                    result = ConvertType.ToString(dr["CODBACEN"]);
                }
                return result;
            }
            catch
            {
                return null;
            }            
        }

        /// <summary>
        /// idMunicipio arrives as text and is compared as a quoted literal, not as a number.
        /// </summary>
        public string CapturaSiglaEstado(string idMunicipio)
        {
            try
            {
                string result = "";
                string SQL = "select e.sigla from cdmunicipios c inner join cdestados e on c.idestado = e.idestado "
                       + " where idmunicipio = " + EscapaAspas(idMunicipio).ToQuoted();
                DataSet dsT = db.GetDataSet(SQL);
                if (dsT.Tables[0].Rows.Count != 0)
                {
                    DataRow dr = dsT.Tables[0].Rows[0];
                    result = ConvertType.ToString(dr["SIGLA"]);
                }
                return result;
            }
            catch
            {
                return null;
            }

        }

        public string CapturaMunicipio(string idMunicipio)
        {
            try
            {
                string result = "";
                string SQL = "select municipio from cdmunicipios where idmunicipio = " + EscapaAspas(idMunicipio).ToQuoted();
                DataSet dsT = db.GetDataSet(SQL);
                if (dsT.Tables[0].Rows.Count != 0)
                {
                    DataRow dr = dsT.Tables[0].Rows[0];
                    result = ConvertType.ToString(dr["MUNICIPIO"]);
                }
                return result;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Truncation happens before quote doubling, so the stored text can be longer than 600
        /// characters. For example, 600 characters holding ten quotes become 610.
        /// </summary>
        private void GravaLogDb(string MsgLog)
        {
            if (MsgLog.Length > 600)
                MsgLog = MsgLog.Substring(0, 600);

            string SQL = "INSERT INTO LOG_DB (MSG) VALUES (" + EscapaAspas(MsgLog).ToQuoted() + ")";
            db.TryExecuteNonQuery(SQL);

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, turning
        /// d'Oeste into d''Oeste. Null is returned unchanged.
        /// </summary>
        private static string EscapaAspas(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

    }    
	#endregion
}
