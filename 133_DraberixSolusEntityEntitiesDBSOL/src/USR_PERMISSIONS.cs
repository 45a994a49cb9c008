/*
 * Holds one record of three non-nullable ints, each starting at 0, plus a Clone that returns a
 * shallow copy. IDACCESS and IDPROFILE share names and types with the keys of USR_ACCESS and
 * USR_PROFILE.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class USR_PERMISSIONS : ICloneable
	{
		private int _IDPERMISSION = default(int);
		private int _IDACCESS = default(int);
		private int _IDPROFILE = default(int);

		public int IDPERMISSION
		{
			get { return this._IDPERMISSION; }
			set { this._IDPERMISSION = value; }
		}

		public int IDACCESS
		{
			get { return this._IDACCESS; }
			set { this._IDACCESS = value; }
		}

		public int IDPROFILE
		{
			get { return this._IDPROFILE; }
			set { this._IDPROFILE = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
