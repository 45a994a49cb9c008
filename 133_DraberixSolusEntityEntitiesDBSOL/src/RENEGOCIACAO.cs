/*
 * Holds one record of three get/set properties and a Clone that returns a shallow copy.
 * IDRENEGOCIACAO is a non-nullable int that starts at 0, while DHRENEGOCIACAO and CODCLI start
 * null.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class RENEGOCIACAO : ICloneable
	{
		private int _IDRENEGOCIACAO = default(int);
		private DateTime? _DHRENEGOCIACAO = default(DateTime?);
		private int? _CODCLI = default(int?);

		public int IDRENEGOCIACAO
		{
			get { return this._IDRENEGOCIACAO; }
			set { this._IDRENEGOCIACAO = value; }
		}

		public DateTime? DHRENEGOCIACAO
		{
			get { return this._DHRENEGOCIACAO; }
			set { this._DHRENEGOCIACAO = value; }
		}

		public int? CODCLI
		{
			get { return this._CODCLI; }
			set { this._CODCLI = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
