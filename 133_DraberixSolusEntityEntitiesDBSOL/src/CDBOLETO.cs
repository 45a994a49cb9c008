/*
 * Holds one record of 27 fields behind plain get/set properties. Text, dates, amounts and several
 * nullable int references are each stored as given, and no property derives, formats or checks a
 * value. Clone returns a field-by-field copy.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class CDBOLETO : ICloneable
  {
		/// <summary>
		/// The only non-nullable field; it reads 0 until assigned.
		/// </summary>
		private int _IDBOLETO;
		private string _AGENCIA;
		private string _CONTA;
		private string _NRDOC;
		private string _NOSSONR;
		/// <summary>
		/// Nullable, so a missing quantity stays null rather than 0.
		/// </summary>
		private int? _QTDE;
		private string _DEMONSTRATIVO;
		private string _INSTRUCOES;
		/// <summary>
		/// Name and address parts are separate strings kept exactly as set, with no trimming,
		/// padding or length limit.
		/// </summary>
		private string _SACADO;
		private string _DOCUMENTO;
		private string _UF;
		private string _ENDERECO;
		private string _BAIRRO;
		private string _CIDADE;
		private string _CEP;
		/// <summary>
		/// Both dates are nullable and independent; nothing checks that one comes before the other.
		/// </summary>
		private DateTime? _DTDOC;
		private DateTime? _DTVENC;
		/// <summary>
		/// Amounts are nullable decimals set on their own: with QTDE 3 and VLRUNITARIO 10, VLRDOC
		/// still holds whatever was last assigned, not 30.
		/// </summary>
		private decimal? _VLRUNITARIO;
		private decimal? _VLRDOC;
		/// <summary>
		/// Stored as a string, the same type as the CODBANCO key in CDBANCOS.
		/// </summary>
		private string _CODBANCO;
		/// <summary>
		/// Kept as a free string; this type gives its contents no meaning.
		/// </summary>
		private string _CANCELADO;
		/// <summary>
		/// These four nullable ints may each be null, and nothing here checks them against other
		/// records.
		/// </summary>
		private int? _CODCLI;
		private int? _IDLANCFIN;
		private int? _CODCONTA;
		private int? _CODEMPRESA;
		private int? _SEQUENCIA;
		private string _NRENDERECO;

	
		public Int32 IDBOLETO
	    {
		  get {return this._IDBOLETO;}
		  set {this._IDBOLETO = value;}
    }
	
		public string AGENCIA
	    {
		  get {return this._AGENCIA;}
		  set {this._AGENCIA = value;}
    }
	
		public string CONTA
	    {
		  get {return this._CONTA;}
		  set {this._CONTA = value;}
    }
	
		public string NRDOC
	    {
		  get {return this._NRDOC;}
		  set {this._NRDOC = value;}
    }
	
		public string NOSSONR
	    {
		  get {return this._NOSSONR;}
		  set {this._NOSSONR = value;}
    }
	
		public int? QTDE
	    {
		  get {return this._QTDE;}
		  set {this._QTDE = value;}
    }
	
		public string DEMONSTRATIVO
	    {
		  get {return this._DEMONSTRATIVO;}
		  set {this._DEMONSTRATIVO = value;}
    }
	
		public string INSTRUCOES
	    {
		  get {return this._INSTRUCOES;}
		  set {this._INSTRUCOES = value;}
    }
	
		public string SACADO
	    {
		  get {return this._SACADO;}
		  set {this._SACADO = value;}
    }
	
		public string DOCUMENTO
	    {
		  get {return this._DOCUMENTO;}
		  set {this._DOCUMENTO = value;}
    }
	
		public string UF
	    {
		  get {return this._UF;}
		  set {this._UF = value;}
    }
	
		public string ENDERECO
	    {
		  get {return this._ENDERECO;}
		  set {this._ENDERECO = value;}
    }
	
		public string BAIRRO
	    {
		  get {return this._BAIRRO;}
		  set {this._BAIRRO = value;}
    }
	
		public string CIDADE
	    {
		  get {return this._CIDADE;}
		  set {this._CIDADE = value;}
    }
	
		public string CEP
	    {
		  get {return this._CEP;}
		  set {this._CEP = value;}
    }
	
		public DateTime? DTDOC
	    {
		  get {return this._DTDOC;}
		  set {this._DTDOC = value;}
    }
	
		public DateTime? DTVENC
	    {
		  get {return this._DTVENC;}
		  set {this._DTVENC = value;}
    }
	
		public decimal? VLRUNITARIO
	    {
		  get {return this._VLRUNITARIO;}
		  set {this._VLRUNITARIO = value;}
    }
	
		public decimal? VLRDOC
	    {
		  get {return this._VLRDOC;}
		  set {this._VLRDOC = value;}
    }
	
		public string CODBANCO
	    {
		  get {return this._CODBANCO;}
		  set {this._CODBANCO = value;}
    }
	
		public string CANCELADO
	    {
		  get {return this._CANCELADO;}
		  set {this._CANCELADO = value;}
    }
	
		public int? CODCLI
	    {
		  get {return this._CODCLI;}
		  set {this._CODCLI = value;}
    }
	
		public int? IDLANCFIN
	    {
		  get {return this._IDLANCFIN;}
		  set {this._IDLANCFIN = value;}
    }
	
		public int? CODCONTA
	    {
		  get {return this._CODCONTA;}
		  set {this._CODCONTA = value;}
    }
	
		public int? CODEMPRESA
	    {
		  get {return this._CODEMPRESA;}
		  set {this._CODEMPRESA = value;}
    }
	
		public int? SEQUENCIA
	    {
		  get {return this._SEQUENCIA;}
		  set {this._SEQUENCIA = value;}
    }
	
		public string NRENDERECO
	    {
		  get {return this._NRENDERECO;}
		  set {this._NRENDERECO = value;}
    }
	
		/// <summary>
		/// Every field is a string, a nullable value type or an int, so the shallow copy is
		/// independent of the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
