/*
 * Holds one record of five get/set properties and a Clone that returns a shallow copy.
 * ESTOATU_ANT, QTD_VDA and ESTOATU_POS are independent decimals, and nothing here computes one
 * from the others. For example, setting ESTOATU_ANT to 10 and QTD_VDA to 3 leaves ESTOATU_POS null
 * until it is assigned.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class SYNOZA_HISTORICO : ICloneable
	{
		private DateTime? _DH_HISTORICO = default(DateTime?);
		private string _CODBARRA = null;
		private decimal? _ESTOATU_ANT = default(decimal?);
		private decimal? _QTD_VDA = default(decimal?);
		private decimal? _ESTOATU_POS = default(decimal?);

		public DateTime? DH_HISTORICO
		{
			get { return this._DH_HISTORICO; }
			set { this._DH_HISTORICO = value; }
		}

		public string CODBARRA
		{
			get { return this._CODBARRA; }
			set { this._CODBARRA = value; }
		}

		public decimal? ESTOATU_ANT
		{
			get { return this._ESTOATU_ANT; }
			set { this._ESTOATU_ANT = value; }
		}

		public decimal? QTD_VDA
		{
			get { return this._QTD_VDA; }
			set { this._QTD_VDA = value; }
		}

		public decimal? ESTOATU_POS
		{
			get { return this._ESTOATU_POS; }
			set { this._ESTOATU_POS = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
