/*
 * Answers multi-store questions using the MULTI_TAB_ATU and MULTI_GERAL tables. Usa and
 * TabelaEmUso look up a table's row in MULTI_TAB_ATU by name. TabelaEmUso then waits up to about
 * five seconds for that row's ATUALIZANDO flag to clear. IsMatriz reads the STATUS of MULTI_GERAL
 * once into the static strMatriz and reuses it on later calls. PreencheID combines Usa and
 * IsMatriz into one decision. Every method works on the connection passed in, and none opens or
 * closes it.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Functions;
using Draberix.Class;
using Draberix.Dialog;

namespace Draberix.Solus
{
    public static class MultiLoja
    {
        /// <summary>
        /// Cached STATUS value shared by every caller of IsMatriz. While it is non-empty no further
        /// query is made, so a later change in MULTI_GERAL is not seen until this field is empty
        /// again.
        /// </summary>
        public static string strMatriz = "";

        /// <summary>
        /// Returns true only when the first row found for Tabela has ATUALIZAR exactly "S". No row,
        /// another value or a lowercase "s" gives false. Query errors are not caught and reach the
        /// caller; the finally only disposes the DataSet.
        /// </summary>
        public static bool Usa(DatabaseConnection db, string Tabela)
        {
            dbUtils dbu = new dbUtils(db);
            bool blnRetorno = false;
            DataSet dsAtu = new DataSet();

            try
            {
                string strSQL = "SELECT NOME, ATUALIZAR FROM MULTI_TAB_ATU WHERE NOME = " + dbu.QuotedStr(Tabela);
                dsAtu = db.AsDataset(strSQL, "MULTI_TAB_ATU");

                if (dsAtu.Tables.Count > 0)
                {
                    if (dsAtu.Tables[0].Rows.Count > 0)
                    {
                        if (dsAtu.Tables[0].Rows[0]["ATUALIZAR"].ToString() == "S")
                        {
                            blnRetorno = true;
                        }
                        else { blnRetorno = false; }
                    }
                    else { blnRetorno = false; }    
                }
                else
                {
                    blnRetorno = false;
                }


            }
            finally
            {
                dsAtu.Dispose();
            }

            return blnRetorno;
        }

        public static bool TabelaEmUso(DatabaseConnection db, string Tabela)
        {
            return TabelaEmUso(db, Tabela, false);
        }

        /// <summary>
        /// Returns true when Tabela is flagged with ATUALIZAR "S" and its ATUALIZANDO value still
        /// converts to true after the wait below. The optional message is shown only in that case.
        /// </summary>
        public static bool TabelaEmUso(DatabaseConnection db, string Tabela, bool MostrarMensagem)
        {

            dbUtils dbu = new dbUtils(db);
            bool blnRetorno = false;
            DataSet dsMulti = new DataSet();

            try
            {
                string strSQL = "SELECT NOME, ATUALIZAR FROM MULTI_TAB_ATU WHERE NOME = " + dbu.QuotedStr(Tabela);
                dsMulti = db.AsDataset(strSQL, "MULTI_TAB_ATU");

                if (dsMulti.Tables.Count > 0)
                {
                    if (dsMulti.Tables[0].Rows.Count > 0)
                    {
                        string strNome = dsMulti.Tables[0].Rows[0]["NOME"].ToString();
                        string strAtualizar = dsMulti.Tables[0].Rows[0]["ATUALIZAR"].ToString();

                        // This is an ordinal string comparison, so a returned NOME that differs
                        // from Tabela in any character, including case, gives false.
                        if(strNome == Tabela && strAtualizar == "S") 
                        {
                            // Re-queries ATUALIZANDO back to back, with no pause, until it reads
                            // as false or five seconds pass. For example, a flag cleared after 2
                            // seconds ends the loop at that point.
                            DateTime dtTempoEspera = DateTime.Now.AddSeconds(5);

                            while (DateTime.Now < dtTempoEspera)
                            {
                                string strValor = db.SQL("SELECT ATUALIZANDO FROM MULTI_TAB_ATU WHERE NOME = " + dbu.QuotedStr(Tabela)).ToString();
                                bool blnValor = ConvertValue.ToBool(strValor);

                                if (!blnValor)
                                {
                                    break;
                                }

                            }
                            
                            // The flag is read once more after the loop. The result therefore
                            // reflects the state at that moment, whether the loop ended by break
                            // or by timeout.
                            blnRetorno = ConvertValue.ToBool(db.SQL("SELECT ATUALIZANDO FROM MULTI_TAB_ATU WHERE NOME = " + dbu.QuotedStr(Tabela)).ToString());
                        }
                        else { blnRetorno = false; }
                    }
                    else { blnRetorno = false; }
                }
                else
                {
                    blnRetorno = false;
                }

                // This is a non-short-circuit & on two bools. The message appears only when the
                // table is still busy and the caller asked for it.
                if (blnRetorno & MostrarMensagem)
                {
                    Msg.Information("O servidor está em processamento neste momento. Tente novamente daqui a pouco!");
                }

            }
            finally
            {
                dsMulti.Dispose();
            }
            
            return blnRetorno;
        }

        /// <summary>
        /// Returns true when the cached or freshly read STATUS is "M", and false for any other
        /// non-empty value. When STATUS cannot be read or is empty, it writes "M" into MULTI_GERAL
        /// and reports true even if that write fails, so every error path ends in true.
        /// </summary>
        public static bool IsMatriz(DatabaseConnection db)
        {
            bool blnRetorno = false;
            dbUtils dbu = new dbUtils(db);
            
            try
            {
                try
                {
                    if (String.IsNullOrEmpty(strMatriz))
                    {
                        strMatriz = db.SQL("SELECT STATUS FROM MULTI_GERAL").ToString();
                    }
                }
                catch
                {
                    strMatriz = "";
                }

                if (!String.IsNullOrEmpty(strMatriz))
                {
                    blnRetorno = (strMatriz == "M");
                }
                else
                {
                    // strMatriz stays empty after this update. The next call therefore queries
                    // MULTI_GERAL again, and only then caches "M" if the write took effect.
                    try
                    {
                        string strSQL = "UPDATE MULTI_GERAL SET STATUS = " + dbu.QuotedStr("M") + ";";
                        db.ToModify(strSQL);
                        blnRetorno = true;
                    }
                    catch
                    {
                        blnRetorno = true;
                    }
                }
            }
            catch
            {
                blnRetorno = true;
            }
            
            return blnRetorno;
        }

        public static bool PreencheID(DatabaseConnection db, String Tabela)
        {
            // When the table is not flagged for update, the result is true without calling
            // IsMatriz. Otherwise the result is IsMatriz's answer. Example: Usa true with STATUS
            // "F" gives false.
            return (Usa(db, Tabela)) ? (IsMatriz(db)) : true;
        }
    }
}
