/*
 * Copies the issuer fields of the emit table's only row into read-only properties, once, while the
 * object is being built.
 */
using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    /// <summary>
    /// Issuer of the receipt, read from the single row of the "emit" table.
    /// </summary>
    public class MdEmit
    {
        private string _CNPJ = null;
        private string _xNome = null;
        private string _xFant = null;
        private string _IE = null;
        private string _cRegTrib = null;

        public MdEmit(DataSet dsCfe)
        {
            preenche(dsCfe);
        }

        public string CNPJ { get { return _CNPJ; } }
        public string xNome { get { return _xNome; } }
        public string xFant { get { return _xFant; } }
        public string IE { get { return _IE; } }
        public string cRegTrib { get { return _cRegTrib; } }

        private void preenche(DataSet dsCfe)
        {
            DataTable Dt = dsCfe.Tables["emit"];
            // A missing table or any row count other than one leaves all five properties null, so
            // a null CNPJ is the sign that no issuer was read.
            if ((Dt != null) && (Dt.Rows.Count == 1))
            {
                DataRow r = Dt.Rows[0];
                _CNPJ = bsData.getString(r, "CNPJ");
                _xNome = bsData.getString(r, "xNome");
                _xFant = bsData.getString(r, "xFant");
                _IE = bsData.getString(r, "IE");
                _cRegTrib = bsData.getString(r, "cRegTrib");
            }
        }
    }
}
