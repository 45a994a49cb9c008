/*
 * Holds one record as six get/set properties over private fields and returns a shallow copy from
 * Clone. The properties do no checks and no logic. Every field is nullable except IDRECEB, which
 * is a plain int that starts at 0.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class RECEBMERCADORIAS : ICloneable
	{
		private int? _NRNF = default(int?);
		private int? _CODFORN = default(int?);
		private int? _CODPEDCOMPRA = default(int?);
		private string _STATUS = null;
		private int _IDRECEB = default(int);
		private DateTime? _DTRECEB = default(DateTime?);

		public int? NRNF
		{
			get { return this._NRNF; }
			set { this._NRNF = value; }
		}

		public int? CODFORN
		{
			get { return this._CODFORN; }
			set { this._CODFORN = value; }
		}

		public int? CODPEDCOMPRA
		{
			get { return this._CODPEDCOMPRA; }
			set { this._CODPEDCOMPRA = value; }
		}

		public string STATUS
		{
			get { return this._STATUS; }
			set { this._STATUS = value; }
		}

		public int IDRECEB
		{
			get { return this._IDRECEB; }
			set { this._IDRECEB = value; }
		}

		public DateTime? DTRECEB
		{
			get { return this._DTRECEB; }
			set { this._DTRECEB = value; }
		}

		/// <summary>
		/// MemberwiseClone copies each field, and every field is a value type or an immutable
		/// string, so no change to the copy can reach the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
