/*
 * Holds three values in fields behind plain get/set properties, and Clone copies them field by
 * field.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDBOMBASCOMB : ICloneable
  {
		/// <summary>
		/// Both ints are non-nullable and start at 0 when unset.
		/// </summary>
		private int _IDBOMBA;
		private int _IDBICO;
		private string _CODBARRA;

	
		public Int32 IDBOMBA
	    {
		  get {return this._IDBOMBA;}
		  set {this._IDBOMBA = value;}
    }
	
		public Int32 IDBICO
	    {
		  get {return this._IDBICO;}
		  set {this._IDBICO = value;}
    }
	
		public string CODBARRA
	    {
		  get {return this._CODBARRA;}
		  set {this._CODBARRA = value;}
    }
	
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
