/*
 * Holds one item record carrying a nullable IDCOTFORN, the same name as CDCOTFORN's key, along
 * with many of the item fields found in CDCOTACAOITEM and a few more totals, dates and a
 * PREFERENCIAL string. Each property reads or writes its backing field directly, with no
 * validation, derivation or cross-field update. Because values are copies rather than references,
 * any field shared by name with another record keeps its own value here until a caller writes it.
 * Clone gives a shallow copy with no shared mutable state.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// A new instance has IDCOTFORNITEM 0 and every other member null.
    /// </summary>
    public class CDCOTFORNITEM : ICloneable
    {
        /// <summary>
        /// Non-nullable, so 0 is what an unassigned key reads as.
        /// </summary>
        private int _IDCOTFORNITEM;
		/// <summary>
		/// Nullable&lt;int&gt;, while CDCOTFORN.IDCOTFORN is a plain int, so assigning from this
		/// property into that one needs .Value or GetValueOrDefault().
		/// </summary>
		private Nullable<int> _IDCOTFORN;
		private string _CODBARRA;
		private string _DESCRNF;
		private Nullable<decimal> _QTDEEMBAL;
		private string _UNDCOMPRA;
		private Nullable<decimal> _ESTOMIN;
		private Nullable<decimal> _ESTOATU;
		/// <summary>
		/// QTDETOTAL and QTDETOTORIGEM are stored separately; neither is updated when the other or
		/// QTDE changes.
		/// </summary>
		private Nullable<decimal> _QTDETOTAL;
		private Nullable<int> _CODTRIB;
		/// <summary>
		/// BASETOTICMS is its own field and is not computed from VLRTOTICMS or PERCICMSCR.
		/// </summary>
		private Nullable<decimal> _BASETOTICMS;
		private Nullable<decimal> _PERCDESC;
		private Nullable<decimal> _PERCFRETE;
		private Nullable<decimal> _PERCDESPACES;
		/// <summary>
		/// Here the field is named PERCDESPFIN, whereas CDCOTACAOITEM names the matching member
		/// PERCFIN, so code that copies between the two records by property name will not pair
		/// them.
		/// </summary>
		private Nullable<decimal> _PERCDESPFIN;
		private Nullable<decimal> _PERCICMSCR;
		private Nullable<decimal> _PERCSEGUR;
		private Nullable<decimal> _PERCSUBS;
		private Nullable<decimal> _PRECOCUSTO;
		private Nullable<decimal> _PRECOREAL;
		private string _UNIDADE;
		private Nullable<decimal> _VLRDESC;
		private Nullable<decimal> _VLRDESPACES;
		private Nullable<decimal> _VLRDESPFIN;
		private Nullable<decimal> _VLRFRETE;
		private Nullable<decimal> _VLRICMSCR;
		private Nullable<decimal> _VLRIPI;
		private Nullable<decimal> _VLRSEGUR;
		private Nullable<decimal> _VLRSUBS;
		private Nullable<decimal> _VLRTOTAL;
		private Nullable<decimal> _VLRUNCAIXA;
		private Nullable<decimal> _VLRUNEMBAL;
		private Nullable<decimal> _VLRTOTICMS;
		private Nullable<decimal> _QTDE;
		/// <summary>
		/// Any decimal or null is stored; no conversion or rounding is applied to it or to the
		/// totals that follow.
		/// </summary>
		private Nullable<decimal> _VALORMOEDA;
		/// <summary>
		/// VLRFINAL, VLRLIQUIDO, VLRTOTAL and TOTCUSTO are four independent fields; with VLRTOTAL =
		/// 100 and VLRDESC = 10, VLRFINAL still reads null until it is set.
		/// </summary>
		private Nullable<decimal> _VLRFINAL;
		/// <summary>
		/// These dates share names with CDCOTFORN's fields but are held separately here, so
		/// changing one record's date leaves the other's unchanged.
		/// </summary>
		private Nullable<DateTime> _DTCOTACAO;
		private Nullable<DateTime> _DTCOTFORN;
		private Nullable<decimal> _VLRLIQUIDO;
		private Nullable<decimal> _PERCREDUCAO;
		/// <summary>
		/// PERCIPI and VLRIPI are unrelated in code: setting PERCIPI = 10 leaves VLRIPI as it was.
		/// </summary>
		private Nullable<decimal> _PERCIPI;
		private Nullable<decimal> _TOTCUSTO;
		private Nullable<decimal> _QTDETOTORIGEM;
		/// <summary>
		/// Free text or null; no fixed set of accepted values is checked here.
		/// </summary>
		private string _PREFERENCIAL;
		
		/// <summary>
		/// The setter accepts any int, including 0 and negative values.
		/// </summary>
		public int IDCOTFORNITEM
		{
			get {return _IDCOTFORNITEM; }
			set {_IDCOTFORNITEM = value; }
		}
				/// <summary>
				/// Returns null until assigned; .Value on that result throws
				/// InvalidOperationException.
				/// </summary>
				public Nullable<int> IDCOTFORN
		{
			get {return _IDCOTFORN; }
			set {_IDCOTFORN = value; }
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
				public Nullable<decimal> BASETOTICMS
		{
			get {return _BASETOTICMS; }
			set {_BASETOTICMS = value; }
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
				public Nullable<decimal> PERCDESPFIN
		{
			get {return _PERCDESPFIN; }
			set {_PERCDESPFIN = value; }
		}
				public Nullable<decimal> PERCICMSCR
		{
			get {return _PERCICMSCR; }
			set {_PERCICMSCR = value; }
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
				public Nullable<decimal> PRECOCUSTO
		{
			get {return _PRECOCUSTO; }
			set {_PRECOCUSTO = value; }
		}
				public Nullable<decimal> PRECOREAL
		{
			get {return _PRECOREAL; }
			set {_PRECOREAL = value; }
		}
				public string UNIDADE
		{
			get {return _UNIDADE; }
			set {_UNIDADE = value; }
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
				public Nullable<decimal> VLRICMSCR
		{
			get {return _VLRICMSCR; }
			set {_VLRICMSCR = value; }
		}
				public Nullable<decimal> VLRIPI
		{
			get {return _VLRIPI; }
			set {_VLRIPI = value; }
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
				public Nullable<decimal> VLRTOTICMS
		{
			get {return _VLRTOTICMS; }
			set {_VLRTOTICMS = value; }
		}
				public Nullable<decimal> QTDE
		{
			get {return _QTDE; }
			set {_QTDE = value; }
		}
				public Nullable<decimal> VALORMOEDA
		{
			get {return _VALORMOEDA; }
			set {_VALORMOEDA = value; }
		}
				public Nullable<decimal> VLRFINAL
		{
			get {return _VLRFINAL; }
			set {_VLRFINAL = value; }
		}
				public Nullable<DateTime> DTCOTACAO
		{
			get {return _DTCOTACAO; }
			set {_DTCOTACAO = value; }
		}
				public Nullable<DateTime> DTCOTFORN
		{
			get {return _DTCOTFORN; }
			set {_DTCOTFORN = value; }
		}
				public Nullable<decimal> VLRLIQUIDO
		{
			get {return _VLRLIQUIDO; }
			set {_VLRLIQUIDO = value; }
		}
				public Nullable<decimal> PERCREDUCAO
		{
			get {return _PERCREDUCAO; }
			set {_PERCREDUCAO = value; }
		}
				public Nullable<decimal> PERCIPI
		{
			get {return _PERCIPI; }
			set {_PERCIPI = value; }
		}
				public Nullable<decimal> TOTCUSTO
		{
			get {return _TOTCUSTO; }
			set {_TOTCUSTO = value; }
		}
				public Nullable<decimal> QTDETOTORIGEM
		{
			get {return _QTDETOTORIGEM; }
			set {_QTDETOTORIGEM = value; }
		}
				public string PREFERENCIAL
		{
			get {return _PREFERENCIAL; }
			set {_PREFERENCIAL = value; }
		}
		
		/// <summary>
		/// Cast the result back, as in (CDCOTFORNITEM)x.Clone(); since every field is a value type
		/// or string, editing the copy never alters the source.
		/// </summary>
		public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
