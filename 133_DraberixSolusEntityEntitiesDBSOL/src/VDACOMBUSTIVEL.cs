/*
 * Holds one record of eight get/set properties over private fields, plus a Clone that returns a
 * shallow copy. IDVDACOMB is the only non-nullable field and starts at 0.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class VDACOMBUSTIVEL : ICloneable
	{
		private int _IDVDACOMB = default(int);
		private DateTime? _DHEMISSAO = default(DateTime?);
		private int? _IDBOMBA = default(int?);
		private int? _IDBICO = default(int?);
		private decimal? _QTDE = default(decimal?);
		private decimal? _PRECOVENDA = default(decimal?);
		/// <summary>
		/// TOTALITEM is stored, not computed. Setting QTDE to 2 and PRECOVENDA to 5 leaves
		/// TOTALITEM null until a caller assigns it, and no member checks that it equals 10.
		/// </summary>
		private decimal? _TOTALITEM = default(decimal?);
		private string _EMITIDO = null;

		public int IDVDACOMB
		{
			get { return this._IDVDACOMB; }
			set { this._IDVDACOMB = value; }
		}

		public DateTime? DHEMISSAO
		{
			get { return this._DHEMISSAO; }
			set { this._DHEMISSAO = value; }
		}

		public int? IDBOMBA
		{
			get { return this._IDBOMBA; }
			set { this._IDBOMBA = value; }
		}

		public int? IDBICO
		{
			get { return this._IDBICO; }
			set { this._IDBICO = value; }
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

		public string EMITIDO
		{
			get { return this._EMITIDO; }
			set { this._EMITIDO = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
