/*
 * Reads one item of the det table by its det_Id and builds the item's product and tax objects from
 * the same DataSet, passing that id to them as their key.
 */
using System;
using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    /// <summary>
    /// One line item of the "det" table, with its product and tax groups keyed by det_Id.
    /// </summary>
    public class MdDet
    {
        private int? _det_Id = null;
        private int? _nItem = null;
        private MdProd _prod = null;
        private MdImposto _imposto = null;

        public MdDet(DataSet dsCfe, int? fk)
        {
            preenche(dsCfe, fk);
        }

        public int? det_Id { get { return _det_Id; } }
        public int? nItem { get { return _nItem; } }
        public MdProd prod { get { return _prod; } }
        public MdImposto imposto { get { return _imposto; } }

        private void preenche(DataSet dsCfe, int? fk)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                DataTable Dt = dsCfe.Tables["det"];
                DataRow[] Rows = Dt.Select(String.Format("det_Id = {0}", fk.Value.ToString()));
                // Exactly one matching row is required; no row or a duplicated det_Id leaves every
                // member null, so callers must check for null. E.g. fk 3 filters on det_Id = 3.
                if ((Rows != null) && (Rows.Length == 1))
                {
                    _det_Id = fk;
                    _nItem = bsData.getInteiro(Rows[0], "nItem");
                    _prod = new MdProd(dsCfe, _det_Id);
                    _imposto = new MdImposto(dsCfe, _det_Id);
                }
            }
        }
    }
}
