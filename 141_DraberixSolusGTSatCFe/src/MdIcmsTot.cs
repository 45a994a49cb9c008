/*
 * Reads the receipt's totals for products, discount, ICMS, PIS, COFINS and other charges from the
 * ICMSTot table into read-only nullable decimals.
 */
using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    /// <summary>
    /// Tax totals of the receipt, read from the single row of the "ICMSTot" table.
    /// </summary>
    public class MdIcmsTot
    {
        private decimal? _vICMS = null;
        private decimal? _vProd = null;
        private decimal? _vDesc = null;
        private decimal? _vPIS = null;
        private decimal? _vCOFINS = null;
        private decimal? _vOutro = null;

        public MdIcmsTot(DataSet dsCfe)
        {
            preenche(dsCfe);
        }

        public decimal? vICMS { get { return _vICMS; } }
        public decimal? vProd { get { return _vProd; } }
        public decimal? vDesc { get { return _vDesc; } }
        public decimal? vPIS { get { return _vPIS; } }
        public decimal? vCOFINS { get { return _vCOFINS; } }
        public decimal? vOutro { get { return _vOutro; } }

        private void preenche(DataSet dsCfe)
        {
            DataTable Dt = dsCfe.Tables["ICMSTot"];
            // Only a table with exactly one row is read. If the table is missing or empty, or has
            // several rows, all six totals stay null rather than zero, so a caller summing them
            // must treat null apart from 0.
            if ((Dt != null) && (Dt.Rows.Count == 1))
            {
                DataRow r = Dt.Rows[0];
                _vICMS = bsData.getDecimal(r, "vICMS");
                _vProd = bsData.getDecimal(r, "vProd");
                _vDesc = bsData.getDecimal(r, "vDesc");
                _vPIS = bsData.getDecimal(r, "vPIS");
                _vCOFINS = bsData.getDecimal(r, "vCOFINS");
                _vOutro = bsData.getDecimal(r, "vOutro");
            }
        }
    }
}
