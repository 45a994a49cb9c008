/*
 * Carries one record in private fields with unchecked get/set properties, plus a date and a time
 * kept apart, and Clone returns a field-by-field copy.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDBANCOS : ICloneable
  {
		/// <summary>
		/// This key is a string, while _IDBANCO below is a nullable int; no code here keeps the two
		/// in step.
		/// </summary>
		private string _CODBANCO;
		private string _DESCRICAO;
		private string _INATIVO;
		private int? _IDBANCO;
		/// <summary>
		/// Date and time are stored as separate nullable values, so a date can be present with no
		/// time, or the reverse.
		/// </summary>
		private DateTime? _DTALTER;
		private TimeSpan? _HRALTER;
		private int? _IDSERVER;
		private string _ENVIADO;

	
		public string CODBANCO
	    {
		  get {return this._CODBANCO;}
		  set {this._CODBANCO = value;}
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
	
		public int? IDBANCO
	    {
		  get {return this._IDBANCO;}
		  set {this._IDBANCO = value;}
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
		/// Copying is shallow, but with only strings and value types as fields the copy can be
		/// edited freely.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
