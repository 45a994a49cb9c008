/*
 * Keeps one record as private fields exposed through unchecked get/set properties, and Clone
 * returns a shallow copy that can be changed without touching the source.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDALTERNATIVO : ICloneable
  {
		private string _BARRA;
		private string _CODBARRA;
		/// <summary>
		/// The only non-nullable number in this type, so it reads 0 until assigned.
		/// </summary>
		private int _CODALTERNATIVO;
		/// <summary>
		/// Date and time are split into two nullable fields that are set independently.
		/// </summary>
		private DateTime? _DTALTER;
		private TimeSpan? _HRALTER;
		private int? _IDSERVER;
		private string _ENVIADO;

	
		public string BARRA
	    {
		  get {return this._BARRA;}
		  set {this._BARRA = value;}
    }
	
		public string CODBARRA
	    {
		  get {return this._CODBARRA;}
		  set {this._CODBARRA = value;}
    }
	
		public Int32 CODALTERNATIVO
	    {
		  get {return this._CODALTERNATIVO;}
		  set {this._CODALTERNATIVO = value;}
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
		/// A shallow copy, yet independent in effect, because every field is a string or a value
		/// type.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
