/*
 * Holds one record of three get/set properties and a Clone that returns a shallow copy. TEXTO_SQL
 * and ENVIADO are plain strings that start null and are stored as assigned; nothing here runs or
 * parses them.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class SCRIPTS : ICloneable
	{
		private int _COD_SCRIPT = default(int);
		private string _TEXTO_SQL = null;
		private string _ENVIADO = null;

		public int COD_SCRIPT
		{
			get { return this._COD_SCRIPT; }
			set { this._COD_SCRIPT = value; }
		}

		public string TEXTO_SQL
		{
			get { return this._TEXTO_SQL; }
			set { this._TEXTO_SQL = value; }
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
