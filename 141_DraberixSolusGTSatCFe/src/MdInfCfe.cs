/*
 * Builds a read-only model of one CFe from a DataSet: the constructor fills ide, emitente, one
 * MdDet per row of the det table, and total, in that order. When the DataSet has no tables at all,
 * every part stays null.
 */
using System.Collections.Generic;

using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    public class MdInfCfe
    {
        private MdIde _ide = null;
        private MdEmit _emitente = null;
        private List<MdDet> _detalhe = null;
        private MdTotal _total = null;

        public MdInfCfe(DataSet dsCfe)
        {
            preenche(dsCfe);
        }

        public MdIde ide { get { return _ide; } }
        public MdEmit emitente { get { return _emitente; } }
        public List<MdDet> detalhe { get { return _detalhe; } }
        public MdTotal total { get { return _total; } }

        private void preenche(DataSet dsCfe)
        {
            if (dsCfe.Tables.Count > 0)
            {
                _ide = new MdIde(dsCfe);
                _emitente = new MdEmit(dsCfe);
                _detalhe = new List<MdDet>();

                DataTable Dt = dsCfe.Tables["det"];
                // Assumes a det table exists whenever any table does; each row's det_Id is passed
                // to MdDet to pick that item's data.
                foreach (DataRow r in Dt.Rows)
                {
                    int? det_Id = bsData.getInteiro(r, "det_Id");
                    MdDet det = new MdDet(dsCfe, det_Id);

                    _detalhe.Add(det);
                }

                _total = new MdTotal(dsCfe);
            }
        }

    }
}
