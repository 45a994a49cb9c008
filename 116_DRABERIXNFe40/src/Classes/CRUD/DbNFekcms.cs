/*
 * Answers lookups against the registration tables through Db. It covers a company login by cnpj
 * and password, a user login against PARAM, and translation between state siglas, municipality
 * names, their ids and the CODIBGE or CODBACEN codes. The constructor also wraps Db's DbConnection
 * in Adb and an SQL helper Sa, which bsCDEMPRESAS needs. All queries are built by concatenating
 * values with single quotes doubled. Every lookup catches its own exceptions: text lookups return
 * an empty string on no match and null on failure, while id lookups return 0 in both cases.
 */
using System.Data;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Sql_Assistant;
using Draberix.Security;
using System;
using SaDatabase = Draberix.Database.DatabaseConnection;

using DRABERIX.NFe2;


namespace DRABERIX.NFe40.Classes.CRUD
{
    public class DbNFekcms
    {
        public DbNFekcms(DatabaseConnection ndb)
        {
            Db = ndb;
            // Adb is built on the same DbConnection object that Db exposes, so the CRUD classes
            // and the lookups work through one underlying connection.
            Adb = new SaDatabase("S", Db.DbConnection);
            Sa = new SqlAssistant(Adb);
        }

        public DatabaseConnection Db { get; set; }

        public SqlAssistant Sa { get; set; }

        public SaDatabase Adb { get; set; }

        /// <summary>
        /// Only Db is closed and set to null; Adb and Sa keep their references.
        /// </summary>
        public void Disconnect()
        {
            if (Db != null)
            {
                if (Db.IsConnected()) Db.Close();
            }
            Db = null;
        }

