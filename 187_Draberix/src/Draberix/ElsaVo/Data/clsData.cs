/*
 * Wraps one shared DatabaseConnection with helpers that build SQL text by joining table names,
 * column names, conditions and values into strings and running them through DatabaseCommand.
 * BuscaParametros is the only method that opens and closes the connection itself. The update,
 * select, delete and insert helpers use the connection in whatever state the caller left it, and
 * rethrow any failure. Parameter lists travel as parametros name/value pairs: BuscaParametros
 * produces them, and update and insert copy each Valor into the SQL verbatim, so values must
 * already be valid SQL literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Draberix.Framework.Data;
using Prilalin.IntegracaoXml.Properties;
using System.Runtime.InteropServices;

namespace Draberix.ElsaVo.Data
{
    public class clsData
    {
        Settings s = new Settings();
        /// <summary>
        /// Set by the constructor and used by every method; this class never disposes it.
        /// </summary>
        DatabaseConnection conexaoBd;

       

        /// <summary>
        /// Supplies the "uf" entry that BuscaParametros appends for each row, formatted by ToQuoted
        /// rather than read from the table; set it before calling.
        /// </summary>
        public string ufPdv
        { set; get; }


        /// <summary>
        /// Windows API that reports whether the machine has an Internet connection; IsConnected
        /// ignores the flags written to Description.
        /// </summary>
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        public clsData(DatabaseConnection db)
        {
            conexaoBd = db;
        }

        /// <summary>
        /// An exception of any type from Open is swallowed and turned into false, so callers see
        /// only the boolean.
        /// </summary>
        private bool openConnection()
        {
            try
            {
                conexaoBd.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only SqlException is turned into false; any other exception from Close reaches the
        /// caller.
        /// </summary>
        private bool closeConnection()
        {
            try
            {
                conexaoBd.Close();
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Each table row yields six entries in a fixed order: url, nome_primario, loja_primaria,
        /// senha_primaria, versao, then uf. Two rows give twelve entries with repeated names. If
        /// the connection cannot be opened, the list comes back empty instead of throwing.
        /// </summary>
        public List<parametros> BuscaParametros()
        {
            string strSQL = "SELECT * FROM param_elsavo";

            List<parametros> parms = new List<parametros>();

            if (this.openConnection() == true)
            {
                DatabaseCommand cmd = new DatabaseCommand(conexaoBd, strSQL);
                IDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    parametros parm = new parametros();

                    parm.Nome = "url";
                    // A null column value becomes the empty string through ?. and ??, and
                    // DBNull.ToString also gives the empty string.
                    parm.Valor = dr["url"]?.ToString() ?? "";
                    parms.Add(parm);

                    parm = new parametros();
                    parm.Nome = "nome_primario";
                    parm.Valor = dr["nome_primario"]?.ToString() ?? "";
                    parms.Add(parm);

                    parm = new parametros();
                    parm.Nome = "loja_primaria";
                    parm.Valor = dr["loja_primaria"]?.ToString() ?? "";
                    parms.Add(parm);

                    parm = new parametros();
                    parm.Nome = "senha_primaria";
                    parm.Valor = dr["senha_primaria"]?.ToString() ?? "";
                    parms.Add(parm);

                    parm = new parametros();
                    parm.Nome = "versao";
                    parm.Valor = dr["versao"]?.ToString() ?? "";
                    parms.Add(parm);

                    parm = new parametros();
                    parm.Nome = "uf";
                    parm.Valor = this.ufPdv.ToQuoted();
                    parms.Add(parm);
                }

                dr.Close();
                this.closeConnection();
            }
            return parms;
        }

        public static bool IsConnected()
        {
            int desc;
            return InternetGetConnectedState(out desc, 0);
        }

        #region ExecuteNonQuery

        /// <summary>
        /// The list [a=1, b=2] gives "Update T Set a=1, b=2 Where " + condicao + valorCondicao. No
        /// operator is placed between condicao and valorCondicao, so condicao must carry it, as in
        /// "id=" with "5". With an empty list, sets is empty and Remove(-2) throws; the exception
        /// is rethrown.
        /// </summary>
        public bool update(string tabela, string condicao, string valorCondicao, List<parametros> parametros)
        {
            try
            {
                string query = "Update " + tabela + " Set ";
                string sets = "";
                for (int i = 0; i < parametros.Count; i++)
                {
                    sets = sets + parametros[i].Nome + "=" + parametros[i].Valor + ", ";
                }
                sets = sets.Remove(sets.Length - 2);
                query = query + sets + " Where " + condicao + valorCondicao;
                DatabaseCommand dbCAdviser = new DatabaseCommand(conexaoBd, query);
                dbCAdviser.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion ExecuteNonQuery

        #region ExecuteQuery

        /// <summary>
        /// The returned DataSet is filled by conexaoBd.Fill from the query text exactly as given.
        /// </summary>
        public DataSet selectGenerico(string query)
        {
            DataSet ds = new DataSet();
            try
            {
                DatabaseCommand dbCAdviser = new DatabaseCommand(conexaoBd, query);
                conexaoBd.Fill(ds, query);
                dbCAdviser.ExecuteNonQuery();
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet select(string tabela)
        {
            DataSet ds = new DataSet();
            try
            {
                string query = "select * from " + tabela;
                DatabaseCommand dbCAdviser = new DatabaseCommand(conexaoBd, query);
                conexaoBd.Fill(ds, query);
                dbCAdviser.ExecuteNonQuery();
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike update and deleteCondicional, this puts " = " between condicao and valorCondicao,
        /// so condicao is just a column name. ("t", "id", "5") gives "select * from t where id =
        /// 5"; a text value must arrive already quoted.
        /// </summary>
        public DataSet selectCondicional(string tabela, string condicao, string valorCondicao)
        {
            DataSet ds = new DataSet();
            try
            {
                string query = "select * from " + tabela + " where " + condicao + " = " + valorCondicao;
                DatabaseCommand dbCAdviser = new DatabaseCommand(conexaoBd, query);
                conexaoBd.Fill(ds, query);
                string f = Convert.ToString(dbCAdviser.ExecuteNonQuery());
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion ExecuteQuery

        #region Deletes

        /// <summary>
        /// Removes every row of tabela. The command is created without text, and the query is
        /// passed to ExecuteNonQuery instead.
        /// </summary>
        public bool delete(string tabela)
        {
            try
            {
                string query = "delete from " + tabela;
                DatabaseCommand dbCAdviser = new DatabaseCommand(conexaoBd);
                dbCAdviser.ExecuteNonQuery(query);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// As in update, condicao and valorCondicao are joined directly, so ("t", "id=", "5") gives
        /// "delete from t where id=5".
        /// </summary>
        public bool deleteCondicional(string tabela, string condicao, string valorCondicao)
        {
            try
            {
                string query = "delete from " + tabela + " where " + condicao + valorCondicao;
                DatabaseCommand dbCAdviser = new DatabaseCommand(conexaoBd);
                dbCAdviser.ExecuteNonQuery(query);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Deletes

        #region Inserts

        /// <summary>
        /// The list [a=1, b='x'] gives "insert into T (a,b) values (1,'x')". Valor is copied
        /// verbatim, so strings must already contain their quotes. An empty list makes Remove(-1)
        /// throw, and that exception is rethrown.
        /// </summary>
        public bool insert(string tabela, List<parametros> parametros)
        {
            bool retorno = false;
            try
            {
                string query = "insert into " + tabela + " ({0}) values ({1})";
                string valores = "";
                string sets = "";
                DatabaseCommand dbCAdviser;
                for (int i = 0; i < parametros.Count; i++)
                {
                    sets = sets + parametros[i].Nome + ",";
                    valores = valores + parametros[i].Valor + ",";
                }
                // Names and values grow in the same loop, so after their trailing commas are
                // stripped they stay in matching order.
                sets = sets.Remove(sets.Length - 1);
                valores = valores.Remove(valores.Length - 1);

                query = string.Format(query, sets, valores);
                dbCAdviser = new DatabaseCommand(conexaoBd, query);
                dbCAdviser.ExecuteNonQuery();
                retorno = true;
                return retorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Inserts

        #region InsertCargaOperadoras

        public bool insertCargaOperadora()
        {
            return true;
        }
        #endregion

        #region InsertCargaProdutos

        public bool insertCargaProduto()
        {
            return true;
        }
        #endregion   
    }
}
