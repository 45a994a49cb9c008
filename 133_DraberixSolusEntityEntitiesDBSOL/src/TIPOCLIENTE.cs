/*
 * Holds one record of nine get/set properties over private fields, with no validation, plus a
 * Clone that returns a shallow copy. Only TIPOCLI is non-nullable, and it starts at 0; every other
 * field starts null.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class TIPOCLIENTE : ICloneable
	{
		private int _TIPOCLI = default(int);
		private string _DESCRICAO = null;
		/// <summary>
		/// INATIVO, ENVIADO and CLIFINAL are strings rather than bools, so any text, including
		/// null, is accepted as it stands.
		/// </summary>
		private string _INATIVO = null;
		/// <summary>
		/// DTALTER and HRALTER are kept as a separate DateTime? and TimeSpan?. Nothing here
		/// combines them, and either can be null while the other is set.
		/// </summary>
		private DateTime? _DTALTER = default(DateTime?);
		private TimeSpan? _HRALTER = default(TimeSpan?);
		private int? _IDSERVER = default(int?);
		private string _ENVIADO = null;
		private decimal? _PERDESC = default(decimal?);
		private string _CLIFINAL = null;

		public int TIPOCLI
		{
			get { return this._TIPOCLI; }
			set { this._TIPOCLI = value; }
		}

		public string DESCRICAO
		{
			get { return this._DESCRICAO; }
			set { this._DESCRICAO = value; }
		}

		public string INATIVO
		{
			get { return this._INATIVO; }
			set { this._INATIVO = value; }
		}

		public DateTime? DTALTER
		{
			get { return this._DTALTER; }
			set { this._DTALTER = value; }
		}

		public TimeSpan? HRALTER
		{
			get { return this._HRALTER; }
			set { this._HRALTER = value; }
		}

		public int? IDSERVER
		{
			get { return this._IDSERVER; }
			set { this._IDSERVER = value; }
		}

		public string ENVIADO
		{
			get { return this._ENVIADO; }
			set { this._ENVIADO = value; }
		}

		public decimal? PERDESC
		{
			get { return this._PERDESC; }
			set { this._PERDESC = value; }
		}

		public string CLIFINAL
		{
			get { return this._CLIFINAL; }
			set { this._CLIFINAL = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
