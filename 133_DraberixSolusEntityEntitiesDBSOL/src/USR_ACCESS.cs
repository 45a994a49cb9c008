/*
 * Holds one record of six get/set properties and a Clone that returns a shallow copy. IDACCESS and
 * IDMASTER are non-nullable ints that start at 0. USR_PERMISSIONS carries an IDACCESS with the
 * same name and type.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class USR_ACCESS : ICloneable
	{
		private int _IDACCESS = default(int);
		private int _IDMASTER = default(int);
		private string _ACCESS_NAME = null;
		private string _ACCESS_TITLE = null;
		private string _ACCESS_ADDRESS = null;
		/// <summary>
		/// ACCESS_COUNT is only stored, and no member here increments it. It starts null rather
		/// than 0.
		/// </summary>
		private int? _ACCESS_COUNT = default(int?);

		public int IDACCESS
		{
			get { return this._IDACCESS; }
			set { this._IDACCESS = value; }
		}

		public int IDMASTER
		{
			get { return this._IDMASTER; }
			set { this._IDMASTER = value; }
		}

		public string ACCESS_NAME
		{
			get { return this._ACCESS_NAME; }
			set { this._ACCESS_NAME = value; }
		}

		public string ACCESS_TITLE
		{
			get { return this._ACCESS_TITLE; }
			set { this._ACCESS_TITLE = value; }
		}

		public string ACCESS_ADDRESS
		{
			get { return this._ACCESS_ADDRESS; }
			set { this._ACCESS_ADDRESS = value; }
		}

		public int? ACCESS_COUNT
		{
			get { return this._ACCESS_COUNT; }
			set { this._ACCESS_COUNT = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
