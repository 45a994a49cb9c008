/*
 * Holds one record of twelve get/set properties over private fields, plus a Clone that returns a
 * shallow copy. The properties do no checks and no conversions. Only IDUSER is non-nullable, and
 * it starts at 0. IDPROFILE is nullable here, unlike the int IDPROFILE of USR_PROFILE and
 * USR_PERMISSIONS.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class USR_USERS : ICloneable
	{
		private int _IDUSER = default(int);
		private string _USER_NAME = null;
		private string _USER_PWD = null;
		private int? _IDPROFILE = default(int?);
		/// <summary>
		/// ISADMIN, ISACTIVE and DEF_PWD_ONLOGIN are strings, not bools. Any text, including null,
		/// is accepted, so callers must agree on the values they compare against.
		/// </summary>
		private string _ISADMIN = null;
		private string _ISACTIVE = null;
		private string _DEF_PWD_ONLOGIN = null;
		private int? _IDCDCOLABORADORES = default(int?);
		/// <summary>
		/// DTALTER and HRALTER are a separate DateTime? and TimeSpan?, and nothing here joins them.
		/// </summary>
		private DateTime? _DTALTER = default(DateTime?);
		private TimeSpan? _HRALTER = default(TimeSpan?);
		private int? _IDSERVER = default(int?);
		private string _ENVIADO = null;

		public int IDUSER
		{
			get { return this._IDUSER; }
			set { this._IDUSER = value; }
		}

		public string USER_NAME
		{
			get { return this._USER_NAME; }
			set { this._USER_NAME = value; }
		}

		public string USER_PWD
		{
			get { return this._USER_PWD; }
			set { this._USER_PWD = value; }
		}

		public int? IDPROFILE
		{
			get { return this._IDPROFILE; }
			set { this._IDPROFILE = value; }
		}

		public string ISADMIN
		{
			get { return this._ISADMIN; }
			set { this._ISADMIN = value; }
		}

		public string ISACTIVE
		{
			get { return this._ISACTIVE; }
			set { this._ISACTIVE = value; }
		}

		public string DEF_PWD_ONLOGIN
		{
			get { return this._DEF_PWD_ONLOGIN; }
			set { this._DEF_PWD_ONLOGIN = value; }
		}

		public int? IDCDCOLABORADORES
		{
			get { return this._IDCDCOLABORADORES; }
			set { this._IDCDCOLABORADORES = value; }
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
