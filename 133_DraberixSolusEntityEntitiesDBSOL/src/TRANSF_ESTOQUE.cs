/*
 * Holds one record of thirteen get/set properties over private fields, plus a Clone that returns a
 * shallow copy. The fields are not checked against each other. ID_TRANSF_ESTOQUE is the only
 * non-nullable field and starts at 0.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class TRANSF_ESTOQUE : ICloneable
	{
		private int _ID_TRANSF_ESTOQUE = default(int);
		private string _CODBARRA = null;
		private decimal? _QTDE = default(decimal?);
		/// <summary>
		/// CODLOJA_DEST and CODLOJA_ORIG are independent strings. Nothing here stops them from
		/// holding the same value or requires either one to be set.
		/// </summary>
		private string _CODLOJA_DEST = null;
		private string _CODLOJA_ORIG = null;
		private int? _CODTRANS = default(int?);
		private string _STATUS = null;
		/// <summary>
		/// DTINICIO and DTTERMINO are never compared, so a DTTERMINO earlier than DTINICIO is
		/// stored as given. Both start null.
		/// </summary>
		private DateTime? _DTINICIO = default(DateTime?);
		private DateTime? _DTTERMINO = default(DateTime?);
		/// <summary>
		/// DTALTER and HRALTER are a separate DateTime? and TimeSpan?, and nothing here merges
		/// them.
		/// </summary>
		private DateTime? _DTALTER = default(DateTime?);
		private TimeSpan? _HRALTER = default(TimeSpan?);
		private int? _IDSERVER = default(int?);
		private string _ENVIADO = null;

		public int ID_TRANSF_ESTOQUE
		{
			get { return this._ID_TRANSF_ESTOQUE; }
			set { this._ID_TRANSF_ESTOQUE = value; }
		}

		public string CODBARRA
		{
			get { return this._CODBARRA; }
			set { this._CODBARRA = value; }
		}

		public decimal? QTDE
		{
			get { return this._QTDE; }
			set { this._QTDE = value; }
		}

		public string CODLOJA_DEST
		{
			get { return this._CODLOJA_DEST; }
			set { this._CODLOJA_DEST = value; }
		}

		public string CODLOJA_ORIG
		{
			get { return this._CODLOJA_ORIG; }
			set { this._CODLOJA_ORIG = value; }
		}

		public int? CODTRANS
		{
			get { return this._CODTRANS; }
			set { this._CODTRANS = value; }
		}

		public string STATUS
		{
			get { return this._STATUS; }
			set { this._STATUS = value; }
		}

		public DateTime? DTINICIO
		{
			get { return this._DTINICIO; }
			set { this._DTINICIO = value; }
		}

		public DateTime? DTTERMINO
		{
			get { return this._DTTERMINO; }
			set { this._DTTERMINO = value; }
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

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
