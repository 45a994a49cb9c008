/*
 * Holds one item record tied to a CODCOTACAO value: a non-nullable int ID, a few strings, and many
 * nullable decimals and ints, each behind a property that reads or writes its backing field
 * directly. No member computes, checks or links any value, so every figure a caller reads is
 * exactly the one last assigned, and related pairs can disagree unless the caller sets both. Clone
 * returns a shallow copy that shares no mutable state with the source, because every field is a
 * value type or an immutable string.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// A new instance starts with ID 0, every string null and every Nullable field null, so a
    /// caller must assign what it needs before reading values through .Value.
    /// </summary>
    public class CDCOTACAOITEM : ICloneable
    {
        /// <summary>
        /// As a plain int, _ID cannot be null, so an instance whose ID was never set reads 0, and 0
        /// is the only unset marker this field can hold.
        /// </summary>
        private int _ID;
		/// <summary>
		/// Holds the related code by value only; no object reference is kept, so nothing here
		/// checks that a matching record exists.
		/// </summary>
		private Nullable<int> _CODCOTACAO;
		/// <summary>
		/// Null and an empty string are both possible here and stay distinct, since the setter
		/// stores whatever it receives.
		/// </summary>
		private string _CODBARRA;
		private string _DESCRNF;
		/// <summary>
		/// Nullable decimals follow C# lifted arithmetic: with QTDEEMBAL = 12 and QTDE = null,
		/// QTDEEMBAL * QTDE yields null rather than 0, so code that wants zero must call
		/// GetValueOrDefault() first.
		/// </summary>
		private Nullable<decimal> _QTDEEMBAL;
		private string _UNDCOMPRA;
		private Nullable<decimal> _ESTOMIN;
		private Nullable<decimal> _ESTOATU;
		private Nullable<decimal> _QTDETOTAL;
		/// <summary>
		/// Any int or null is accepted; no range or lookup check is made here.
		/// </summary>
		private Nullable<int> _CODTRIB;
		/// <summary>
		/// The ALIQ fields take any decimal, including negative values, with no rounding or scale
		/// applied.
		/// </summary>
		private Nullable<decimal> _ALIQICMS;
		private Nullable<decimal> _ALIQIPI;
		private Nullable<decimal> _BASEICMS;
		private Nullable<decimal> _BASEICMSUN;
		private Nullable<decimal> _BASEIPI;
		private Nullable<decimal> _BASESUBS;
		/// <summary>
		/// MARGBRUT and VLRMARGBRUT are separate fields, and setting one leaves the other
		/// unchanged.
		/// </summary>
		private Nullable<decimal> _MARGBRUT;
		private Nullable<decimal> _MARGLIQ;
		/// <summary>
		/// The PERC fields and the VLR fields further down are stored independently: assigning
		/// PERCDESC = 5 leaves VLRDESC as it was, so code that needs them consistent must set both.
		/// </summary>
		private Nullable<decimal> _PERCDESC;
		private Nullable<decimal> _PERCFRETE;
		private Nullable<decimal> _PERCDESPACES;
		private Nullable<decimal> _PERCFIN;
		private Nullable<decimal> _PERICMSDEB;
		private Nullable<decimal> _PERCICMSCR;
		private Nullable<decimal> _PERCOFINS;
		private Nullable<decimal> _PERCPIS;
		private Nullable<decimal> _PERCSEGUR;
		private Nullable<decimal> _PERCSUBS;
		private Nullable<decimal> _PERCDESPFIXAS;
		private Nullable<decimal> _PERCDESPVAR;
		/// <summary>
		/// The four PRECO fields are independent values; none is derived from another or from the
		/// tax and expense fields.
		/// </summary>
		private Nullable<decimal> _PRECOCUSTO;
		private Nullable<decimal> _PRECOEFETIVO;
		private Nullable<decimal> _PRECOREAL;
		private Nullable<decimal> _PRECOVENDA;
		private string _UNIDADE;
		private Nullable<decimal> _VLRCOFINS;
		private Nullable<decimal> _VLRDESC;
		private Nullable<decimal> _VLRDESPACES;
		private Nullable<decimal> _VLRDESPFIN;
		private Nullable<decimal> _VLRFRETE;
		private Nullable<decimal> _VLRICMS;
		private Nullable<decimal> _VLRICMSCR;
		private Nullable<decimal> _VLRICMSDEB;
		private Nullable<decimal> _VLRIPI;
		private Nullable<decimal> _VLRMARGBRUT;
		private Nullable<decimal> _VLRPIS;
		private Nullable<decimal> _VLRSEGUR;
		private Nullable<decimal> _VLRSUBS;
		/// <summary>
		/// VLRTOTAL is not computed from QTDE or any unit value: with QTDE = 2 and VLRUNEMBAL = 5
		/// it stays null until it is assigned.
		/// </summary>
		private Nullable<decimal> _VLRTOTAL;
		private Nullable<decimal> _VLRUNCAIXA;
		private Nullable<decimal> _VLRUNEMBAL;
		/// <summary>
		/// The VLRTOT fields are separate from the matching VLR fields and are never summed or
		/// refreshed from them here.
		/// </summary>
		private Nullable<decimal> _VLRTOTIPI;
		private Nullable<decimal> _VLRTOTSUBS;
		private Nullable<decimal> _VLRTOTICMS;
		private Nullable<decimal> _VLRDESPFIXAS;
		private Nullable<decimal> _VLRDESPVAR;
		/// <summary>
		/// Unlike the decimal fields around it, _ISS is a string, so any numeric use needs a
		/// conversion by the caller.
		/// </summary>
		private string _ISS;
		private Nullable<decimal> _QTDE;
		
		/// <summary>
		/// The setter accepts any int, including 0 and negative values.
		/// </summary>
		public int ID
		{
			get {return _ID; }
			set {_ID = value; }
		}
				/// <summary>
				/// When never set, the getter returns null, and reading .Value on that result
				/// throws InvalidOperationException; callers use HasValue or GetValueOrDefault()
				/// instead.
				/// </summary>
				public Nullable<int> CODCOTACAO
		{
			get {return _CODCOTACAO; }
			set {_CODCOTACAO = value; }
		}
				public string CODBARRA
		{
			get {return _CODBARRA; }
			set {_CODBARRA = value; }
		}
				public string DESCRNF
		{
			get {return _DESCRNF; }
			set {_DESCRNF = value; }
		}
				public Nullable<decimal> QTDEEMBAL
		{
			get {return _QTDEEMBAL; }
			set {_QTDEEMBAL = value; }
		}
				public string UNDCOMPRA
		{
			get {return _UNDCOMPRA; }
			set {_UNDCOMPRA = value; }
		}
				public Nullable<decimal> ESTOMIN
		{
			get {return _ESTOMIN; }
			set {_ESTOMIN = value; }
		}
				public Nullable<decimal> ESTOATU
		{
			get {return _ESTOATU; }
			set {_ESTOATU = value; }
		}
				public Nullable<decimal> QTDETOTAL
		{
			get {return _QTDETOTAL; }
			set {_QTDETOTAL = value; }
		}
				public Nullable<int> CODTRIB
		{
			get {return _CODTRIB; }
			set {_CODTRIB = value; }
		}
				public Nullable<decimal> ALIQICMS
		{
			get {return _ALIQICMS; }
			set {_ALIQICMS = value; }
		}
				public Nullable<decimal> ALIQIPI
		{
			get {return _ALIQIPI; }
			set {_ALIQIPI = value; }
		}
				public Nullable<decimal> BASEICMS
		{
			get {return _BASEICMS; }
			set {_BASEICMS = value; }
		}
				public Nullable<decimal> BASEICMSUN
		{
			get {return _BASEICMSUN; }
			set {_BASEICMSUN = value; }
		}
				public Nullable<decimal> BASEIPI
		{
			get {return _BASEIPI; }
			set {_BASEIPI = value; }
		}
				public Nullable<decimal> BASESUBS
		{
			get {return _BASESUBS; }
			set {_BASESUBS = value; }
		}
				public Nullable<decimal> MARGBRUT
		{
			get {return _MARGBRUT; }
			set {_MARGBRUT = value; }
		}
				public Nullable<decimal> MARGLIQ
		{
			get {return _MARGLIQ; }
			set {_MARGLIQ = value; }
		}
				public Nullable<decimal> PERCDESC
		{
			get {return _PERCDESC; }
			set {_PERCDESC = value; }
		}
				public Nullable<decimal> PERCFRETE
		{
			get {return _PERCFRETE; }
			set {_PERCFRETE = value; }
		}
				public Nullable<decimal> PERCDESPACES
		{
			get {return _PERCDESPACES; }
			set {_PERCDESPACES = value; }
		}
				public Nullable<decimal> PERCFIN
		{
			get {return _PERCFIN; }
			set {_PERCFIN = value; }
		}
				public Nullable<decimal> PERICMSDEB
		{
			get {return _PERICMSDEB; }
			set {_PERICMSDEB = value; }
		}
				public Nullable<decimal> PERCICMSCR
		{
			get {return _PERCICMSCR; }
			set {_PERCICMSCR = value; }
		}
				public Nullable<decimal> PERCOFINS
		{
			get {return _PERCOFINS; }
			set {_PERCOFINS = value; }
		}
				public Nullable<decimal> PERCPIS
		{
			get {return _PERCPIS; }
			set {_PERCPIS = value; }
		}
				public Nullable<decimal> PERCSEGUR
		{
			get {return _PERCSEGUR; }
			set {_PERCSEGUR = value; }
		}
				public Nullable<decimal> PERCSUBS
		{
			get {return _PERCSUBS; }
			set {_PERCSUBS = value; }
		}
				public Nullable<decimal> PERCDESPFIXAS
		{
			get {return _PERCDESPFIXAS; }
			set {_PERCDESPFIXAS = value; }
		}
				public Nullable<decimal> PERCDESPVAR
		{
			get {return _PERCDESPVAR; }
			set {_PERCDESPVAR = value; }
		}
				public Nullable<decimal> PRECOCUSTO
		{
			get {return _PRECOCUSTO; }
			set {_PRECOCUSTO = value; }
		}
				public Nullable<decimal> PRECOEFETIVO
		{
			get {return _PRECOEFETIVO; }
			set {_PRECOEFETIVO = value; }
		}
				public Nullable<decimal> PRECOREAL
		{
			get {return _PRECOREAL; }
			set {_PRECOREAL = value; }
		}
				public Nullable<decimal> PRECOVENDA
		{
			get {return _PRECOVENDA; }
			set {_PRECOVENDA = value; }
		}
				public string UNIDADE
		{
			get {return _UNIDADE; }
			set {_UNIDADE = value; }
		}
				public Nullable<decimal> VLRCOFINS
		{
			get {return _VLRCOFINS; }
			set {_VLRCOFINS = value; }
		}
				public Nullable<decimal> VLRDESC
		{
			get {return _VLRDESC; }
			set {_VLRDESC = value; }
		}
				public Nullable<decimal> VLRDESPACES
		{
			get {return _VLRDESPACES; }
			set {_VLRDESPACES = value; }
		}
				public Nullable<decimal> VLRDESPFIN
		{
			get {return _VLRDESPFIN; }
			set {_VLRDESPFIN = value; }
		}
				public Nullable<decimal> VLRFRETE
		{
			get {return _VLRFRETE; }
			set {_VLRFRETE = value; }
		}
				public Nullable<decimal> VLRICMS
		{
			get {return _VLRICMS; }
			set {_VLRICMS = value; }
		}
				public Nullable<decimal> VLRICMSCR
		{
			get {return _VLRICMSCR; }
			set {_VLRICMSCR = value; }
		}
				public Nullable<decimal> VLRICMSDEB
		{
			get {return _VLRICMSDEB; }
			set {_VLRICMSDEB = value; }
		}
				public Nullable<decimal> VLRIPI
		{
			get {return _VLRIPI; }
			set {_VLRIPI = value; }
		}
				public Nullable<decimal> VLRMARGBRUT
		{
			get {return _VLRMARGBRUT; }
			set {_VLRMARGBRUT = value; }
		}
				public Nullable<decimal> VLRPIS
		{
			get {return _VLRPIS; }
			set {_VLRPIS = value; }
		}
				public Nullable<decimal> VLRSEGUR
		{
			get {return _VLRSEGUR; }
			set {_VLRSEGUR = value; }
		}
				public Nullable<decimal> VLRSUBS
		{
			get {return _VLRSUBS; }
			set {_VLRSUBS = value; }
		}
				public Nullable<decimal> VLRTOTAL
		{
			get {return _VLRTOTAL; }
			set {_VLRTOTAL = value; }
		}
				public Nullable<decimal> VLRUNCAIXA
		{
			get {return _VLRUNCAIXA; }
			set {_VLRUNCAIXA = value; }
		}
				public Nullable<decimal> VLRUNEMBAL
		{
			get {return _VLRUNEMBAL; }
			set {_VLRUNEMBAL = value; }
		}
				public Nullable<decimal> VLRTOTIPI
		{
			get {return _VLRTOTIPI; }
			set {_VLRTOTIPI = value; }
		}
				public Nullable<decimal> VLRTOTSUBS
		{
			get {return _VLRTOTSUBS; }
			set {_VLRTOTSUBS = value; }
		}
				public Nullable<decimal> VLRTOTICMS
		{
			get {return _VLRTOTICMS; }
			set {_VLRTOTICMS = value; }
		}
				public Nullable<decimal> VLRDESPFIXAS
		{
			get {return _VLRDESPFIXAS; }
			set {_VLRDESPFIXAS = value; }
		}
				public Nullable<decimal> VLRDESPVAR
		{
			get {return _VLRDESPVAR; }
			set {_VLRDESPVAR = value; }
		}
				public string ISS
		{
			get {return _ISS; }
			set {_ISS = value; }
		}
				public Nullable<decimal> QTDE
		{
			get {return _QTDE; }
			set {_QTDE = value; }
		}
		
		/// <summary>
		/// MemberwiseClone copies every field; the result is typed object and must be cast, as in
		/// (CDCOTACAOITEM)item.Clone(). Changing PRECOVENDA on the copy leaves the source
		/// unchanged, because Nullable&lt;decimal&gt; is copied by value and strings are immutable.
		/// </summary>
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
