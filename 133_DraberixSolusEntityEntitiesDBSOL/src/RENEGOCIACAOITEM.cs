/*
 * Holds one record of four get/set properties and a Clone that returns a shallow copy.
 * IDRENEGOCIACAO matches the key of RENEGOCIACAO in name but is nullable here, and nothing checks
 * that the two values agree.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class RENEGOCIACAOITEM : ICloneable
	{
		private int _IDRENEGOCIACAOITEM = default(int);
		private int? _IDRENEGOCIACAO = default(int?);
		private int? _IDLANCFIN = default(int?);
		private string _STATUS = null;

		public int IDRENEGOCIACAOITEM
		{
			get { return this._IDRENEGOCIACAOITEM; }
			set { this._IDRENEGOCIACAOITEM = value; }
		}

		public int? IDRENEGOCIACAO
		{
			get { return this._IDRENEGOCIACAO; }
			set { this._IDRENEGOCIACAO = value; }
		}

		public int? IDLANCFIN
		{
			get { return this._IDLANCFIN; }
			set { this._IDLANCFIN = value; }
		}

		public string STATUS
		{
			get { return this._STATUS; }
			set { this._STATUS = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
