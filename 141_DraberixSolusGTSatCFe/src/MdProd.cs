/*
 * Loads one item's product data from the prod table of a DataSet, choosing the row whose det_Id
 * equals the key passed in. All values are read once in the constructor and exposed only through
 * getters, so an instance does not change after creation. If the key is null, the table is absent
 * or empty, or the key matches zero or several rows, every field stays null.
 */
using System;
using System.Linq;

using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    public class MdProd
    {
        private int? _det_Id = null;
        private int? _prod_Id = null;

        private string _cProd = null;
        private string _cEAN = null;
        private string _xProd = null;
        private string _NCM = null;
        private string _CFOP = null;
        private string _uCom = null;
        private decimal? _qCom = null;
        private decimal? _vUnCom = null;
        private decimal? _vProd = null;
        private string _indRegra = null;
        private decimal? _vDesc = null;
        private decimal? _vOutro = null;
        private decimal? _vItem = null;
        private decimal? _vRatDesc = null;
        private decimal? _vRatAcr = null;
        public MdProd(DataSet dsCfe, int? fk)
        {
            preenche(dsCfe, fk);
        }
        public int? det_Id { get { return _det_Id; } }
        public int? prod_Id { get { return _prod_Id; } }
        public string cProd { get { return _cProd; } }
        public string cEAN { get { return _cEAN; } }
        public string xProd { get { return _xProd; } }
        public string NCM { get { return _NCM; } }
        public string CFOP { get { return _CFOP; } }
        public string uCom { get { return _uCom; } }
        public decimal? qCom { get { return _qCom; } }
        public decimal? vUnCom { get { return _vUnCom; } }
        public decimal? vProd { get { return _vProd; } }
        public string indRegra { get { return _indRegra; } }
        public decimal? vDesc { get { return _vDesc; } }
        public decimal? vOutro { get { return _vOutro; } }
        public decimal? vItem { get { return _vItem; } }
        public decimal? vRatDesc { get { return _vRatDesc; } }
        public decimal? vRatAcr { get { return _vRatAcr; } }

        /// <summary>
        /// Each failed guard returns with all fields still null; det_Id is set only on success, so
        /// a null det_Id marks a failed lookup.
        /// </summary>
        private void preenche(DataSet dsCfe, int? fk)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                DataTable Dt = dsCfe.Tables["prod"];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    // The filter is built as text, e.g. a key of 7 yields det_Id = 7, which
                    // DataTable.Select evaluates against each row.
                    DataRow[] Rows = Dt.Select(String.Format("det_Id = {0}", fk.Value.ToString()));
                    // Exactly one match is required; duplicate rows are treated like no match
                    // rather than picking one.
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _det_Id = fk;
                        // Columns are read by name through bsData into nullable fields, so each
                        // value can be null independently of the others.
                        _prod_Id = bsData.getInteiro(Rows[0], "prod_Id");
                        _cProd = bsData.getString(Rows[0], "cProd");
                        _cEAN = bsData.getString(Rows[0], "cEAN");
                        _xProd = bsData.getString(Rows[0], "xProd");
                        _NCM = bsData.getString(Rows[0], "NCM");
                        _CFOP = bsData.getString(Rows[0], "CFOP");
                        _uCom = bsData.getString(Rows[0], "uCom");
                        _qCom = bsData.getDecimal(Rows[0], "qCom");
                        _vUnCom = bsData.getDecimal(Rows[0], "vUnCom");
                        _vProd = bsData.getDecimal(Rows[0], "vProd");
                        _indRegra = bsData.getString(Rows[0], "indRegra");
                        _vDesc = bsData.getDecimal(Rows[0], "vDesc");
                        _vOutro = bsData.getDecimal(Rows[0], "vOutro");
                        _vItem = bsData.getDecimal(Rows[0], "vItem");
                        _vRatDesc = bsData.getDecimal(Rows[0], "vRatDesc");
                        _vRatAcr = bsData.getDecimal(Rows[0], "vRatAcr");
                    }
                }
            }
        }
    }
}
