/*
 * Holds one product-accessory link and looks up the accessory's description in the database
 * whenever its barcode is set, keeping Descricao_Acessorio in step with CodBarra_Acessorio.
 */
using Draberix.Database;
namespace Draberix.Solus.Structs
{
    public struct ralmefenProdAces
    {
        #region Private Fields

        private int _Indice;
        private string _CodBarra_Principal;
        private string _CodBarra_Acessorio;
        private string _Descricao_Acessorio;
        private DatabaseConnection _db;
        private dbUtils _dbu;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Use this constructor before CodBarra_Acessorio is set. A parameterless new
        /// ralmefenProdAces() leaves _db null, so the setter's query call would throw
        /// NullReferenceException.
        /// </summary>
        public ralmefenProdAces(DatabaseConnection aDatabase)
        {
            _db = aDatabase;
            _dbu = new dbUtils(aDatabase);
            _Indice = 0;
            _CodBarra_Principal = string.Empty;
            _CodBarra_Acessorio = string.Empty;
            _Descricao_Acessorio = string.Empty;
        }

        public int Indice
        {
            get { return _Indice; }
            set { _Indice = value; }
        }

        public string CodBarra_Principal
        {
            get { return _CodBarra_Principal; }
            set { _CodBarra_Principal = value; }
        }

        public string CodBarra_Acessorio
        {
            get { return _CodBarra_Acessorio; }
            set
            {
                _CodBarra_Acessorio = value;
                // Runs one query on every assignment, even when the same barcode is set again. The
                // value goes through dbUtils.QuotedStr before being joined into the SQL text.
                _Descricao_Acessorio = _db.SQL("SELECT DESCRICAO FROM CDPRODUTOS WHERE CODBARRA = " + _dbu.QuotedStr(value)).ToString();
            }
        }

        /// <summary>
        /// Read-only: it changes only when CodBarra_Acessorio is set.
        /// </summary>
        public string Descricao_Acessorio
        {
            get { return _Descricao_Acessorio; }
        }
        #endregion Public Properties
    }
}
