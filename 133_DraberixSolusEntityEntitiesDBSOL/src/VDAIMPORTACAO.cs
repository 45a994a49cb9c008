/*
 * Holds one record of three non-nullable ints, each starting at 0, plus a Clone that returns a
 * shallow copy. IDVDAPDV has the same name and type as the key of VDAPDV.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class VDAIMPORTACAO : ICloneable
	{
		private int _IDTELAS = default(int);
		private int _IDVDAPDV = default(int);
		private int _IDREF = default(int);

		public int IDTELAS
		{
			get { return this._IDTELAS; }
			set { this._IDTELAS = value; }
		}

		public int IDVDAPDV
		{
			get { return this._IDVDAPDV; }
			set { this._IDVDAPDV = value; }
		}

		public int IDREF
		{
			get { return this._IDREF; }
			set { this._IDREF = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
