/*
 * Stores one record in private fields behind unchecked get/set properties, with date and time kept
 * apart, and Clone returns a field-by-field copy.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDCLASSIFICACAO : ICloneable
  {
		/// <summary>
		/// Non-nullable key that reads 0 until set.
		/// </summary>
		private int _CODCLASIPI;
		private string _CLASSIFICACAO;
		/// <summary>
		/// Date and time are separate nullable values, each settable on its own.
		/// </summary>
		private DateTime? _DTALTER;
		private TimeSpan? _HRALTER;
		private int? _IDSERVER;
		private string _ENVIADO;
		private string _INATIVO;
		/// <summary>
		/// A nullable decimal, unlike the non-nullable PERCENTUAL in CDALIQUOTA, so here a missing
		/// percentage stays null instead of 0.
		/// </summary>
		private decimal? _PERCIPI;

	
		public Int32 CODCLASIPI
	    {
		  get {return this._CODCLASIPI;}
		  set {this._CODCLASIPI = value;}
    }
	
		public string CLASSIFICACAO
	    {
		  get {return this._CLASSIFICACAO;}
		  set {this._CLASSIFICACAO = value;}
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
	
		public decimal? PERCIPI
	    {
		  get {return this._PERCIPI;}
		  set {this._PERCIPI = value;}
    }
	
		/// <summary>
		/// Strings and value types only, so the shallow copy is independent.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
