/*
 * Holds one record pairing an int CODSTATUSNFE, which starts at 0, with a DESCRICAO string, plus a
 * Clone that returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class STATUSNFE : ICloneable
	{
		private int _CODSTATUSNFE = default(int);
		private string _DESCRICAO = null;

		public int CODSTATUSNFE
		{
			get { return this._CODSTATUSNFE; }
			set { this._CODSTATUSNFE = value; }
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
