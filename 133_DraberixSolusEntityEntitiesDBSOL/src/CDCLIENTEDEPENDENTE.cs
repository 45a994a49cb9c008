/*
 * Holds one record of a key and three nullable int references behind plain get/set properties, and
 * Clone copies them.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDCLIENTEDEPENDENTE : ICloneable
  {
		/// <summary>
		/// Non-nullable, so 0 when unset.
		/// </summary>
		private int _CODCLIDEPENDENTE;
		/// <summary>
		/// Each of the three references is nullable, and nothing here checks that they refer to
		/// existing records.
		/// </summary>
		private int? _CODCLI;
		private int? _CODDEPENDENTES;
		private int? _CODTIPODEPENDENTE;

	
		public Int32 CODCLIDEPENDENTE
	    {
		  get {return this._CODCLIDEPENDENTE;}
		  set {this._CODCLIDEPENDENTE = value;}
    }
	
		public int? CODCLI
	    {
		  get {return this._CODCLI;}
		  set {this._CODCLI = value;}
    }
	
		public int? CODDEPENDENTES
	    {
		  get {return this._CODDEPENDENTES;}
		  set {this._CODDEPENDENTES = value;}
    }
	
		public int? CODTIPODEPENDENTE
	    {
		  get {return this._CODTIPODEPENDENTE;}
		  set {this._CODTIPODEPENDENTE = value;}
    }
	
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
