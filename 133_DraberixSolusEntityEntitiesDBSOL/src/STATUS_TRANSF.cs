/*
 * Holds one record of two strings, STATUS and DESCRICAO, which both start null, plus a Clone that
 * returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class STATUS_TRANSF : ICloneable
	{
		private string _STATUS = null;
		private string _DESCRICAO = null;

		public string STATUS
		{
			get { return this._STATUS; }
			set { this._STATUS = value; }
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
