/*
 * Holds one line of a larger record in 47 fields: quantities, prices, codes and a set of rate,
 * base and amount values for several taxes. Every property is a plain pass-through except TIPOES,
 * whose getter normalises the stored text on each read while the setter stores the raw value.
 * Nothing here computes totals or tax amounts from the other fields; each value is whatever the
 * caller assigned. Clone copies the raw fields, so a clone reads TIPOES with the same
 * normalisation as its source.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class NFFATITEM : ICloneable
  {
		/// <summary>
		/// Both ids are non-nullable and read 0 until assigned.
		/// </summary>
		private int _IDNFFATITEM;
		private int _IDNFFAT;
		private string _CODBARRA;
		private string _DESCRICAO;
		private string _UNIDADE;
		/// <summary>
		/// Quantity, unit price and total are independent nullable decimals: with QTDE 2 and
		/// PRECOVEND 5, VLRTOTAL is not set to 10 by this type.
		/// </summary>
		private decimal? _QTDE;
		private decimal? _PRECOVEND;
		private decimal? _VLRTOTAL;
		/// <summary>
		/// These code fields are free strings, stored exactly as given.
		/// </summary>
		private string _SITTRIB;
		private string _CODCFOP;
		/// <summary>
		/// Non-nullable here, unlike the nullable CODPROD in CDALTERPRODUTOS, so an unset line
		/// reads 0.
		/// </summary>
		private int _CODPROD;
		/// <summary>
		/// Rate, base and amount are stored as three separate nullable decimals; no property
		/// multiplies the base by the rate, so keeping them consistent is up to the caller.
		/// </summary>
		private decimal? _ALIQICMS;
		private decimal? _BASEICMS;
		private decimal? _VLRICMS;
		private decimal? _ALIQIPI;
		private decimal? _BASEIPI;
		private decimal? _VLRIPI;
		private decimal? _ALIQSUBST;
		private decimal? _BASESUBST;
		private decimal? _VLRSUBST;
		/// <summary>
		/// Per-unit surcharge and discount are kept apart from PRECOVEND and are not applied to it
		/// here.
		/// </summary>
		private decimal? _VLRACRESUNIT;
		private decimal? _VLRDESCUNIT;
		private decimal? _PERCREDUC;
		private string _STATUS;
		private string _CODNCM;
		/// <summary>
		/// The two bases are nullable and unrelated to BASEICMS or BASEIPI in this type.
		/// </summary>
		private decimal? _BASECOFINS;
		private decimal? _BASEPIS;
		private string _COD_NAT_BC_CRED_COFINS;
		private string _COD_NAT_BC_CRED_PIS;
		private string _COD_TIPO_CREDITO_COFINS;
		private string _COD_TIPO_CREDITO_PIS;
		private int? _CODTIPOPRODUTO;
		/// <summary>
		/// Nullable ints, so a missing code reads null rather than 0.
		/// </summary>
		private int? _CSTCOFINS;
		private int? _CSTPIS;
		private string _EX_IPI;
		private string _NAT_RECEITA_COFINS;
		private string _NAT_RECEITA_PIS;
		/// <summary>
		/// As with the other taxes, percentage and amount are set separately and never derived from
		/// each other here.
		/// </summary>
		private decimal? _PERCCOFINS;
		private decimal? _PERCPIS;
		private decimal? _VLRCOFINS;
		private decimal? _VLRPIS;
		private decimal? _VLRFRETE;
		private decimal? _VLRSEGURO;
		/// <summary>
		/// Holds the raw text as set; only the TIPOES getter normalises it.
		/// </summary>
		private string _TIPOES;
		private string _TIPOOPERACAO;
		private string _IND_MOV;
		/// <summary>
		/// Nullable decimal stored as given and not tied to VLRTOTAL.
		/// </summary>
		private decimal? _VL_OPR;

	
		public Int32 IDNFFATITEM
	    {
		  get {return this._IDNFFATITEM;}
		  set {this._IDNFFATITEM = value;}
    }
	
		public Int32 IDNFFAT
	    {
		  get {return this._IDNFFAT;}
		  set {this._IDNFFAT = value;}
    }
	
		public string CODBARRA
	    {
		  get {return this._CODBARRA;}
		  set {this._CODBARRA = value;}
    }
	
		public string DESCRICAO
	    {
		  get {return this._DESCRICAO;}
		  set {this._DESCRICAO = value;}
    }
	
		public string UNIDADE
	    {
		  get {return this._UNIDADE;}
		  set {this._UNIDADE = value;}
    }
	
		public decimal? QTDE
	    {
		  get {return this._QTDE;}
		  set {this._QTDE = value;}
    }
	
		public decimal? PRECOVEND
	    {
		  get {return this._PRECOVEND;}
		  set {this._PRECOVEND = value;}
    }
	
		public decimal? VLRTOTAL
	    {
		  get {return this._VLRTOTAL;}
		  set {this._VLRTOTAL = value;}
    }
	
		public string SITTRIB
	    {
		  get {return this._SITTRIB;}
		  set {this._SITTRIB = value;}
    }
	
		public string CODCFOP
	    {
		  get {return this._CODCFOP;}
		  set {this._CODCFOP = value;}
    }
	
		public Int32 CODPROD
	    {
		  get {return this._CODPROD;}
		  set {this._CODPROD = value;}
    }
	
		public decimal? ALIQICMS
	    {
		  get {return this._ALIQICMS;}
		  set {this._ALIQICMS = value;}
    }
	
		public decimal? BASEICMS
	    {
		  get {return this._BASEICMS;}
		  set {this._BASEICMS = value;}
    }
	
		public decimal? VLRICMS
	    {
		  get {return this._VLRICMS;}
		  set {this._VLRICMS = value;}
    }
	
		public decimal? ALIQIPI
	    {
		  get {return this._ALIQIPI;}
		  set {this._ALIQIPI = value;}
    }
	
		public decimal? BASEIPI
	    {
		  get {return this._BASEIPI;}
		  set {this._BASEIPI = value;}
    }
	
		public decimal? VLRIPI
	    {
		  get {return this._VLRIPI;}
		  set {this._VLRIPI = value;}
    }
	
		public decimal? ALIQSUBST
	    {
		  get {return this._ALIQSUBST;}
		  set {this._ALIQSUBST = value;}
    }
	
		public decimal? BASESUBST
	    {
		  get {return this._BASESUBST;}
		  set {this._BASESUBST = value;}
    }
	
		public decimal? VLRSUBST
	    {
		  get {return this._VLRSUBST;}
		  set {this._VLRSUBST = value;}
    }
	
		public decimal? VLRACRESUNIT
	    {
		  get {return this._VLRACRESUNIT;}
		  set {this._VLRACRESUNIT = value;}
    }
	
		public decimal? VLRDESCUNIT
	    {
		  get {return this._VLRDESCUNIT;}
		  set {this._VLRDESCUNIT = value;}
    }
	
		public decimal? PERCREDUC
	    {
		  get {return this._PERCREDUC;}
		  set {this._PERCREDUC = value;}
    }
	
		public string STATUS
	    {
		  get {return this._STATUS;}
		  set {this._STATUS = value;}
    }
	
		public string CODNCM
	    {
		  get {return this._CODNCM;}
		  set {this._CODNCM = value;}
    }
	
		public decimal? BASECOFINS
	    {
		  get {return this._BASECOFINS;}
		  set {this._BASECOFINS = value;}
    }
	
		public decimal? BASEPIS
	    {
		  get {return this._BASEPIS;}
		  set {this._BASEPIS = value;}
    }
	
		public string COD_NAT_BC_CRED_COFINS
	    {
		  get {return this._COD_NAT_BC_CRED_COFINS;}
		  set {this._COD_NAT_BC_CRED_COFINS = value;}
    }
	
		public string COD_NAT_BC_CRED_PIS
	    {
		  get {return this._COD_NAT_BC_CRED_PIS;}
		  set {this._COD_NAT_BC_CRED_PIS = value;}
    }
	
		public string COD_TIPO_CREDITO_COFINS
	    {
		  get {return this._COD_TIPO_CREDITO_COFINS;}
		  set {this._COD_TIPO_CREDITO_COFINS = value;}
    }
	
		public string COD_TIPO_CREDITO_PIS
	    {
		  get {return this._COD_TIPO_CREDITO_PIS;}
		  set {this._COD_TIPO_CREDITO_PIS = value;}
    }
	
		public int? CODTIPOPRODUTO
	    {
		  get {return this._CODTIPOPRODUTO;}
		  set {this._CODTIPOPRODUTO = value;}
    }
	
		public int? CSTCOFINS
	    {
		  get {return this._CSTCOFINS;}
		  set {this._CSTCOFINS = value;}
    }
	
		public int? CSTPIS
	    {
		  get {return this._CSTPIS;}
		  set {this._CSTPIS = value;}
    }
	
		public string EX_IPI
	    {
		  get {return this._EX_IPI;}
		  set {this._EX_IPI = value;}
    }
	
		public string NAT_RECEITA_COFINS
	    {
		  get {return this._NAT_RECEITA_COFINS;}
		  set {this._NAT_RECEITA_COFINS = value;}
    }
	
		public string NAT_RECEITA_PIS
	    {
		  get {return this._NAT_RECEITA_PIS;}
		  set {this._NAT_RECEITA_PIS = value;}
    }
	
		public decimal? PERCCOFINS
	    {
		  get {return this._PERCCOFINS;}
		  set {this._PERCCOFINS = value;}
    }
	
		public decimal? PERCPIS
	    {
		  get {return this._PERCPIS;}
		  set {this._PERCPIS = value;}
    }
	
		public decimal? VLRCOFINS
	    {
		  get {return this._VLRCOFINS;}
		  set {this._VLRCOFINS = value;}
    }
	
		public decimal? VLRPIS
	    {
		  get {return this._VLRPIS;}
		  set {this._VLRPIS = value;}
    }
	
		public decimal? VLRFRETE
	    {
		  get {return this._VLRFRETE;}
		  set {this._VLRFRETE = value;}
    }
	
		public decimal? VLRSEGURO
	    {
		  get {return this._VLRSEGURO;}
		  set {this._VLRSEGURO = value;}
    }
	
		public string TIPOES
	    {
		  get 
		  {
			  // Null and empty both come out as null, so callers never see an empty string; any
			  // other value is upper-cased with ToUpper, which follows the current culture. For
			  // example "s" reads as "S", "" reads as null, and " " reads as " " because
			  // whitespace is neither null nor empty.
			  return string.IsNullOrEmpty(_TIPOES) ? null : _TIPOES.ToUpper();
		  }
		  // The setter stores the value unchanged, so lower case and empty strings stay in _TIPOES
		  // and only reads are normalised.
		  set {this._TIPOES = value;}
    }
	
		public string TIPOOPERACAO
	    {
		  get {return this._TIPOOPERACAO;}
		  set {this._TIPOOPERACAO = value;}
    }
	
		public string IND_MOV
	    {
		  get {return this._IND_MOV;}
		  set {this._IND_MOV = value;}
    }
	
		public decimal? VL_OPR
	    {
		  get {return this._VL_OPR;}
		  set {this._VL_OPR = value;}
    }
	
		/// <summary>
		/// The shallow copy carries the raw _TIPOES, and all fields are strings or value types, so
		/// the clone is independent of the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
