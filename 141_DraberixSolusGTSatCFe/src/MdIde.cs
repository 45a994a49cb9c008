/*
 * Copies the header fields of the ide table's only row into read-only properties, once, inside the
 * constructor.
 */
using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    /// <summary>
    /// Identification of the receipt, read from the single row of the "ide" table.
    /// </summary>
    public class MdIde
    {
        private string _cUF = null;
        private string _cNF = null;
        private string _mod = null;
        private string _nserieSAT = null;
        /// <summary>
        /// nCFe is the only numeric field; every other header value is read through getString and
        /// kept as a string, so callers format or parse dEmi and hEmi themselves.
        /// </summary>
        private int? _nCFe = null;
        private string _dEmi = null;
        private string _hEmi = null;
        private string _tpAmb = null;
        private string _CNPJ = null;
        private string _signAC = null;
        private string _numeroCaixa = null;

        public MdIde(DataSet dsCfe)
        {
            preenche(dsCfe);
        }

        public string cUF { get { return _cUF; } }
        public string cNF { get { return _cNF; } }
        public string mod { get { return _mod; } }
        public string nserieSAT { get { return _nserieSAT; } }
        public int? nCFe { get { return _nCFe; } }
        public string dEmi { get { return _dEmi; } }
        public string hEmi { get { return _hEmi; } }
        public string tpAmb { get { return _tpAmb; } }
        public string CNPJ { get { return _CNPJ; } }
        public string signAC { get { return _signAC; } }
        public string numeroCaixa { get { return _numeroCaixa; } }

        private void preenche(DataSet dsCfe)
        {
            DataTable Dt = dsCfe.Tables["ide"];
            // A missing ide table, or any row count other than one, leaves every property null;
            // e.g. a DataSet holding two ide rows yields a header with nCFe and CNPJ both null,
            // not the first row's values.
            if ((Dt != null) && (Dt.Rows.Count == 1))
            {
                DataRow r = Dt.Rows[0];
                _cUF = bsData.getString(r, "cUF");
                _cNF = bsData.getString(r, "cNF");
                _mod = bsData.getString(r, "mod");
                _nserieSAT = bsData.getString(r, "nserieSAT");
                _nCFe = bsData.getInteiro(r, "nCFe");
                _dEmi = bsData.getString(r, "dEmi");
                _hEmi = bsData.getString(r, "hEmi");
                _tpAmb = bsData.getString(r, "tpAmb");
                _CNPJ = bsData.getString(r, "CNPJ");
                _signAC = bsData.getString(r, "signAC");
                _numeroCaixa = bsData.getString(r, "numeroCaixa");
            }
        }
    }
}
