/*
 * Stores one record in fields behind get/set properties, with no checks on values or between
 * fields, and Clone gives a field-for-field copy.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDALTERPRODUTOS : ICloneable
  {
		/// <summary>
		/// Non-nullable, so it is 0 when unset, while _CODPROD below can hold null.
		/// </summary>
		private int _IDALTERPRODUTOS;
		private int? _CODPROD;
		private string _DESCRICAOANT;
		/// <summary>
		/// Both dates are nullable and set separately, so the setters accept either order or a
		/// missing end.
		/// </summary>
		private DateTime? _DTFINAL;
		private DateTime? _DTINICIAL;

	
		public Int32 IDALTERPRODUTOS
	    {
		  get {return this._IDALTERPRODUTOS;}
		  set {this._IDALTERPRODUTOS = value;}
    }
	
		public int? CODPROD
	    {
		  get {return this._CODPROD;}
		  set {this._CODPROD = value;}
    }
	
		public string DESCRICAOANT
	    {
		  get {return this._DESCRICAOANT;}
		  set {this._DESCRICAOANT = value;}
    }
	
		public DateTime? DTFINAL
	    {
		  get {return this._DTFINAL;}
		  set {this._DTFINAL = value;}
    }
	
		public DateTime? DTINICIAL
	    {
		  get {return this._DTINICIAL;}
		  set {this._DTINICIAL = value;}
    }
	
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
