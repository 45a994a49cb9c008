/*
 * Holds one record of three get/set properties and a Clone that returns a shallow copy.
 * SEQUENCIADOR is only stored and never advanced here: a value of 5 stays 5 until a caller sets
 * another.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class SEQUENCIABOLETO : ICloneable
	{
		private int _CODSEQUENCIA = default(int);
		private string _CODBANCO = null;
		private int? _SEQUENCIADOR = default(int?);

		public int CODSEQUENCIA
		{
			get { return this._CODSEQUENCIA; }
			set { this._CODSEQUENCIA = value; }
		}

		public string CODBANCO
		{
			get { return this._CODBANCO; }
			set { this._CODBANCO = value; }
		}

		public int? SEQUENCIADOR
		{
			get { return this._SEQUENCIADOR; }
			set { this._SEQUENCIADOR = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
