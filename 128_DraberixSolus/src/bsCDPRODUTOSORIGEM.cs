/*
 * Keeps the product links stored in CDPRODUTOORIGEM for one origin and remote-import code. Open
 * reads the rows for that pair and rebuilds the public Tab list from them. Save replaces the
 * pair's rows with a given list, deleting first and then inserting one row per entry through the
 * shared SqlAssistant. Errors are logged and shown to the user rather than thrown to the caller.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Sql_Assistant;
using System.Collections.Generic;
using Draberix.Class;

namespace Draberix.Solus
{
    public class bsCDPRODUTOSORIGEM
    {
        public List<dtCDPRODUTOORIGEM> Tab;
        private DatabaseConnection db;
        private SqlAssistant sa;

        public bsCDPRODUTOSORIGEM(DatabaseConnection adb, SqlAssistant asa)
        {
            this.db = adb;
            this.sa = asa;
            this.Tab = new List<dtCDPRODUTOORIGEM>();
        }

        public void Open(string idOrigem, string idImpRemota)
        {
            try
            {
                int nIdOrigem;
                int nIdImpRemota;
                // Both ids must parse as int. Null or non-numeric text throws ArgumentException,
                // which the catch logs, and Tab keeps its old contents because Clear has not run
                // yet.
                if (!int.TryParse(idOrigem, out nIdOrigem) || !int.TryParse(idImpRemota, out nIdImpRemota))
                    throw new ArgumentException("Identificador inválido");

                // Only the parsed integers are concatenated into the SQL, so only numeric text
                // reaches the query.
                String sSql = "SELECT * FROM CDPRODUTOORIGEM WHERE IDCDORIGEM = " + nIdOrigem.ToString() + " AND CODIMP_REMOTA = " + nIdImpRemota.ToString();
                DataSet ds = db.AsDataset(sSql);

                // Tab is cleared only after the query returns, so a failing query leaves the
                // previous rows in place.
                this.Tab.Clear();
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            int codImpRemota = ConvertValue.ToInt("CODIMP_REMOTA", i, ds);
                            int codProd = ConvertValue.ToInt("CODPROD", i, ds);
                            int idCdOrigem = ConvertValue.ToInt("IDCDORIGEM", i, ds);

                            this.Tab.Add(new dtCDPRODUTOORIGEM(codProd, idCdOrigem, codImpRemota));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String Erro = "Erro ao consultar dados da tabela CDPRODUTOORIGEM";
                Global.logEv.Save(Erro, ex);
                Msg.Error(Erro);
            }
        }

        public bool Save(List<dtCDPRODUTOORIGEM> lstProdutoOrigens, int codImpRemota, int idOrigem)
        {
            try
            {
                // Save replaces rather than merges. If the list holds 3 products and every insert
                // succeeds, the pair ends with those 3 rows.
                string sSql = "DELETE FROM CDPRODUTOORIGEM "
                            + "WHERE IDCDORIGEM = " + idOrigem.ToString()
                            + " AND CODIMP_REMOTA = " + codImpRemota.ToString();

                if (db.ToModify(sSql))
                {
                    // An empty list still runs the delete and returns true, which leaves the pair
                    // with no rows.
                    if (lstProdutoOrigens.Count > 0)
                    {
                        for (int i = 0; i < lstProdutoOrigens.Count; i++)
                        {
                            String codProd = ConvertValue.ToString(lstProdutoOrigens[i].CODPROD);
                            // The SqlAssistant is shared, so Clear runs before each row to drop
                            // the fields from the previous insert.
                            sa.Clear();
                            sa.Table = "CDPRODUTOORIGEM";
                            sa.AddField("CODIMP_REMOTA", codImpRemota);
                            sa.AddField("CODPROD", codProd);
                            sa.AddField("IDCDORIGEM", idOrigem);
                            // A failed insert stops the loop and returns false. The delete and any
                            // rows inserted before it remain.
                            if (!sa.Insert("IDCDPRODUTOORIGEM"))
                            {
                                Global.logEv.Save("Erro ao gravar a lista de origem no banco de dados!");
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                String Erro = "Erro ao gravar a lista de origem no banco de dados!";
                Global.logEv.Save(Erro, ex);
                Msg.Error(Erro);
                return false;
            }
        }
    }
}
