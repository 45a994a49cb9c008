/*
 * Holds one record as a mutable set of properties, each a plain get/set over its own private field
 * with no validation, defaulting or side effects, and offers a shallow copy through ICloneable.
 * Several nullable int properties share their name with the int keys of the sibling classes
 * OSSTATUS, OSATENDSTATUS, OS_TIPOEQ and OS_MODELOEQ. OSITENS and OSHISTORICO in turn carry this
 * class's CODOS. Nothing here looks those values up or checks that they exist, and properties may
 * be set in any order.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class OS : ICloneable
    {
        /// <summary>
        /// CODOS is the only non-nullable field, so a new instance reads 0 until it is set. Every
        /// other value-type field starts as null and can be set back to null, which callers must
        /// tell apart from zero.
        /// </summary>
        private int _CODOS;
        /// <summary>
        /// The date and the time of day live in separate fields, a DateTime? and a TimeSpan?, and
        /// no member here merges them. Any DateTime put in DTEMISSAO keeps whatever time part it
        /// was given, regardless of HREMISSAO.
        /// </summary>
        private DateTime? _DTEMISSAO;
        private TimeSpan? _HREMISSAO;
        private int? _CODCLI;
        private string _RAZAOSOCIAL;
        private string _FONE;
        private string _FAX;
        private string _SOLICITANTE;
        private string _EMAIL;
        private int? _CODTIPOEQ;
        private int? _CODMODELOEQ;
        private string _EQUIPAMENTO;
        private string _NRPATRI;
        private string _NRSERIE;
        private string _ACESSORIOS;
        private string _DEF_RELAT;
        private string _SERV_REALIZADO;
        /// <summary>
        /// HRINICIO, HRTERMINO, DTINICIO and DTTERMINO are four independent fields. No code here
        /// checks that a start comes before its end or that both halves of a pair are set.
        /// </summary>
        private TimeSpan? _HRINICIO;
        private TimeSpan? _HRTERMINO;
        private int? _CODVENDEDOR;
        private decimal? _VLRPECAS;
        private decimal? _VLRSERVICO;
        private decimal? _VLRDESLOCAMENTO;
        /// <summary>
        /// VLRSUBTOTAL and VLRTOTAL are stored, not computed. Setting VLRPECAS, VLRSERVICO,
        /// VLRDESLOCAMENTO or VLRDESCONTO leaves them unchanged, so any relation callers expect
        /// among these values has to be kept by the code that sets them.
        /// </summary>
        private decimal? _VLRSUBTOTAL;
        private decimal? _VLRDESCONTO;
        private decimal? _VLRTOTAL;
        private int? _CODCOND;
        private int? _CODOSSTATUS;
        private int? _CODOSATENDSTATUS;
        private DateTime? _DTINICIO;
        private DateTime? _DTTERMINO;
        private string _PERIODO;
        private decimal? _KMSAIDA;
        private decimal? _KMCHEGADA;
        /// <summary>
        /// KMRODADO is likewise stored and does not follow the other two: with KMSAIDA 100 and
        /// KMCHEGADA 130 it still reads null until a caller sets it.
        /// </summary>
        private decimal? _KMRODADO;
        private string _OBS;

        public int CODOS
        {
            get { return _CODOS; }
            set { _CODOS = value; }
        }

        public DateTime? DTEMISSAO
        {
            get { return _DTEMISSAO; }
            set { _DTEMISSAO = value; }
        }

        public TimeSpan? HREMISSAO
        {
            get { return _HREMISSAO; }
            set { _HREMISSAO= value; }
        }

        public int? CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI= value; }
        }

        public string RAZAOSOCIAL
        {
            get { return _RAZAOSOCIAL; }
            set { _RAZAOSOCIAL= value; }
        }

        public string FONE
        {
            get { return _FONE; }
            set { _FONE= value; }
        }

        public string FAX
        {
            get { return _FAX; }
            set { _FAX= value; }
        }

        public string SOLICITANTE
        {
            get { return _SOLICITANTE; }
            set { _SOLICITANTE= value; }
        }

        public string EMAIL
        {
            get { return _EMAIL; }
            set { _EMAIL= value; }
        }

        public int? CODTIPOEQ
        {
            get { return _CODTIPOEQ; }
            set { _CODTIPOEQ= value; }
        }

        public int? CODMODELOEQ
        {
            get { return _CODMODELOEQ; }
            set { _CODMODELOEQ= value; }
        }

        public string EQUIPAMENTO
        {
            get { return _EQUIPAMENTO; }
            set { _EQUIPAMENTO= value; }
        }

        public string NRPATRI
        {
            get { return _NRPATRI; }
            set { _NRPATRI= value; }
        }

        public string NRSERIE
        {
            get { return _NRSERIE; }
            set { _NRSERIE= value; }
        }

        public string ACESSORIOS
        {
            get { return _ACESSORIOS; }
            set { _ACESSORIOS= value; }
        }

        public string DEF_RELAT
        {
            get { return _DEF_RELAT; }
            set { _DEF_RELAT= value; }
        }

        public string SERV_REALIZADO
        {
            get { return _SERV_REALIZADO; }
            set { _SERV_REALIZADO= value; }
        }

        public TimeSpan? HRINICIO
        {
            get { return _HRINICIO; }
            set { _HRINICIO= value; }
        }

        public TimeSpan? HRTERMINO
        {
            get { return _HRTERMINO; }
            set { _HRTERMINO= value; }
        }

        public int? CODVENDEDOR
        {
            get { return _CODVENDEDOR; }
            set { _CODVENDEDOR= value; }
        }

        public decimal? VLRPECAS
        {
            get { return _VLRPECAS; }
            set { _VLRPECAS= value; }
        }

        public decimal? VLRSERVICO
        {
            get { return _VLRSERVICO; }
            set { _VLRSERVICO= value; }
        }

        public decimal? VLRDESLOCAMENTO
        {
            get { return _VLRDESLOCAMENTO; }
            set { _VLRDESLOCAMENTO= value; }
        }

        public decimal? VLRSUBTOTAL
        {
            get { return _VLRSUBTOTAL; }
            set { _VLRSUBTOTAL= value; }
        }

        public decimal? VLRDESCONTO
        {
            get { return _VLRDESCONTO; }
            set { _VLRDESCONTO= value; }
        }

        public decimal? VLRTOTAL
        {
            get { return _VLRTOTAL; }
            set { _VLRTOTAL= value; }
        }

        public int? CODCOND
        {
            get { return _CODCOND; }
            set { _CODCOND= value; }
        }

        public int? CODOSSTATUS
        {
            get { return _CODOSSTATUS; }
            set { _CODOSSTATUS= value; }
        }

        public int? CODOSATENDSTATUS
        {
            get { return _CODOSATENDSTATUS; }
            set { _CODOSATENDSTATUS= value; }
        }

        public DateTime? DTINICIO
        {
            get { return _DTINICIO; }
            set { _DTINICIO= value; }
        }

        public DateTime? DTTERMINO
        {
            get { return _DTTERMINO; }
            set { _DTTERMINO= value; }
        }

        public string PERIODO
        {
            get { return _PERIODO; }
            set { _PERIODO= value; }
        }

        public decimal? KMSAIDA
        {
            get { return _KMSAIDA; }
            set { _KMSAIDA= value; }
        }

        public decimal? KMCHEGADA
        {
            get { return _KMCHEGADA; }
            set { _KMCHEGADA= value; }
        }

        public decimal? KMRODADO
        {
            get { return _KMRODADO; }
            set { _KMRODADO= value; }
        }

        public string OBS
        {
            get { return _OBS; }
            set { _OBS= value; }
        }

        /// <summary>
        /// MemberwiseClone copies each field into a new OS. Every field is a value type, a Nullable
        /// of one, or an immutable string, so setting a property on the copy leaves the original
        /// unchanged. The result is typed object, so callers cast it back to OS.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
