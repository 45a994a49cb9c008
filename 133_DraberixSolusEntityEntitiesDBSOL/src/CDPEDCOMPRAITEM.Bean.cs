//----------------------------------------------------------------------------------------
// Código gerado automaticamente. Qualquer alteração neste arquivo poderá ser perdida.
// Template 		 : Draberix_DbFirstModel_POCO_v3.4.x.tt
// Versão do Template: 3.4.10
//----------------------------------------------------------------------------------------

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	using System;
	#region Usings customizados
		using System.Data.SqlClient;
	#endregion

	/// <summary>
	/// Holds one record with an int key and many nullable decimals, nullable ints and strings, each
	/// exposed through a plain get/set property over its own private field. No accessor derives one
	/// value from another. Quantities, percentages, bases, unit values and totals are all
	/// independent stores, so whichever code fills them must keep them consistent. Arithmetic on
	/// the decimal? properties uses C# lifted operators, so any null operand gives a null result
	/// rather than 0. Clone returns a member-by-member copy that can be edited without altering the
	/// source.
	/// </summary>
	public class CDPEDCOMPRAITEM : ICloneable
	{

		#region Properties
		#region property: CODITEM
		/// <summary>
		/// Non-nullable, so it reads 0 on a new instance, while every decimal? and int? property
		/// below starts as null.
		/// </summary>
		private int _CODITEM;
		public int CODITEM
		{
			get
			{
				return _CODITEM;
			}
			set
			{
				_CODITEM = value;
				
			}
		}
		#endregion
		#region property: CODPEDCOMPRA
		/// <summary>
		/// Shares its name with the key of CDPEDCOMPRA but is int? here, so an item may carry null.
		/// It is only a number, with no reference to a CDPEDCOMPRA object and no check that one
		/// exists.
		/// </summary>
		private int? _CODPEDCOMPRA;
		public int? CODPEDCOMPRA
		{
			get
			{
				return _CODPEDCOMPRA;
			}
			set
			{
				_CODPEDCOMPRA = value;
				
			}
		}
		#endregion
		#region property: CODBARRA
		/// <summary>
		/// CODBARRA and CODPROD are stored independently; setting one does not look up or update
		/// the other.
		/// </summary>
		private string _CODBARRA;
		public string CODBARRA
		{
			get
			{
				return _CODBARRA;
			}
			set
			{
				_CODBARRA = value;
				
			}
		}
		#endregion
		#region property: CODPROD
		private int? _CODPROD;
		public int? CODPROD
		{
			get
			{
				return _CODPROD;
			}
			set
			{
				_CODPROD = value;
				
			}
		}
		#endregion
		#region property: DESCRICAO
		/// <summary>
		/// Text held on this record itself; the getter returns the field and fetches nothing.
		/// </summary>
		private string _DESCRICAO;
		public string DESCRICAO
		{
			get
			{
				return _DESCRICAO;
			}
			set
			{
				_DESCRICAO = value;
				
			}
		}
		#endregion
		#region property: QTDE
		/// <summary>
		/// QTDE, QTDEEMBAL, QTDERECEBIDA and QTDETOTAL are separate decimal? fields. For example,
		/// with QTDE 2 and QTDEEMBAL null, QTDE * QTDEEMBAL evaluates to null, not 0, and assigning
		/// QTDE never updates QTDETOTAL.
		/// </summary>
		private decimal? _QTDE;
		public decimal? QTDE
		{
			get
			{
				return _QTDE;
			}
			set
			{
				_QTDE = value;
				
			}
		}
		#endregion
		#region property: QTDEEMBAL
		private decimal? _QTDEEMBAL;
		public decimal? QTDEEMBAL
		{
			get
			{
				return _QTDEEMBAL;
			}
			set
			{
				_QTDEEMBAL = value;
				
			}
		}
		#endregion
		#region property: UNIDADE
		/// <summary>
		/// Separate from UNDCOMPRA further down; the two strings may differ, and nothing converts
		/// between them.
		/// </summary>
		private string _UNIDADE;
		public string UNIDADE
		{
			get
			{
				return _UNIDADE;
			}
			set
			{
				_UNIDADE = value;
				
			}
		}
		#endregion
		#region property: PERCDESC
		/// <summary>
		/// PERCDESC and VLRDESC are both stored, and changing one leaves the other as it was.
		/// </summary>
		private decimal? _PERCDESC;
		public decimal? PERCDESC
		{
			get
			{
				return _PERCDESC;
			}
			set
			{
				_PERCDESC = value;
				
			}
		}
		#endregion
		#region property: QTDERECEBIDA
		private decimal? _QTDERECEBIDA;
		public decimal? QTDERECEBIDA
		{
			get
			{
				return _QTDERECEBIDA;
			}
			set
			{
				_QTDERECEBIDA = value;
				
			}
		}
		#endregion
		#region property: QTDETOTAL
		private decimal? _QTDETOTAL;
		public decimal? QTDETOTAL
		{
			get
			{
				return _QTDETOTAL;
			}
			set
			{
				_QTDETOTAL = value;
				
			}
		}
		#endregion
		#region property: BAIXADO
		/// <summary>
		/// Free text rather than a bool, and == on it is ordinal and case-sensitive.
		/// </summary>
		private string _BAIXADO;
		public string BAIXADO
		{
			get
			{
				return _BAIXADO;
			}
			set
			{
				_BAIXADO = value;
				
			}
		}
		#endregion
		#region property: CODTRIB
		/// <summary>
		/// CODTRIB and CODALIQ are bare int? numbers with no lookup behind them.
		/// </summary>
		private int? _CODTRIB;
		public int? CODTRIB
		{
			get
			{
				return _CODTRIB;
			}
			set
			{
				_CODTRIB = value;
				
			}
		}
		#endregion
		#region property: ALIQICMS
		/// <summary>
		/// The decimal? rate properties accept any value, negative or large, since no setter checks
		/// a range.
		/// </summary>
		private decimal? _ALIQICMS;
		public decimal? ALIQICMS
		{
			get
			{
				return _ALIQICMS;
			}
			set
			{
				_ALIQICMS = value;
				
			}
		}
		#endregion
		#region property: ALIQIPI
		private decimal? _ALIQIPI;
		public decimal? ALIQIPI
		{
			get
			{
				return _ALIQIPI;
			}
			set
			{
				_ALIQIPI = value;
				
			}
		}
		#endregion
		#region property: BASEICMS
		private decimal? _BASEICMS;
		public decimal? BASEICMS
		{
			get
			{
				return _BASEICMS;
			}
			set
			{
				_BASEICMS = value;
				
			}
		}
		#endregion
		#region property: BASEICMSUN
		/// <summary>
		/// BASEICMSUN is stored apart from BASEICMS, and neither is recomputed from QTDE when the
		/// other changes.
		/// </summary>
		private decimal? _BASEICMSUN;
		public decimal? BASEICMSUN
		{
			get
			{
				return _BASEICMSUN;
			}
			set
			{
				_BASEICMSUN = value;
				
			}
		}
		#endregion
		#region property: BASEIPI
		private decimal? _BASEIPI;
		public decimal? BASEIPI
		{
			get
			{
				return _BASEIPI;
			}
			set
			{
				_BASEIPI = value;
				
			}
		}
		#endregion
		#region property: BASESUBS
		private decimal? _BASESUBS;
		public decimal? BASESUBS
		{
			get
			{
				return _BASESUBS;
			}
			set
			{
				_BASESUBS = value;
				
			}
		}
		#endregion
		#region property: MARGBRUT
		/// <summary>
		/// MARGBRUT and MARGLIQ sit beside VLRMARGBRUT, and this class derives none of the three
		/// from the others.
		/// </summary>
		private decimal? _MARGBRUT;
		public decimal? MARGBRUT
		{
			get
			{
				return _MARGBRUT;
			}
			set
			{
				_MARGBRUT = value;
				
			}
		}
		#endregion
		#region property: MARGLIQ
		private decimal? _MARGLIQ;
		public decimal? MARGLIQ
		{
			get
			{
				return _MARGLIQ;
			}
			set
			{
				_MARGLIQ = value;
				
			}
		}
		#endregion
		#region property: PERCFRETE
		/// <summary>
		/// PERCFRETE and VLRFRETE are both stored, so setting the percentage leaves VLRFRETE
		/// unchanged.
		/// </summary>
		private decimal? _PERCFRETE;
		public decimal? PERCFRETE
		{
			get
			{
				return _PERCFRETE;
			}
			set
			{
				_PERCFRETE = value;
				
			}
		}
		#endregion
		#region property: PERCDESPACES
		private decimal? _PERCDESPACES;
		public decimal? PERCDESPACES
		{
			get
			{
				return _PERCDESPACES;
			}
			set
			{
				_PERCDESPACES = value;
				
			}
		}
		#endregion
		#region property: PERCFIN
		private decimal? _PERCFIN;
		public decimal? PERCFIN
		{
			get
			{
				return _PERCFIN;
			}
			set
			{
				_PERCFIN = value;
				
			}
		}
		#endregion
		#region property: PERICMSDEB
		/// <summary>
		/// Spelled PERICMSDEB, while the next property is PERCICMSCR, so mappings and callers must
		/// use each name exactly as written.
		/// </summary>
		private decimal? _PERICMSDEB;
		public decimal? PERICMSDEB
		{
			get
			{
				return _PERICMSDEB;
			}
			set
			{
				_PERICMSDEB = value;
				
			}
		}
		#endregion
		#region property: PERCICMSCR
		private decimal? _PERCICMSCR;
		public decimal? PERCICMSCR
		{
			get
			{
				return _PERCICMSCR;
			}
			set
			{
				_PERCICMSCR = value;
				
			}
		}
		#endregion
		#region property: PERCOFINS
		private decimal? _PERCOFINS;
		public decimal? PERCOFINS
		{
			get
			{
				return _PERCOFINS;
			}
			set
			{
				_PERCOFINS = value;
				
			}
		}
		#endregion
		#region property: PERCPIS
		/// <summary>
		/// PERCOFINS and PERCPIS, like the other PERC properties, start as null, so reading .Value
		/// on a new instance throws InvalidOperationException.
		/// </summary>
		private decimal? _PERCPIS;
		public decimal? PERCPIS
		{
			get
			{
				return _PERCPIS;
			}
			set
			{
				_PERCPIS = value;
				
			}
		}
		#endregion
		#region property: PERCSEGUR
		private decimal? _PERCSEGUR;
		public decimal? PERCSEGUR
		{
			get
			{
				return _PERCSEGUR;
			}
			set
			{
				_PERCSEGUR = value;
				
			}
		}
		#endregion
		#region property: PERCSUBS
		private decimal? _PERCSUBS;
		public decimal? PERCSUBS
		{
			get
			{
				return _PERCSUBS;
			}
			set
			{
				_PERCSUBS = value;
				
			}
		}
		#endregion
		#region property: PERCDESPFIXAS
		private decimal? _PERCDESPFIXAS;
		public decimal? PERCDESPFIXAS
		{
			get
			{
				return _PERCDESPFIXAS;
			}
			set
			{
				_PERCDESPFIXAS = value;
				
			}
		}
		#endregion
		#region property: PERCDESPVAR
		private decimal? _PERCDESPVAR;
		public decimal? PERCDESPVAR
		{
			get
			{
				return _PERCDESPVAR;
			}
			set
			{
				_PERCDESPVAR = value;
				
			}
		}
		#endregion
		#region property: PRECOCUSTO
		/// <summary>
		/// PRECOCUSTO, PRECOEFETIVO, PRECOREAL and PRECOVENDA are four independent decimal? stores,
		/// and none is calculated from the percentage fields above.
		/// </summary>
		private decimal? _PRECOCUSTO;
		public decimal? PRECOCUSTO
		{
			get
			{
				return _PRECOCUSTO;
			}
			set
			{
				_PRECOCUSTO = value;
				
			}
		}
		#endregion
		#region property: PRECOEFETIVO
		private decimal? _PRECOEFETIVO;
		public decimal? PRECOEFETIVO
		{
			get
			{
				return _PRECOEFETIVO;
			}
			set
			{
				_PRECOEFETIVO = value;
				
			}
		}
		#endregion
		#region property: PRECOREAL
		private decimal? _PRECOREAL;
		public decimal? PRECOREAL
		{
			get
			{
				return _PRECOREAL;
			}
			set
			{
				_PRECOREAL = value;
				
			}
		}
		#endregion
		#region property: PRECOVENDA
		private decimal? _PRECOVENDA;
		public decimal? PRECOVENDA
		{
			get
			{
				return _PRECOVENDA;
			}
			set
			{
				_PRECOVENDA = value;
				
			}
		}
		#endregion
		#region property: VLRUNEMBAL
		/// <summary>
		/// VLRUNEMBAL and VLRUNCAIXA are separate fields with no conversion between them.
		/// </summary>
		private decimal? _VLRUNEMBAL;
		public decimal? VLRUNEMBAL
		{
			get
			{
				return _VLRUNEMBAL;
			}
			set
			{
				_VLRUNEMBAL = value;
				
			}
		}
		#endregion
		#region property: VLRTOTAL
		/// <summary>
		/// Holds whatever was assigned. With QTDE 3 and PRECOCUSTO 10 it stays null until set, and
		/// if it is later set to 30 it stays 30 when QTDE changes.
		/// </summary>
		private decimal? _VLRTOTAL;
		public decimal? VLRTOTAL
		{
			get
			{
				return _VLRTOTAL;
			}
			set
			{
				_VLRTOTAL = value;
				
			}
		}
		#endregion
		#region property: VLRCOFINS
		private decimal? _VLRCOFINS;
		public decimal? VLRCOFINS
		{
			get
			{
				return _VLRCOFINS;
			}
			set
			{
				_VLRCOFINS = value;
				
			}
		}
		#endregion
		#region property: VLRDESC
		private decimal? _VLRDESC;
		public decimal? VLRDESC
		{
			get
			{
				return _VLRDESC;
			}
			set
			{
				_VLRDESC = value;
				
			}
		}
		#endregion
		#region property: VLRDESPACES
		private decimal? _VLRDESPACES;
		public decimal? VLRDESPACES
		{
			get
			{
				return _VLRDESPACES;
			}
			set
			{
				_VLRDESPACES = value;
				
			}
		}
		#endregion
		#region property: VLRDESPFIN
		private decimal? _VLRDESPFIN;
		public decimal? VLRDESPFIN
		{
			get
			{
				return _VLRDESPFIN;
			}
			set
			{
				_VLRDESPFIN = value;
				
			}
		}
		#endregion
		#region property: VLRFRETE
		private decimal? _VLRFRETE;
		public decimal? VLRFRETE
		{
			get
			{
				return _VLRFRETE;
			}
			set
			{
				_VLRFRETE = value;
				
			}
		}
		#endregion
		#region property: VLRICMS
		/// <summary>
		/// VLRICMS, VLRICMSCR and VLRICMSDEB are three separate stores, and the class never nets
		/// one against another.
		/// </summary>
		private decimal? _VLRICMS;
		public decimal? VLRICMS
		{
			get
			{
				return _VLRICMS;
			}
			set
			{
				_VLRICMS = value;
				
			}
		}
		#endregion
		#region property: VLRICMSCR
		private decimal? _VLRICMSCR;
		public decimal? VLRICMSCR
		{
			get
			{
				return _VLRICMSCR;
			}
			set
			{
				_VLRICMSCR = value;
				
			}
		}
		#endregion
		#region property: VLRICMSDEB
		private decimal? _VLRICMSDEB;
		public decimal? VLRICMSDEB
		{
			get
			{
				return _VLRICMSDEB;
			}
			set
			{
				_VLRICMSDEB = value;
				
			}
		}
		#endregion
		#region property: VLRIPI
		private decimal? _VLRIPI;
		public decimal? VLRIPI
		{
			get
			{
				return _VLRIPI;
			}
			set
			{
				_VLRIPI = value;
				
			}
		}
		#endregion
		#region property: VLRMARGBRUT
		private decimal? _VLRMARGBRUT;
		public decimal? VLRMARGBRUT
		{
			get
			{
				return _VLRMARGBRUT;
			}
			set
			{
				_VLRMARGBRUT = value;
				
			}
		}
		#endregion
		#region property: VLRPIS
		private decimal? _VLRPIS;
		public decimal? VLRPIS
		{
			get
			{
				return _VLRPIS;
			}
			set
			{
				_VLRPIS = value;
				
			}
		}
		#endregion
		#region property: VLRSEGUR
		private decimal? _VLRSEGUR;
		public decimal? VLRSEGUR
		{
			get
			{
				return _VLRSEGUR;
			}
			set
			{
				_VLRSEGUR = value;
				
			}
		}
		#endregion
		#region property: VLRSUBS
		private decimal? _VLRSUBS;
		public decimal? VLRSUBS
		{
			get
			{
				return _VLRSUBS;
			}
			set
			{
				_VLRSUBS = value;
				
			}
		}
		#endregion
		#region property: VLRUNCAIXA
		private decimal? _VLRUNCAIXA;
		public decimal? VLRUNCAIXA
		{
			get
			{
				return _VLRUNCAIXA;
			}
			set
			{
				_VLRUNCAIXA = value;
				
			}
		}
		#endregion
		#region property: VLRTOTIPI
		/// <summary>
		/// VLRTOTIPI, VLRTOTSUBS and VLRTOTICMS are stored alongside VLRIPI, VLRSUBS and VLRICMS,
		/// and no getter derives the VLRTOT values from the others.
		/// </summary>
		private decimal? _VLRTOTIPI;
		public decimal? VLRTOTIPI
		{
			get
			{
				return _VLRTOTIPI;
			}
			set
			{
				_VLRTOTIPI = value;
				
			}
		}
		#endregion
		#region property: VLRTOTSUBS
		private decimal? _VLRTOTSUBS;
		public decimal? VLRTOTSUBS
		{
			get
			{
				return _VLRTOTSUBS;
			}
			set
			{
				_VLRTOTSUBS = value;
				
			}
		}
		#endregion
		#region property: VLRTOTICMS
		private decimal? _VLRTOTICMS;
		public decimal? VLRTOTICMS
		{
			get
			{
				return _VLRTOTICMS;
			}
			set
			{
				_VLRTOTICMS = value;
				
			}
		}
		#endregion
		#region property: VLRDESPFIXAS
		/// <summary>
		/// VLRDESPFIXAS and VLRDESPVAR pair with PERCDESPFIXAS and PERCDESPVAR only by name;
		/// nothing links them in code.
		/// </summary>
		private decimal? _VLRDESPFIXAS;
		public decimal? VLRDESPFIXAS
		{
			get
			{
				return _VLRDESPFIXAS;
			}
			set
			{
				_VLRDESPFIXAS = value;
				
			}
		}
		#endregion
		#region property: VLRDESPVAR
		private decimal? _VLRDESPVAR;
		public decimal? VLRDESPVAR
		{
			get
			{
				return _VLRDESPVAR;
			}
			set
			{
				_VLRDESPVAR = value;
				
			}
		}
		#endregion
		#region property: ISS
		/// <summary>
		/// Unlike the decimal? amounts around it, this is a string, so it is stored as text and
		/// takes no part in decimal arithmetic without a parse.
		/// </summary>
		private string _ISS;
		public string ISS
		{
			get
			{
				return _ISS;
			}
			set
			{
				_ISS = value;
				
			}
		}
		#endregion
		#region property: UNDCOMPRA
		private string _UNDCOMPRA;
		public string UNDCOMPRA
		{
			get
			{
				return _UNDCOMPRA;
			}
			set
			{
				_UNDCOMPRA = value;
				
			}
		}
		#endregion
		#region property: ULTPRECOVEND
		/// <summary>
		/// ULTPRECOVEND and ULTPRECOCUSTO are held on the item itself and are not read from any
		/// other record when accessed.
		/// </summary>
		private decimal? _ULTPRECOVEND;
		public decimal? ULTPRECOVEND
		{
			get
			{
				return _ULTPRECOVEND;
			}
			set
			{
				_ULTPRECOVEND = value;
				
			}
		}
		#endregion
		#region property: ULTPRECOCUSTO
		private decimal? _ULTPRECOCUSTO;
		public decimal? ULTPRECOCUSTO
		{
			get
			{
				return _ULTPRECOCUSTO;
			}
			set
			{
				_ULTPRECOCUSTO = value;
				
			}
		}
		#endregion
		#region property: CODALIQ
		private int? _CODALIQ;
		public int? CODALIQ
		{
			get
			{
				return _CODALIQ;
			}
			set
			{
				_CODALIQ = value;
				
			}
		}
		#endregion
		#endregion

		#region Clone Method
		/// <summary>
		/// MemberwiseClone copies every field. decimal? and int? are value types and strings are
		/// immutable, so editing VLRTOTAL on the clone leaves the original's VLRTOTAL unchanged.
		/// </summary>
		public object Clone(){
			return MemberwiseClone();
		}
		#endregion

	}


}
