/*
 * Deletes financial entries along with their cheques and apportionment rows. The first Start finds
 * every LANC_FIN id tied to a reference id and screen code, then calls the second Start for each
 * id. The second Start deletes the LANC_CHEQUES and LANC_FIN_RATEIOS rows and then the LANC_FIN
 * row. The batch path throws away each per-entry result.
 */
using System.Collections.Generic;
using Draberix.Database;
using System.Data;
using Draberix.Class;

namespace Draberix.Solus.Financeiro.BLL
{
    public class clsRemoverLancamento
    {
        DatabaseConnection db;
        dbUtils dbu;

        public clsRemoverLancamento(DatabaseConnection aDatabase, dbUtils aDbUtils)
        {
            db = aDatabase;
            dbu = aDbUtils;
        }

        /// <summary>
        /// strLancTelas is quoted through dbu.QuotedStr, while intIDRef goes in as a bare number; a
        /// null dataset, no table or no rows deletes nothing.
        /// </summary>
        public void Start(int intIDRef, string strLancTelas)
        {
            bool apCh;
            bool apRat;
            bool ap;
            List<int> listIDLanc = new List<int>();

            DataSet ds = db.AsDataset($"SELECT IDLANCFIN FROM LANC_FIN WHERE IDREF = {intIDRef} AND IDLANCTELAS = {dbu.QuotedStr(strLancTelas)}", "LANC_FIN");

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // All ids are read into the list before any delete runs, so the deletes never
                // touch the dataset being read.
                for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                    listIDLanc.Add(ConvertValue.ToInt("IDLANCFIN", i, ds));
    
                if (listIDLanc.Count > 0)
                    foreach (int l in listIDLanc)
                        Start(l, out apCh, out apRat, out ap);
            }
        }

        /// <summary>
        /// Each out flag holds the db.ToModify result of its own delete, and the three deletes run
        /// one after another regardless of earlier results.
        /// </summary>
        public void Start(int intIDLancamento, out bool blnApagouCheques, out bool blnApagouRateios, out bool blnApagouLancamento)
        {
            blnApagouCheques = false;
            blnApagouRateios = false;
            blnApagouLancamento = false;

            // Child rows keyed by IDLANCFIN go first and the entry row itself goes last.
            string sqlExclCheque = $"DELETE FROM LANC_CHEQUES WHERE IDLANCFIN = {intIDLancamento}";
            blnApagouCheques = db.ToModify(sqlExclCheque);

            string sqlExclRat = $"DELETE FROM LANC_FIN_RATEIOS WHERE IDLANCFIN = {intIDLancamento}";
            blnApagouRateios = db.ToModify(sqlExclRat);

            string sqlExclLfin = $"DELETE FROM LANC_FIN WHERE IDLANCFIN = {intIDLancamento}";
            blnApagouLancamento = db.ToModify(sqlExclLfin);

        }
    }
}
