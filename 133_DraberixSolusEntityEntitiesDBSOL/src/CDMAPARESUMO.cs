/*
 * Holds one record's counters and monetary totals as nullable fields behind get/set properties
 * that store values without checks or computation. No total is derived from another: the decimal?
 * properties are independent slots a caller fills one by one, and a value stays null until it is
 * set. Callers that add them must deal with nulls themselves, because lifted arithmetic turns any
 * null operand into a null result. Clone gives a separate copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDMAPARESUMO : ICloneable
    {
        /// <summary>
        /// ID is the only non-nullable field, so a fresh instance reads 0 here and null everywhere
        /// else.
        /// </summary>
        private int _ID;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// DTMAPA is a full DateTime?, so any time part set on it is kept; nothing truncates it to
        /// a date.
        /// </summary>
        private DateTime? _DTMAPA;

        public DateTime? DTMAPA
        {
            get { return _DTMAPA; }
            set { _DTMAPA = value; }
        }

        private int? _PDV;

        public int? PDV
        {
            get { return _PDV; }
            set { _PDV = value; }
        }

        private int? _NRECF;

        public int? NRECF
        {
            get { return _NRECF; }
            set { _NRECF = value; }
        }

        private int? _NRREDUC;

        public int? NRREDUC
        {
            get { return _NRREDUC; }
            set { _NRREDUC = value; }
        }

        private int? _COREINICIO;

        public int? COREINICIO
        {
            get { return _COREINICIO; }
            set { _COREINICIO = value; }
        }

        /// <summary>
        /// No order is enforced between COOINICIAL and COOFINAL: 500 and 480 are both accepted, and
        /// a count taken as COOFINAL - COOINICIAL + 1 would come out as -19.
        /// </summary>
        private int? _COOINICIAL;

        public int? COOINICIAL
        {
            get { return _COOINICIAL; }
            set { _COOINICIAL = value; }
        }

        private int? _COOFINAL;

        public int? COOFINAL
        {
            get { return _COOFINAL; }
            set { _COOFINAL = value; }
        }

        private int? _COCANCELFISCAL;

        public int? COCANCELFISCAL
        {
            get { return _COCANCELFISCAL; }
            set { _COCANCELFISCAL = value; }
        }

        /// <summary>
        /// GTINICIAL and GTTOTAL are stored independently; setting GTTOTAL does not check or adjust
        /// it against GTINICIAL or any total below.
        /// </summary>
        private decimal? _GTINICIAL;

        public decimal? GTINICIAL
        {
            get { return _GTINICIAL; }
            set { _GTINICIAL = value; }
        }

        private decimal? _GTTOTAL;

        public decimal? GTTOTAL
        {
            get { return _GTTOTAL; }
            set { _GTTOTAL = value; }
        }

        private decimal? _TOTBRUTO;

        public decimal? TOTBRUTO
        {
            get { return _TOTBRUTO; }
            set { _TOTBRUTO = value; }
        }

        /// <summary>
        /// TOTLIQ is not computed: after setting TOTBRUTO to 100 and TOTDESC to 10, TOTLIQ still
        /// reads null until a caller sets it.
        /// </summary>
        private decimal? _TOTLIQ;

        public decimal? TOTLIQ
        {
            get { return _TOTLIQ; }
            set { _TOTLIQ = value; }
        }

        private decimal? _TOTCANCEL;

        public decimal? TOTCANCEL
        {
            get { return _TOTCANCEL; }
            set { _TOTCANCEL = value; }
        }

        private decimal? _TOTDESC;

        public decimal? TOTDESC
        {
            get { return _TOTDESC; }
            set { _TOTDESC = value; }
        }

        private decimal? _TOTISENTO;

        public decimal? TOTISENTO
        {
            get { return _TOTISENTO; }
            set { _TOTISENTO = value; }
        }

        private decimal? _TOTNTRIB;

        public decimal? TOTNTRIB
        {
            get { return _TOTNTRIB; }
            set { _TOTNTRIB = value; }
        }

        private decimal? _TOTSUBSTRIB;

        public decimal? TOTSUBSTRIB
        {
            get { return _TOTSUBSTRIB; }
            set { _TOTSUBSTRIB = value; }
        }

        /// <summary>
        /// TOTTA through TOTTP are sixteen independent decimal? slots; nothing sums them, and
        /// adding them with + yields null if any one is null, for example TOTTA 5 plus TOTTB null
        /// gives null.
        /// </summary>
        private decimal? _TOTTA;

        public decimal? TOTTA
        {
            get { return _TOTTA; }
            set { _TOTTA = value; }
        }

        private decimal? _TOTTB;

        public decimal? TOTTB
        {
            get { return _TOTTB; }
            set { _TOTTB = value; }
        }

        private decimal? _TOTTC;

        public decimal? TOTTC
        {
            get { return _TOTTC; }
            set { _TOTTC = value; }
        }

        private decimal? _TOTTD;

        public decimal? TOTTD
        {
            get { return _TOTTD; }
            set { _TOTTD = value; }
        }

        private decimal? _TOTTE;

        public decimal? TOTTE
        {
            get { return _TOTTE; }
            set { _TOTTE = value; }
        }

        private decimal? _TOTTF;

        public decimal? TOTTF
        {
            get { return _TOTTF; }
            set { _TOTTF = value; }
        }

        private decimal? _TOTTG;

        public decimal? TOTTG
        {
            get { return _TOTTG; }
            set { _TOTTG = value; }
        }

        private decimal? _TOTTH;

        public decimal? TOTTH
        {
            get { return _TOTTH; }
            set { _TOTTH = value; }
        }

        private decimal? _TOTTI;

        public decimal? TOTTI
        {
            get { return _TOTTI; }
            set { _TOTTI = value; }
        }

        private decimal? _TOTTJ;

        public decimal? TOTTJ
        {
            get { return _TOTTJ; }
            set { _TOTTJ = value; }
        }

        private decimal? _TOTTK;

        public decimal? TOTTK
        {
            get { return _TOTTK; }
            set { _TOTTK = value; }
        }

        private decimal? _TOTTL;

        public decimal? TOTTL
        {
            get { return _TOTTL; }
            set { _TOTTL = value; }
        }

        private decimal? _TOTTM;

        public decimal? TOTTM
        {
            get { return _TOTTM; }
            set { _TOTTM = value; }
        }

        private decimal? _TOTTN;

        public decimal? TOTTN
        {
            get { return _TOTTN; }
            set { _TOTTN = value; }
        }

        private decimal? _TOTTO;

        public decimal? TOTTO
        {
            get { return _TOTTO; }
            set { _TOTTO = value; }
        }

        private decimal? _TOTTP;

        public decimal? TOTTP
        {
            get { return _TOTTP; }
            set { _TOTTP = value; }
        }

        /// <summary>
        /// DTALTER and HRALTER are separate fields, and nothing keeps them in step.
        /// </summary>
        private DateTime? _DTALTER;

        public DateTime? DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        private TimeSpan? _HRALTER;

        public TimeSpan? HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        private int? _IDSERVER;

        public int? IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        private string _ENVIADO;

        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        /// <summary>
        /// TOTNFISCAL and the three TOT*NFISCAL properties after it are separate from TOTBRUTO,
        /// TOTDESC, TOTCANCEL and TOTACRES; setting one never updates its counterpart.
        /// </summary>
        private decimal? _TOTNFISCAL;

        public decimal? TOTNFISCAL
        {
            get { return _TOTNFISCAL; }
            set { _TOTNFISCAL = value; }
        }

        private decimal? _TOTACRESNFISCAL;

        public decimal? TOTACRESNFISCAL
        {
            get { return _TOTACRESNFISCAL; }
            set { _TOTACRESNFISCAL = value; }
        }

        private decimal? _TOTDESCNFISCAL;

        public decimal? TOTDESCNFISCAL
        {
            get { return _TOTDESCNFISCAL; }
            set { _TOTDESCNFISCAL = value; }
        }

        private decimal? _TOTCANCNFISCAL;

        public decimal? TOTCANCNFISCAL
        {
            get { return _TOTCANCNFISCAL; }
            set { _TOTCANCNFISCAL = value; }
        }

        private decimal? _TOTACRES;

        public decimal? TOTACRES
        {
            get { return _TOTACRES; }
            set { _TOTACRES = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // Every field is a value type or an immutable string, so the shallow copy can take new
            // totals without touching the original; cast the result to CDMAPARESUMO.
            return this.MemberwiseClone();
        }
    }
}
