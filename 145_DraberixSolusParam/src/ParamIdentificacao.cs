using System;
using System.Data;

namespace Draberix.Solus.Param
{
    /// <summary>
    /// Parâmetros de Identificação de PV.
    /// </summary>
    public class ParamIdentificacao
    {
        /// <summary>
        /// Identificador da tela emissora da venda (PDV)
        /// </summary>
        public int identificadorPV = -1;
        /// <summary>
        /// Nome do PDV emissor.
        /// </summary>
        public string descrModulo = "";
        /// <summary>
        /// Módulo de sistema do PDV emissor.
        /// </summary>
        public string pontovenda = "";
        /// <summary>
        /// Código da Origem da venda emissora.
        /// </summary>
        public int idOrigem = -1;
        /// <summary>
        /// Nome da Origem da venda.
        /// </summary>
        public string descrOrigem = "";

        /// <summary>
        /// Coleta informações importantes sobre o PV em questão.
        /// </summary>
        public bool Open(int identPV, string modulo)
        {
            // Every failure, including a query error, is turned into a false return, so callers
            // cannot tell "not found" from "database error".
            try
            {
                // With no connection, or one that is not Open, the method returns false without
                // touching any field.
                if (Solus.Param.Dados.db != null && Dados.db.Status == Database.enmDatabaseStatus.Connected)
                {
                    // identPV is an int, so its text cannot break the SQL. The module string has
                    // single quotes doubled, and null is treated as empty. Example: O'X becomes
                    // O''X.
                    DataSet ds = Dados.db.AsDataset(" SELECT PV.IDCDORIGEM, PV.DESCRICAO, O.DESCRICAO AS ORIGEM "+
                                                    " FROM PARAM_PONTOVENDA PV INNER JOIN CDORIGEM O ON (PV.IDCDORIGEM = O.IDCDORIGEM) "+
                                                    " WHERE IDENTIFICADORPV = " + identPV.ToString() +" AND PONTOVENDA = '"+(modulo ?? "").Replace("'", "''")+"'");

                    // Only the first table and its first row are used. If more than one row
                    // matches, the extra rows are ignored.
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // The fields are only assigned after a row is found, so a failed Open
                            // leaves the previous values in place.
                            identificadorPV = identPV;
                            descrModulo = Class.ConvertValue.ToString("DESCRICAO", ds);
                            // pontovenda keeps the caller's string, not the escaped copy, and is
                            // null if null was passed.
                            pontovenda = modulo;
                            idOrigem = Class.ConvertValue.ToInt("IDCDORIGEM", ds);
                            descrOrigem = Class.ConvertValue.ToString("ORIGEM", ds);

                            return true;
                        }
                    }                        
                }
                
                // Reached when there is no usable connection or no matching row.
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
