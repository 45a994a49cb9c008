/*
 * Holds one set of totals for a CODPDV on a DATA, tagged with ORIGEM_CONSULTA and the NUMECF and
 * NUMSERIEECF identifiers. It stores gross and net totals, sixteen lettered totals, and the
 * exempt, non-taxed, substitution, cancellation, discount and surcharge totals. The class computes
 * nothing and checks nothing, so any relation among these figures is for the code that fills and
 * reads the object. Comparing two instances, for example one per origin, also happens outside this
 * class. Clone returns a field-by-field copy.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela DIF_TOTALIZADORES
    /// </summary>
    public class DIF_TOTALIZADORES : ICloneable
    {
        /// <summary>
        /// CODPDV is the only non-nullable field; it reads 0 on a new instance, while every other
        /// value-typed field reads null.
        /// </summary>
        private int _CODPDV;
        private DateTime? _DATA;
        /// <summary>
        /// ORIGEM_CONSULTA is a free string; this class does not restrict it to any set of values.
        /// </summary>
        private string _ORIGEM_CONSULTA;
        /// <summary>
        /// The same pair is split across two types: NUMECF as a nullable int and NUMSERIEECF as a
        /// string.
        /// </summary>
        private int? _NUMECF;
        private string _NUMSERIEECF;
        /// <summary>
        /// TOTBRUTO and TOTLIQ are not linked by any code here. For example, TOTBRUTO 500 with
        /// TOTCANCEL 20 and TOTDESC 10 does not set TOTLIQ to 470; whatever value is assigned is
        /// kept.
        /// </summary>
        private decimal? _TOTBRUTO;
        private decimal? _TOTLIQ;
        /// <summary>
        /// There is one field for each letter from A through P (sixteen in all), each with a
        /// matching property. Adding a letter means adding both a field and a property in the same
        /// pattern.
        /// </summary>
        private decimal? _TOTTA;
        private decimal? _TOTTB;
        private decimal? _TOTTC;
        private decimal? _TOTTD;
        private decimal? _TOTTE;
        private decimal? _TOTTF;
        private decimal? _TOTTG;
        private decimal? _TOTTH;
        private decimal? _TOTTI;
        private decimal? _TOTTJ;
        private decimal? _TOTTK;
        private decimal? _TOTTL;
        private decimal? _TOTTM;
        private decimal? _TOTTN;
        private decimal? _TOTTO;
        private decimal? _TOTTP;
        /// <summary>
        /// Null means the value was never set, not zero. Summing these in caller code with the +
        /// operator gives null as soon as one operand is null, so use GetValueOrDefault when a zero
        /// is wanted.
        /// </summary>
        private decimal? _TOTISENTO;
        private decimal? _TOTNTRIB;
        private decimal? _TOTSUBSTRIB;
        /// <summary>
        /// Cancellations, discounts and surcharges are stored as given, and their sign is not
        /// enforced.
        /// </summary>
        private decimal? _TOTCANCEL;
        private decimal? _TOTDESC;
        private decimal? _TOTACRES;

        #region Propriedades
        public int CODPDV
        {
            get { return _CODPDV; }
            set { _CODPDV = value; }
        }

        public DateTime? DATA
        {
            get { return _DATA; }
            set { _DATA = value; }
        }

        public string ORIGEM_CONSULTA
        {
            get { return _ORIGEM_CONSULTA; }
            set { _ORIGEM_CONSULTA = value; }
        }

        public int? NUMECF
        {
            get { return _NUMECF; }
            set { _NUMECF = value; }
        }

        public string NUMSERIEECF
        {
            get { return _NUMSERIEECF; }
            set { _NUMSERIEECF = value; }
        }

        public decimal? TOTBRUTO
        {
            get { return _TOTBRUTO; }
            set { _TOTBRUTO = value; }
        }

        public decimal? TOTLIQ
        {
            get { return _TOTLIQ; }
            set { _TOTLIQ = value; }
        }

        public decimal? TOTTA
        {
            get { return _TOTTA; }
            set { _TOTTA = value; }
        }

        public decimal? TOTTB
        {
            get { return _TOTTB; }
            set { _TOTTB = value; }
        }

        public decimal? TOTTC
        {
            get { return _TOTTC; }
            set { _TOTTC = value; }
        }

        public decimal? TOTTD
        {
            get { return _TOTTD; }
            set { _TOTTD = value; }
        }

        public decimal? TOTTE
        {
            get { return _TOTTE; }
            set { _TOTTE = value; }
        }

        public decimal? TOTTF
        {
            get { return _TOTTF; }
            set { _TOTTF = value; }
        }

        public decimal? TOTTG
        {
            get { return _TOTTG; }
            set { _TOTTG = value; }
        }

        public decimal? TOTTH
        {
            get { return _TOTTH; }
            set { _TOTTH = value; }
        }

        public decimal? TOTTI
        {
            get { return _TOTTI; }
            set { _TOTTI = value; }
        }

        public decimal? TOTTJ
        {
            get { return _TOTTJ; }
            set { _TOTTJ = value; }
        }

        public decimal? TOTTK
        {
            get { return _TOTTK; }
            set { _TOTTK = value; }
        }

        public decimal? TOTTL
        {
            get { return _TOTTL; }
            set { _TOTTL = value; }
        }

        public decimal? TOTTM
        {
            get { return _TOTTM; }
            set { _TOTTM = value; }
        }

        public decimal? TOTTN
        {
            get { return _TOTTN; }
            set { _TOTTN = value; }
        }

        public decimal? TOTTO
        {
            get { return _TOTTO; }
            set { _TOTTO = value; }
        }

        public decimal? TOTTP
        {
            get { return _TOTTP; }
            set { _TOTTP = value; }
        }

        public decimal? TOTISENTO
        {
            get { return _TOTISENTO; }
            set { _TOTISENTO = value; }
        }

        public decimal? TOTNTRIB
        {
            get { return _TOTNTRIB; }
            set { _TOTNTRIB = value; }
        }

        public decimal? TOTSUBSTRIB
        {
            get { return _TOTSUBSTRIB; }
            set { _TOTSUBSTRIB = value; }
        }

        public decimal? TOTCANCEL
        {
            get { return _TOTCANCEL; }
            set { _TOTCANCEL = value; }
        }

        public decimal? TOTDESC
        {
            get { return _TOTDESC; }
            set { _TOTDESC = value; }
        }

        public decimal? TOTACRES
        {
            get { return _TOTACRES; }
            set { _TOTACRES = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// All fields are value types or strings, so the shallow copy is independent of the
            /// original.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
