/*
 * Holds one record as eleven get/set properties over private fields and returns a shallow copy
 * from Clone. The properties do no validation and no arithmetic. IDRECEB has the same name as the
 * key of RECEBMERCADORIAS but is nullable here, so an item can hold no value in it. Nothing here
 * checks that a matching RECEBMERCADORIAS exists.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class RECEBMERCADORIASITEM : ICloneable
	{
		private int? _IDRECEB = default(int?);
		private int? _NRNF = default(int?);
		private int? _QTDECAIXA = default(int?);
		private int? _QTDEEMBAL = default(int?);
		/// <summary>
		/// QTDECAIXACF and QTDEEMBALCF are separate fields from QTDECAIXA and QTDEEMBAL. Assigning
		/// one pair leaves the other pair as it was, for example still null.
		/// </summary>
		private int? _QTDECAIXACF = default(int?);
		private int? _QTDEEMBALCF = default(int?);
		private string _CODBARRA = null;
		private string _DESCRICAO = null;
		private decimal? _VLRCAIXA = default(decimal?);
		private decimal? _VLRDESCONTO = default(decimal?);
		private int _IDRECEBITEM = default(int);

		public int IDRECEBITEM
		{
			get { return this._IDRECEBITEM; }
			set { this._IDRECEBITEM = value; }
		}

		public int? IDRECEB
		{
			get { return this._IDRECEB; }
			set { this._IDRECEB = value; }
		}

		public int? NRNF
		{
			get { return this._NRNF; }
			set { this._NRNF = value; }
		}

		public int? QTDECAIXA
		{
			get { return this._QTDECAIXA; }
			set { this._QTDECAIXA = value; }
		}

		public int? QTDEEMBAL
		{
			get { return this._QTDEEMBAL; }
			set { this._QTDEEMBAL = value; }
		}

		public int? QTDECAIXACF
		{
			get { return this._QTDECAIXACF; }
			set { this._QTDECAIXACF = value; }
		}

		public int? QTDEEMBALCF
		{
			get { return this._QTDEEMBALCF; }
			set { this._QTDEEMBALCF = value; }
		}

		public string CODBARRA
		{
			get { return this._CODBARRA; }
			set { this._CODBARRA = value; }
		}

		public string DESCRICAO
		{
			get { return this._DESCRICAO; }
			set { this._DESCRICAO = value; }
		}

		public decimal? VLRCAIXA
		{
			get { return this._VLRCAIXA; }
			set { this._VLRCAIXA = value; }
		}

		public decimal? VLRDESCONTO
		{
			get { return this._VLRDESCONTO; }
			set { this._VLRDESCONTO = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
