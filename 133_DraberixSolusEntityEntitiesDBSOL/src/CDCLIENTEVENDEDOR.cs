/*
 * Holds a key and two nullable int references behind plain get/set properties, and Clone copies
 * them field by field.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDCLIENTEVENDEDOR : ICloneable
  {
		/// <summary>
		/// Non-nullable key, which defaults to 0.
		/// </summary>
		private int _CODCLIVEND;
		private int? _CODVENDEDOR;
		private int? _CODCLI;

	
		public Int32 CODCLIVEND
	    {
		  get {return this._CODCLIVEND;}
		  set {this._CODCLIVEND = value;}
    }
	
		public int? CODVENDEDOR
	    {
		  get {return this._CODVENDEDOR;}
		  set {this._CODVENDEDOR = value;}
    }
	
		public int? CODCLI
	    {
		  get {return this._CODCLI;}
		  set {this._CODCLI = value;}
    }
	
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
