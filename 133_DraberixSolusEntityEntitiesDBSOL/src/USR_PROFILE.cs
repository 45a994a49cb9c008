/*
 * Holds one record pairing an int IDPROFILE, which starts at 0, with a PROFILE_NAME string, plus a
 * Clone that returns a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class USR_PROFILE : ICloneable
	{
		private int _IDPROFILE = default(int);
		private string _PROFILE_NAME = null;

		public int IDPROFILE
		{
			get { return this._IDPROFILE; }
			set { this._IDPROFILE = value; }
		}

		public string PROFILE_NAME
		{
			get { return this._PROFILE_NAME; }
			set { this._PROFILE_NAME = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
