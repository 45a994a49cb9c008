/*
 * Holds an int key and two strings behind plain get/set properties, and Clone copies the three
 * fields.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDCEP : ICloneable
  {
		private int _IDCEP;
		/// <summary>
		/// A string, so the stored text is kept exactly as set, with no digit check or formatting.
		/// </summary>
		private string _CEP;
		private string _INATIVO;

	
		public Int32 IDCEP
	    {
		  get {return this._IDCEP;}
		  set {this._IDCEP = value;}
    }
	
		public string CEP
	    {
		  get {return this._CEP;}
		  set {this._CEP = value;}
    }
	
		public string INATIVO
	    {
		  get {return this._INATIVO;}
		  set {this._INATIVO = value;}
    }
	
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
