/*
 * Holds one record of a CODBARRA string, a nullable decimal PRECO and a DESCRICAO string, plus a
 * Clone that returns a shallow copy. All three fields start null.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class TERM_CONSULTA : ICloneable
	{
		private string _CODBARRA = null;
		private decimal? _PRECO = default(decimal?);
		private string _DESCRICAO = null;

		public string CODBARRA
		{
			get { return this._CODBARRA; }
			set { this._CODBARRA = value; }
		}

		public decimal? PRECO
		{
			get { return this._PRECO; }
			set { this._PRECO = value; }
		}

		public string DESCRICAO
		{
			get { return this._DESCRICAO; }
			set { this._DESCRICAO = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
