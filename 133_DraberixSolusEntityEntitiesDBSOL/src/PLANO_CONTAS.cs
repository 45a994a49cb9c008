/*
 * Stores one record of 20 fields behind plain get/set properties with no checks. Several nullable
 * int fields hold numbers that point at other records, one of them possibly of the same type, but
 * this type neither follows nor checks them. Date and time of change are kept apart as nullable
 * values, next to a separate nullable date. Clone returns a field-by-field copy.
 */
using System;
using Draberix.ExtensionMethods;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
  public class PLANO_CONTAS : ICloneable
  {
		/// <summary>
		/// The only non-nullable field, so a new instance reads 0 as its key.
		/// </summary>
		private int _IDPLANOCONTAS;
		/// <summary>
		/// Nullable, so null is a valid stored state; nothing here compares it with _IDPLANOCONTAS.
		/// </summary>
		private int? _SUP_ID;
		private string _DESCRICAO;
		/// <summary>
		/// Kept as a string rather than a number, so values are stored as given and not parsed.
		/// </summary>
		private string _NIVEL;
		private string _TIPO_DC;
		private int? _INDPLANOCONTAS;
		/// <summary>
		/// Three separate string codes, each stored without format checks and not derived from one
		/// another.
		/// </summary>
		private string _CODPLANOCONTAS;
		private string _GERA_MOVTO;
		private string _CODCONTABIL;
		private string _CODREDUZIDO;
		/// <summary>
		/// A nullable date kept separate from _DTALTER and not set automatically.
		/// </summary>
		private DateTime? _DTCADAST;
		private string _INATIVO;
		private DateTime? _DTALTER;
		private TimeSpan? _HRALTER;
		private int? _IDSERVER;
		private string _ENVIADO;
		/// <summary>
		/// Two nullable int references assigned independently; either can be null while the other
		/// is set.
		/// </summary>
		private int? _IDPLANOCTA_CONTABILDEB;
		private int? _IDPLANOCTA_CONTABILCRED;
		private string _COD_NATUREZA;
		private string _IND_CTA;

	
		public Int32 IDPLANOCONTAS
	    {
		  get {return this._IDPLANOCONTAS;}
		  set {this._IDPLANOCONTAS = value;}
    }
	
		public int? SUP_ID
	    {
		  get {return this._SUP_ID;}
		  set {this._SUP_ID = value;}
    }
	
		public string DESCRICAO
	    {
		  get {return this._DESCRICAO;}
		  set {this._DESCRICAO = value;}
    }
	
		public string NIVEL
	    {
		  get {return this._NIVEL;}
		  set {this._NIVEL = value;}
    }
	
		public string TIPO_DC
	    {
		  get {return this._TIPO_DC;}
		  set {this._TIPO_DC = value;}
    }
	
		public int? INDPLANOCONTAS
	    {
		  get {return this._INDPLANOCONTAS;}
		  set {this._INDPLANOCONTAS = value;}
    }
	
		public string CODPLANOCONTAS
	    {
		  get {return this._CODPLANOCONTAS;}
		  set {this._CODPLANOCONTAS = value;}
    }
	
		public string GERA_MOVTO
	    {
		  get {return this._GERA_MOVTO;}
		  set {this._GERA_MOVTO = value;}
    }
	
		public string CODCONTABIL
	    {
		  get {return this._CODCONTABIL;}
		  set {this._CODCONTABIL = value;}
    }
	
		public string CODREDUZIDO
	    {
		  get {return this._CODREDUZIDO;}
		  set {this._CODREDUZIDO = value;}
    }
	
		public DateTime? DTCADAST
	    {
		  get {return this._DTCADAST;}
		  set {this._DTCADAST = value;}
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
	
		public int? IDPLANOCTA_CONTABILDEB
	    {
		  get {return this._IDPLANOCTA_CONTABILDEB;}
		  set {this._IDPLANOCTA_CONTABILDEB = value;}
    }
	
		public int? IDPLANOCTA_CONTABILCRED
	    {
		  get {return this._IDPLANOCTA_CONTABILCRED;}
		  set {this._IDPLANOCTA_CONTABILCRED = value;}
    }
	
		public string COD_NATUREZA
	    {
		  get {return this._COD_NATUREZA;}
		  set {this._COD_NATUREZA = value;}
    }
	
		public string IND_CTA
	    {
		  get {return this._IND_CTA;}
		  set {this._IND_CTA = value;}
    }
	
		/// <summary>
		/// All fields are strings or value types, so changing the copy leaves the source record
		/// untouched.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
