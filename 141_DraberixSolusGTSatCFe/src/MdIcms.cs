/*
 * Finds the ICMS row of one tax group by imposto_Id, then searches each known ICMS child table for
 * the row carrying that ICMS_Id and copies its origin, CST or CSOSN, rate and value. Both lookups
 * need exactly one match. The properties are read-only and are filled once by the constructor.
 */
using System;
using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    /// <summary>
    /// ICMS group of one item: the "ICMS" row of the item and the one child group under it
    /// (ICMS00, ICMS40, ICMSSN102 or ICMSSN900). Nothing found leaves every member null.
    /// </summary>
    public class MdIcms
    {
        /// <summary>
        /// Search order of the child tables; it also decides which table wins when more than one
        /// holds a row for the same ICMS_Id.
        /// </summary>
        private static readonly string[] Grupos = { "ICMS00", "ICMS40", "ICMSSN102", "ICMSSN900" };

        private int? _ICMS_Id = null;
        private int? _imposto_Id = null;
        private string _Orig = null;
        private string _CST = null;
        private string _CSOSN = null;
        private decimal? _pICMS = null;
        private decimal? _vICMS = null;

        public MdIcms(DataSet dsCfe, int? fk)
        {
            preenche(dsCfe, fk);
        }

        public int? ICMS_Id { get { return _ICMS_Id; } }
        public int? imposto_Id { get { return _imposto_Id; } }
        public string Orig { get { return _Orig; } }
        public string CST { get { return _CST; } }
        public string CSOSN { get { return _CSOSN; } }
        public decimal? pICMS { get { return _pICMS; } }
        public decimal? vICMS { get { return _vICMS; } }

        private void preenche(DataSet dsCfe, int? fk)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                DataTable Dt = dsCfe.Tables["ICMS"];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    DataRow[] Rows = Dt.Select(String.Format("imposto_Id = {0}", fk.Value.ToString()));
                    // Zero or several ICMS rows for the key leave everything null; with exactly
                    // one row the two ids are set even if no child group matches afterwards.
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _imposto_Id = fk;
                        _ICMS_Id = bsData.getInteiro(Rows[0], "ICMS_Id");

                        // The loop does not stop at the first match, so a later table overwrites
                        // an earlier one: with rows for ICMS_Id 7 in both ICMS00 and ICMSSN102,
                        // the values come from ICMSSN102.
                        foreach (string grupo in Grupos)
                        {
                            DataTable DtG = dsCfe.Tables[grupo];
                            if (DtG == null) continue;
                            DataRow[] RowsG = DtG.Select(String.Format("ICMS_Id = {0}", _ICMS_Id.Value.ToString()));
                            if (RowsG.Length != 1) continue;
                            _Orig = bsData.getString(RowsG[0], "Orig");
                            _CST = bsData.getString(RowsG[0], "CST");
                            _CSOSN = bsData.getString(RowsG[0], "CSOSN");
                            _pICMS = bsData.getDecimal(RowsG[0], "pICMS");
                            _vICMS = bsData.getDecimal(RowsG[0], "vICMS");
                        }
                    }
                }
            }
        }
    }
}
