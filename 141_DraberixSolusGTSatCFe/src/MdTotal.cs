/*
 * Reads the document total from a total table that must hold exactly one row, taking its id and
 * vCFe and then building the ICMS totals from the same DataSet. With no tables, no total table, or
 * a row count other than one, all three members stay null.
 */
using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    public class MdTotal
    {
        private int? _total_Id = null;
        private MdIcmsTot _icmsTot = null;
        private decimal? _vCFe = null;

        public MdTotal(DataSet dsCfe)
        {
            preenche(dsCfe);
        }

        public int? total_Id { get { return _total_Id; } }
        public MdIcmsTot icmsTot { get { return _icmsTot; } }
        public decimal? vCFe { get { return _vCFe; } }

        private void preenche(DataSet dsCfe)
        {
            if (dsCfe.Tables.Count > 0)
            {
                DataTable Dt = dsCfe.Tables["total"];
                if ((Dt != null) && (Dt.Rows.Count == 1))
                {
                    _total_Id = bsData.getInteiro(Dt.Rows[0], "total_Id");
                    _vCFe = bsData.getDecimal(Dt.Rows[0], "vCFe");

                    _icmsTot = new MdIcmsTot(dsCfe);
                }
            }
        }
    }
}
