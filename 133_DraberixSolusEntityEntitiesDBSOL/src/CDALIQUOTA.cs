/*
 * Holds one record in private fields behind plain get/set properties that store any value as
 * given, including null strings, with no checks between fields. Clone hands back a field-by-field
 * copy of the whole record.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDALIQUOTA : ICloneable
  {
		/// <summary>
		/// Non-nullable, so an instance whose key was never set reads 0, and 0 cannot be told apart
		/// from an unassigned key.
		/// </summary>
		private int _CODALIQ;
		private string _DESCRCAD;
		private string _DESCRECF;
		private decimal _PERCENTUAL;
		/// <summary>
		/// Date and time sit in two separate nullable fields, and either can be null without the
		/// other.
		/// </summary>
		private DateTime? _DTALTER;
		private TimeSpan? _HRALTER;
		private int? _IDSERVER;
		private string _ENVIADO;
		private string _INATIVO;

	
		public Int32 CODALIQ
	    {
		  get {return this._CODALIQ;}
		  set {this._CODALIQ = value;}
    }
	
		public string DESCRCAD
	    {
		  get {return this._DESCRCAD;}
		  set {this._DESCRCAD = value;}
    }
	
		public string DESCRECF
	    {
		  get {return this._DESCRECF;}
		  set {this._DESCRECF = value;}
    }
	
		public decimal PERCENTUAL
	    {
		  get {return this._PERCENTUAL;}
		  set {this._PERCENTUAL = value;}
    }
	
		public DateTime? DTALTER
	    {
		  get {return this._DTALTER;}
		  set {this._DTALTER = value;}
    }
	
		public TimeSpan? HRALTER
	    {
		  get {return this._HRALTER;}
		  set {this._HRALTER = value;}
    }
	
		public int? IDSERVER
	    {
		  get {return this._IDSERVER;}
		  set {this._IDSERVER = value;}
    }
	
		public string ENVIADO
	    {
		  get {return this._ENVIADO;}
		  set {this._ENVIADO = value;}
    }
	
		public string INATIVO
	    {
		  get {return this._INATIVO;}
		  set {this._INATIVO = value;}
    }
	
		/// <summary>
		/// MemberwiseClone copies every field; all fields are strings or value types, so setting a
		/// property on the copy leaves the original unchanged.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