        /// <summary>
        /// Finds the company whose cnpj matches and whose stored senha equals the encrypted form of
        /// the given one, then opens it in a bsCDEMPRESAS. With no match idEmpresa stays 0 and
        /// Open(0) still runs, so the caller gets an object, not null; null comes only from an
        /// exception.
        /// </summary>
        public bsCDEMPRESAS EmpresaCadastrada(string cnpj, string senha)
        {
            try
            {
                bsCDEMPRESAS bs = new bsCDEMPRESAS(this.Adb, this.Sa);

                int idEmpresa = 0;
                // The password is encrypted before the comparison, so this only matches if Crypto
                // gives the same output for the same input each time.
                string sqlCnpj = @"select idempresa from cdempresas where cnpj = " + EscapeSql(cnpj).ToQuoted() +
                                 " and senha = " + EscapeSql(Criptografy.Crypto(senha)).ToQuoted();

                DataSet dsResultadoCnpj = this.Db.GetDataSet(sqlCnpj);
                // If several rows share cnpj and senha, only the first one returned is used.
                if (dsResultadoCnpj.Tables[0].Rows.Count > 0)
                {
                    DataRow drCnpj = dsResultadoCnpj.Tables[0].Rows[0];
                    idEmpresa = drCnpj["IDEMPRESA"].ToInt32();
                }
                bs.Open(idEmpresa);
                return bs;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true when count(*) is above zero for the user name and the encrypted password;
        /// any exception, including a failed query, yields false.
        /// </summary>
        public bool IsLoginDraberix(string usuario, string senha)
        {
            try
            {
                string sqlLogin = "select count(*) from param where usuario = " + EscapeSql(usuario).ToQuoted() + "and senha = " + EscapeSql(Criptografy.Crypto(senha)).ToQuoted();
                DataSet dsLogin = this.Db.GetDataSet(sqlLogin);
                return dsLogin.Tables[0].Rows[0][0].ToInt32() != 0? true:false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns CODIBGE from the first CDESTADOS row with the given sigla, an empty string when
        /// none matches, or null on an exception.
        /// </summary>
        public string CapturaCodIBGEEstado(string sigla)
        {
            try
            {
                string codIBGE = "";
                string sqlCodigos = @"select codibge from cdestados where sigla = " + EscapeSql(sigla).ToQuoted();
                DataSet dsCodigos = this.Db.GetDataSet(sqlCodigos);
                if (dsCodigos.Tables[0].Rows.Count != 0)
                {
                    DataRow drcodigos = dsCodigos.Tables[0].Rows[0];
                    codIBGE = ConvertType.ToString(drcodigos["CODIBGE"]);
                }
                return codIBGE;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Matches the municipality name together with its state's sigla through the join, so the
        /// same name in two states resolves by siglaUf. It returns an empty string on no match. On
        /// error it logs the arguments, the SQL and the exception message to LOG_DB and returns
        /// null.
        /// </summary>
        public string CapturaCodIBGEMunicipio(string cidade, string siglaUf)
        {
            // Declared outside the try so the catch can log the SQL; it is still null in the log
            // if the failure came before the text was built.
            string sqlMunicipio = null;
            try
            {
                string codIBGE = "";
                // cidade is escaped with Replace directly, so a null cidade throws here and ends
                // in the logging catch with a null SQL.
                sqlMunicipio = @"select m.codibge from cdmunicipios m inner join cdestados e on e.idestado = m.idestado " + 
                               " where m.municipio = " + cidade.Replace("'", "''").ToQuoted() +
                               "and e.sigla = " + EscapeSql(siglaUf).ToQuoted();
                DataSet dsMunicipio = this.Db.GetDataSet(sqlMunicipio);
                if (dsMunicipio.Tables[0].Rows.Count != 0)
                {
                    DataRow drMunicipio = dsMunicipio.Tables[0].Rows[0];
                    codIBGE = ConvertType.ToString(drMunicipio["CODIBGE"]);
                }
                return codIBGE;
            }
            catch(Exception ex)
            {
                string msg = "Exceção gerada na função CapturaCodIBGEMunicipio(" + cidade + "," + siglaUf + ")\n" +
                    "SQL = " + sqlMunicipio + "\n" +
                    "Mensagem da exceção = " + ex.Message;
                GravaLogDb(msg);
                return null;
            }
        }

        /// <summary>
        /// Uses the same join as CapturaCodIBGEMunicipio but returns IDMUNICIPIO; 0 means either no
        /// match or an error, and only errors are logged.
        /// </summary>
        public int CapturaIdMunicipio(string cidade, string siglaUf)
        {
            string sqlMunicipio = null;
            try
            {
                int IdMunicipio = 0;
                sqlMunicipio = @"select m.idmunicipio from cdmunicipios m inner join cdestados e on e.idestado = m.idestado " +
                               "where m.municipio = " + cidade.Replace("'", "''").ToQuoted() +
                               "and e.sigla = " + EscapeSql(siglaUf).ToQuoted();
                DataSet dsMunicipio = this.Db.GetDataSet(sqlMunicipio);
                if (dsMunicipio.Tables[0].Rows.Count != 0)
                {
                    DataRow drMunicipio = dsMunicipio.Tables[0].Rows[0];
                    IdMunicipio = drMunicipio["IDMUNICIPIO"].ToInt32();
                }
                return IdMunicipio;
            }
            catch (Exception ex)
            {
                string msg = "Exceção gerada na função CapturaIdMunicipio(" + cidade + "," + siglaUf + ")\n" +
                    "SQL = " + sqlMunicipio + "\n" +
                    "Mensagem da exceção = " + ex.Message;
                GravaLogDb(msg);
                return 0;
            }
        }

        /// <summary>
        /// Returns IDESTADO for the sigla, or 0 both when no row matches and on any exception, with
        /// nothing logged.
        /// </summary>
        public int CapturaIdEstado(string siglaUf)
        {
            try
            {
                int idEstado = 0;
                string sqlEstado = @"select idestado from cdestados where sigla = " + EscapeSql(siglaUf).ToQuoted();
                DataSet dsEstado = this.Db.GetDataSet(sqlEstado);
                if (dsEstado.Tables[0].Rows.Count != 0)
                {
                    DataRow drEstado = dsEstado.Tables[0].Rows[0];
                    idEstado = drEstado["IDESTADO"].ToInt32();
                }
                return idEstado;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Looks up CODBACEN by exact PAIS text; it returns an empty string on no match or null on
        /// an exception.
        /// </summary>
        public string CapturaCodBacen(string pais)
        {
            try
            {
                string codBacen = "";
                string sqlCodBacen = @"select codbacen from cdpaises where pais = " + EscapeSql(pais).ToQuoted();
                DataSet dsCodBacen = this.Db.GetDataSet(sqlCodBacen);
                if (dsCodBacen.Tables[0].Rows.Count != 0)
                {
                    DataRow drcodBacen = dsCodBacen.Tables[0].Rows[0];
                    codBacen = ConvertType.ToString(drcodBacen["CODBACEN"]);
                }
                return codBacen;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The municipality id arrives as text and is quoted like the other values; the SIGLA comes
        /// from the joined CDESTADOS row.
        /// </summary>
        public string CapturaSiglaEstado(string idMunicipio)
        {
            try
            {
                string sigla = "";
                string sqlSigla = @"select e.sigla from cdmunicipios c inner join cdestados e on c.idestado = e.idestado  " + 
                                  "where idmunicipio = " + EscapeSql(idMunicipio).ToQuoted();
                DataSet dsSigla = this.Db.GetDataSet(sqlSigla);
                if (dsSigla.Tables[0].Rows.Count != 0)
                {
                    DataRow drSigla = dsSigla.Tables[0].Rows[0];
                    sigla = ConvertType.ToString(drSigla["SIGLA"]);
                }
                return sigla;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the MUNICIPIO name for the id, an empty string if none matches, or null on an
        /// exception.
        /// </summary>
        public string CapturaMunicipio(string idMunicipio)
        {
            try
            {
                string municipio = "";
                string sqlMunicipio = @"select municipio from cdmunicipios where idmunicipio = " + EscapeSql(idMunicipio).ToQuoted();
                DataSet dsMunicipio = this.Db.GetDataSet(sqlMunicipio);
                if (dsMunicipio.Tables[0].Rows.Count != 0)
                {
                    DataRow drSigla = dsMunicipio.Tables[0].Rows[0];
                    municipio = ConvertType.ToString(drSigla["MUNICIPIO"]);
                }
                return municipio;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The 600-character cut applies to the message itself, and doubling quotes lengthens only
        /// the SQL literal. Unlike GlobalNfe.GravaLogDb, only MSG is sent.
        /// </summary>
        private void GravaLogDb(string msgLog)
        {
            if (msgLog.Length > 600) msgLog = msgLog.Substring(0, 600);
            string sql = "INSERT INTO LOG_DB (MSG) VALUES (" + msgLog.Replace("'", "''").ToQuoted() + ")";
            this.Db.TryExecuteNonQuery(sql);
        }

        /// <summary>
        /// A null value passes through unchanged; otherwise every single quote is doubled, for
        /// example d'Oeste becomes d''Oeste.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
