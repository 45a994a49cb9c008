/*
 * Holds one record pairing an int CODIGO, which starts at 0, with a DESCRICAO string, plus a Clone
 * that returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class TIPOBALANCA : ICloneable
	{
		private int _CODIGO = default(int);
		private string _DESCRICAO = null;

		public int CODIGO
		{
			get { return this._CODIGO; }
			set { this._CODIGO = value; }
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
