/*
 * Holds one CDDOCFISCALTRANSPORTE row: links to other records, document number, series and status,
 * dates, amounts, tax codes, place codes and audit fields. Each property only stores and returns
 * its private field, so nothing is validated, rounded or derived here. For example, setting
 * VLRTOTAL does not recompute VLRPRESTSERVICO, VLRBASEICMS or VLRICMS, and any consistency between
 * them must be kept by the code that fills the object. Clone returns a field-by-field copy that
 * can be edited apart from the original.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela CDDOCFISCALTRANSPORTE
    /// </summary>
    public class CDDOCFISCALTRANSPORTE : ICloneable
    {
    
        /// <summary>
        /// Only this key and NRDOC are non-nullable value types. On a new instance they read 0,
        /// while every other value-typed field reads null, so 0 here cannot be told apart from a
        /// value that was never set.
        /// </summary>
        private int _ID_CDDOCFISCALTRANSPORTE;
        /// <summary>
        /// The same IDREF and IDLANCTELAS pair of names appears on LANC_FIN; nothing in this class
        /// ties the two together.
        /// </summary>
        private int? _IDREF;
        private string _IDLANCTELAS;
        private int? _CODTRANS;
        /// <summary>
        /// NRDOC is a long, so numbers above int.MaxValue (2,147,483,647) still fit.
        /// </summary>
        private long _NRDOC;
        /// <summary>
        /// FIS_DOC_CLASSE_CONSUMO has a field with this same name, ID_FIS_DOC_ICMS.
        /// </summary>
        private int? _ID_FIS_DOC_ICMS;
        private string _SERIE;
        private string _SUBSERIE;
        private string _STATUS;
        private DateTime? _DTEMISSAO;
        private DateTime? _DTPRESTSERVICO;
        /// <summary>
        /// The amounts are decimal?, so null is kept distinct from 0. In C#, arithmetic on nullable
        /// decimals gives null if either side is null. For example, VLRTOTAL 100 minus a null
        /// VLRDESC yields null, not 100. Callers that want 0 must use GetValueOrDefault.
        /// </summary>
        private decimal? _VLRTOTAL;
        private decimal? _VLRDESC;
        private decimal? _VLRPRESTSERVICO;
        private decimal? _VLRBASEICMS;
        private decimal? _VLRICMS;
        private decimal? _VLRNAOTRIB;
        private int? _TIPO_FRETE;
        private string _OBS;
        private string _CODIBGE_MUNICIPIO_CLIENTE;
        /// <summary>
        /// This name uses the prefix CODIGOIBGE while the other three use CODIBGE, so code that
        /// maps columns by name must use it exactly as written.
        /// </summary>
        private string _CODIGOIBGE_MUNICIPIO_TRANS;
        private string _CODIBGE_MUNICIPIO_ORIG;
        private string _CODIBGE_MUNICIPIO_DEST;
        private int? _IDINFOCOMPLEMENTAR;
        /// <summary>
        /// The two key strings are stored as given, with no length or format check.
        /// </summary>
        private string _CHAVECTE;
        private int? _TIPOCTE;
        private string _CHAVECTEREFERENCIADO;
        private string _CSTICMS;
        private int? _CFOP_DOC;
        private int? _CFOP_DESTINO;
        private decimal? _ALIQICMS;
        /// <summary>
        /// DTALTER and CODUSER are ordinary settable values; nothing here stamps them when other
        /// properties change.
        /// </summary>
        private DateTime? _DTALTER;
        private int? _CODUSER;
        private string _COD_DOC_ICMS;

        #region Propriedades
        public int ID_CDDOCFISCALTRANSPORTE
        {
            get { return _ID_CDDOCFISCALTRANSPORTE; }
            set { _ID_CDDOCFISCALTRANSPORTE = value; }
        }

        public int? IDREF
        {
            get { return _IDREF; }
            set { _IDREF = value; }
        }

        public string IDLANCTELAS
        {
            get { return _IDLANCTELAS; }
            set { _IDLANCTELAS = value; }
        }

        public int? CODTRANS
        {
            get { return _CODTRANS; }
            set { _CODTRANS = value; }
        }

        public long NRDOC
        {
            get { return _NRDOC; }
            set { _NRDOC = value; }
        }

        public int? ID_FIS_DOC_ICMS
        {
            get { return _ID_FIS_DOC_ICMS; }
            set { _ID_FIS_DOC_ICMS = value; }
        }

        public string SERIE
        {
            get { return _SERIE; }
            set { _SERIE = value; }
        }

        public string SUBSERIE
        {
            get { return _SUBSERIE; }
            set { _SUBSERIE = value; }
        }

        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        public DateTime? DTEMISSAO
        {
            get { return _DTEMISSAO; }
            set { _DTEMISSAO = value; }
        }

        public DateTime? DTPRESTSERVICO
        {
            get { return _DTPRESTSERVICO; }
            set { _DTPRESTSERVICO = value; }
        }

        public decimal? VLRTOTAL
        {
            get { return _VLRTOTAL; }
            set { _VLRTOTAL = value; }
        }

        public decimal? VLRDESC
        {
            get { return _VLRDESC; }
            set { _VLRDESC = value; }
        }

        public decimal? VLRPRESTSERVICO
        {
            get { return _VLRPRESTSERVICO; }
            set { _VLRPRESTSERVICO = value; }
        }

        public decimal? VLRBASEICMS
        {
            get { return _VLRBASEICMS; }
            set { _VLRBASEICMS = value; }
        }

        public decimal? VLRICMS
        {
            get { return _VLRICMS; }
            set { _VLRICMS = value; }
        }

        public decimal? VLRNAOTRIB
        {
            get { return _VLRNAOTRIB; }
            set { _VLRNAOTRIB = value; }
        }

        public int? TIPO_FRETE
        {
            get { return _TIPO_FRETE; }
            set { _TIPO_FRETE = value; }
        }

        public string OBS
        {
            get { return _OBS; }
            set { _OBS = value; }
        }

        public string CODIBGE_MUNICIPIO_CLIENTE
        {
            get { return _CODIBGE_MUNICIPIO_CLIENTE; }
            set { _CODIBGE_MUNICIPIO_CLIENTE = value; }
        }

        public string CODIGOIBGE_MUNICIPIO_TRANS
        {
            get { return _CODIGOIBGE_MUNICIPIO_TRANS; }
            set { _CODIGOIBGE_MUNICIPIO_TRANS = value; }
        }

        public string CODIBGE_MUNICIPIO_ORIG
        {
            get { return _CODIBGE_MUNICIPIO_ORIG; }
            set { _CODIBGE_MUNICIPIO_ORIG = value; }
        }

        public string CODIBGE_MUNICIPIO_DEST
        {
            get { return _CODIBGE_MUNICIPIO_DEST; }
            set { _CODIBGE_MUNICIPIO_DEST = value; }
        }

        public int? IDINFOCOMPLEMENTAR
        {
            get { return _IDINFOCOMPLEMENTAR; }
            set { _IDINFOCOMPLEMENTAR = value; }
        }

        public string CHAVECTE
        {
            get { return _CHAVECTE; }
            set { _CHAVECTE = value; }
        }

        public int? TIPOCTE
        {
            get { return _TIPOCTE; }
            set { _TIPOCTE = value; }
        }

        public string CHAVECTEREFERENCIADO
        {
            get { return _CHAVECTEREFERENCIADO; }
            set { _CHAVECTEREFERENCIADO = value; }
        }

        public string CSTICMS
        {
            get { return _CSTICMS; }
            set { _CSTICMS = value; }
        }

        public int? CFOP_DOC
        {
            get { return _CFOP_DOC; }
            set { _CFOP_DOC = value; }
        }

        public int? CFOP_DESTINO
        {
            get { return _CFOP_DESTINO; }
            set { _CFOP_DESTINO = value; }
        }

        public decimal? ALIQICMS
        {
            get { return _ALIQICMS; }
            set { _ALIQICMS = value; }
        }

        public DateTime? DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        public int? CODUSER
        {
            get { return _CODUSER; }
            set { _CODUSER = value; }
        }

        public string COD_DOC_ICMS
        {
            get { return _COD_DOC_ICMS; }
            set { _COD_DOC_ICMS = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// A shallow copy is enough here because every field is a value type, a nullable value
            /// type or an immutable string.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
