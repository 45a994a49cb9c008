/*
 * Holds one record in private fields behind plain get/set properties with no validation, and Clone
 * yields an independent shallow copy.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDBAIRROS : ICloneable
  {
		/// <summary>
		/// Non-nullable key, which reads 0 on a new instance.
		/// </summary>
		private int _IDBAIRRO;
		private string _DESCRICAO;
		/// <summary>
		/// These three int references are nullable, so null is a valid stored state for each.
		/// </summary>
		private int? _IDMUNICIPIO;
		private int? _CODZONA;
		private int? _IDTAXAENTREGA;
		private string _INATIVO;

	
		public Int32 IDBAIRRO
	    {
		  get {return this._IDBAIRRO;}
		  set {this._IDBAIRRO = value;}
    }
	
		public string DESCRICAO
	    {
		  get {return this._DESCRICAO;}
		  set {this._DESCRICAO = value;}
    }
	
		public int? IDMUNICIPIO
	    {
		  get {return this._IDMUNICIPIO;}
		  set {this._IDMUNICIPIO = value;}
    }
	
		public int? CODZONA
	    {
		  get {return this._CODZONA;}
		  set {this._CODZONA = value;}
    }
	
		public int? IDTAXAENTREGA
	    {
		  get {return this._IDTAXAENTREGA;}
		  set {this._IDTAXAENTREGA = value;}
    }
	
		public string INATIVO
	    {
		  get {return this._INATIVO;}
		  set {this._INATIVO = value;}
    }
	
		/// <summary>
		/// Fields are strings and value types only, so the copy shares nothing that can be changed
		/// through it.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
