/*
 * Holds one record as thirty-one get/set properties over private fields, plus a Clone that returns
 * a shallow copy. The class does no arithmetic: every decimal, including quantities, prices,
 * percentages, bases and values, is stored exactly as assigned. No member keeps these fields
 * consistent with each other. IDVDAPDVITEM and IDVDAPDV are the only non-nullable fields and start
 * at 0; every other field starts null.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class VDAPDVITEM : ICloneable
	{
		private int _IDVDAPDVITEM = default(int);
		/// <summary>
		/// IDVDAPDV matches the non-nullable int key of VDAPDV in name and type. Because it cannot
		/// be null, an item whose value was never set reads 0.
		/// </summary>
		private int _IDVDAPDV = default(int);
		private string _CODBARRA = null;
		private decimal? _QTDE = default(decimal?);
		private decimal? _PRECOVENDA = default(decimal?);
		/// <summary>
		/// TOTALITEM is not computed. With QTDE 3 and PRECOVENDA 2.50 it stays null until a caller
		/// sets it, and nothing checks that it equals 7.50.
		/// </summary>
		private decimal? _TOTALITEM = default(decimal?);
		/// <summary>
		/// PERCPIS, PERCCOFINS and PERCICMS are stored apart from the matching BASE and VLR fields.
		/// Setting a percentage of 10 and a base of 100 leaves the VLR field unchanged.
		/// </summary>
		private decimal? _PERCPIS = default(decimal?);
		private decimal? _PERCCOFINS = default(decimal?);
		private decimal? _PERCICMS = default(decimal?);
		private string _DESCRALIQ = null;
		/// <summary>
		/// CANCELADO is a string, not a bool, so any text, including null, is accepted. VDAPDV has
		/// its own CANCELADO, and nothing here keeps the two in step.
		/// </summary>
		private string _CANCELADO = null;
		private string _DESCRICAO = null;
		private string _UNIDADE = null;
		private decimal? _BASECOFINS = default(decimal?);
		private decimal? _BASEPIS = default(decimal?);
		private int? _CODPROD = default(int?);
		private int? _CODTIPOPRODUTO = default(int?);
		/// <summary>
		/// CSTCOFINS and CSTPIS are nullable ints, while CSTICMS is a string. A leading zero can
		/// therefore survive only in CSTICMS.
		/// </summary>
		private int? _CSTCOFINS = default(int?);
		private int? _CSTPIS = default(int?);
		private string _EX_IPI = null;
		private string _NAT_RECEITA_COFINS = null;
		private string _NAT_RECEITA_PIS = null;
		private decimal? _VLRCOFINS = default(decimal?);
		private decimal? _VLRPIS = default(decimal?);
		private string _CSTICMS = null;
		private string _CODCFOP = null;
		private decimal? _BASEICMS = default(decimal?);
		private decimal? _VLRICMS = default(decimal?);
		private decimal? _VLRDESC = default(decimal?);
		private decimal? _VLRACRES = default(decimal?);
		/// <summary>
		/// TOTALITEMLIQ is a separate field from TOTALITEM, VLRDESC and VLRACRES, and it is never
		/// derived from them here.
		/// </summary>
		private decimal? _TOTALITEMLIQ = default(decimal?);

		public int IDVDAPDVITEM
		{
			get { return this._IDVDAPDVITEM; }
			set { this._IDVDAPDVITEM = value; }
		}

		public int IDVDAPDV
		{
			get { return this._IDVDAPDV; }
			set { this._IDVDAPDV = value; }
		}

		public string CODBARRA
		{
			get { return this._CODBARRA; }
			set { this._CODBARRA = value; }
		}

		public decimal? QTDE
		{
			get { return this._QTDE; }
			set { this._QTDE = value; }
		}

		public decimal? PRECOVENDA
		{
			get { return this._PRECOVENDA; }
			set { this._PRECOVENDA = value; }
		}

		public decimal? TOTALITEM
		{
			get { return this._TOTALITEM; }
			set { this._TOTALITEM = value; }
		}

		public decimal? PERCPIS
		{
			get { return this._PERCPIS; }
			set { this._PERCPIS = value; }
		}

		public decimal? PERCCOFINS
		{
			get { return this._PERCCOFINS; }
			set { this._PERCCOFINS = value; }
		}

		public decimal? PERCICMS
		{
			get { return this._PERCICMS; }
			set { this._PERCICMS = value; }
		}

		public string DESCRALIQ
		{
			get { return this._DESCRALIQ; }
			set { this._DESCRALIQ = value; }
		}

		public string CANCELADO
		{
			get { return this._CANCELADO; }
			set { this._CANCELADO = value; }
		}

		public string DESCRICAO
		{
			get { return this._DESCRICAO; }
			set { this._DESCRICAO = value; }
		}

		public string UNIDADE
		{
			get { return this._UNIDADE; }
			set { this._UNIDADE = value; }
		}

		public decimal? BASECOFINS
		{
			get { return this._BASECOFINS; }
			set { this._BASECOFINS = value; }
		}

		public decimal? BASEPIS
		{
			get { return this._BASEPIS; }
			set { this._BASEPIS = value; }
		}

		public int? CODPROD
		{
			get { return this._CODPROD; }
			set { this._CODPROD = value; }
		}

		public int? CODTIPOPRODUTO
		{
			get { return this._CODTIPOPRODUTO; }
			set { this._CODTIPOPRODUTO = value; }
		}

		public int? CSTCOFINS
		{
			get { return this._CSTCOFINS; }
			set { this._CSTCOFINS = value; }
		}

		public int? CSTPIS
		{
			get { return this._CSTPIS; }
			set { this._CSTPIS = value; }
		}

		public string EX_IPI
		{
			get { return this._EX_IPI; }
			set { this._EX_IPI = value; }
		}

		public string NAT_RECEITA_COFINS
		{
			get { return this._NAT_RECEITA_COFINS; }
			set { this._NAT_RECEITA_COFINS = value; }
		}

		public string NAT_RECEITA_PIS
		{
			get { return this._NAT_RECEITA_PIS; }
			set { this._NAT_RECEITA_PIS = value; }
		}

		public decimal? VLRCOFINS
		{
			get { return this._VLRCOFINS; }
			set { this._VLRCOFINS = value; }
		}

		public decimal? VLRPIS
		{
			get { return this._VLRPIS; }
			set { this._VLRPIS = value; }
		}

		public string CSTICMS
		{
			get { return this._CSTICMS; }
			set { this._CSTICMS = value; }
		}

		public string CODCFOP
		{
			get { return this._CODCFOP; }
			set { this._CODCFOP = value; }
		}

		public decimal? BASEICMS
		{
			get { return this._BASEICMS; }
			set { this._BASEICMS = value; }
		}

		public decimal? VLRICMS
		{
			get { return this._VLRICMS; }
			set { this._VLRICMS = value; }
		}

		public decimal? VLRDESC
		{
			get { return this._VLRDESC; }
			set { this._VLRDESC = value; }
		}

		public decimal? VLRACRES
		{
			get { return this._VLRACRES; }
			set { this._VLRACRES = value; }
		}

		public decimal? TOTALITEMLIQ
		{
			get { return this._TOTALITEMLIQ; }
			set { this._TOTALITEMLIQ = value; }
		}

		/// <summary>
		/// Every field is a value type or an immutable string. The shallow copy from
		/// MemberwiseClone can therefore be changed without affecting the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
