/*
 * Keeps one record in private fields with unchecked get/set properties, including a separate date
 * and time, and Clone gives a shallow copy.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDCENTROCUSTO : ICloneable
  {
		/// <summary>
		/// Non-nullable key, so a fresh instance reads 0.
		/// </summary>
		private int _IDCENTROCUSTO;
		private string _DESCRICAO;
		private string _INATIVO;
		/// <summary>
		/// Date and time are two nullable fields assigned independently.
		/// </summary>
		private DateTime? _DTALTER;
		private TimeSpan? _HRALTER;
		private int? _IDSERVER;
		private string _ENVIADO;

	
		public Int32 IDCENTROCUSTO
	    {
		  get {return this._IDCENTROCUSTO;}
		  set {this._IDCENTROCUSTO = value;}
    }
	
		public string DESCRICAO
	    {
		  get {return this._DESCRICAO;}
		  set {this._DESCRICAO = value;}
    }
	
		public string INATIVO
	    {
		  get {return this._INATIVO;}
		  set {this._INATIVO = value;}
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
	
		/// <summary>
		/// Because all fields are strings or value types, edits to the copy never reach the
		/// original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
