/*
 * Holds one record as plain properties: each public property reads and writes its own private
 * field with no checks, conversion or events, so any value, including null or empty strings, is
 * stored as given. Every field is a string, an int or a nullable value type. Clone copies the
 * whole object through MemberwiseClone and returns it as object, so the caller must cast the
 * result back, e.g. (CDCOLABORADORES)item.Clone().
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCOLABORADORES
	/// </summary>
	public class CDCOLABORADORES : ICloneable
	{				
		/// <summary>
		/// Non-nullable key, so a new instance reads 0 here until it is set, and an unset key can't
		/// be told apart from a key of 0.
		/// </summary>
		private int _IDCDCOLABORADORES;
		public int IDCDCOLABORADORES
		{
			get { return _IDCDCOLABORADORES; }
			set { _IDCDCOLABORADORES = value;}
		}
		
		private string _NR_MATRICULA;
		public string NR_MATRICULA
		{
			get { return _NR_MATRICULA; }
			set { _NR_MATRICULA = value;}
		}
		private string _CODLOJA;
		public string CODLOJA
		{
			get { return _CODLOJA; }
			set { _CODLOJA = value;}
		}
		private string _NOME;
		public string NOME
		{
			get { return _NOME; }
			set { _NOME = value;}
		}
		/// <summary>
		/// Nullable, so null means no date and differs from any real DateTime; the setter keeps
		/// whatever time-of-day part the value carries.
		/// </summary>
		private DateTime? _DTNASC;
		public DateTime? DTNASC
		{
			get { return _DTNASC; }
			set { _DTNASC = value;}
		}
		private string _RG;
		public string RG
		{
			get { return _RG; }
			set { _RG = value;}
		}
		private string _CPF;
		public string CPF
		{
			get { return _CPF; }
			set { _CPF = value;}
		}
		private string _CNPJ;
		public string CNPJ
		{
			get { return _CNPJ; }
			set { _CNPJ = value;}
		}
		private string _IE;
		public string IE
		{
			get { return _IE; }
			set { _IE = value;}
		}
		private string _TIPO_PESSOA;
		public string TIPO_PESSOA
		{
			get { return _TIPO_PESSOA; }
			set { _TIPO_PESSOA = value;}
		}
		private string _ENDERECO;
		public string ENDERECO
		{
			get { return _ENDERECO; }
			set { _ENDERECO = value;}
		}
		private string _BAIRRO;
		public string BAIRRO
		{
			get { return _BAIRRO; }
			set { _BAIRRO = value;}
		}
		private string _CIDADE;
		public string CIDADE
		{
			get { return _CIDADE; }
			set { _CIDADE = value;}
		}
		private string _UF;
		public string UF
		{
			get { return _UF; }
			set { _UF = value;}
		}
		private string _CEP;
		public string CEP
		{
			get { return _CEP; }
			set { _CEP = value;}
		}
		private DateTime? _DTADMISSAO;
		public DateTime? DTADMISSAO
		{
			get { return _DTADMISSAO; }
			set { _DTADMISSAO = value;}
		}
		/// <summary>
		/// Nothing compares DTDEMISSAO with DTADMISSAO, so a value earlier than DTADMISSAO is
		/// stored as given.
		/// </summary>
		private DateTime? _DTDEMISSAO;
		public DateTime? DTDEMISSAO
		{
			get { return _DTDEMISSAO; }
			set { _DTDEMISSAO = value;}
		}
		private string _EMAIL;
		public string EMAIL
		{
			get { return _EMAIL; }
			set { _EMAIL = value;}
		}
		private string _TELEFONE1;
		public string TELEFONE1
		{
			get { return _TELEFONE1; }
			set { _TELEFONE1 = value;}
		}
		private string _TELEFONE2;
		public string TELEFONE2
		{
			get { return _TELEFONE2; }
			set { _TELEFONE2 = value;}
		}
		private string _OBS;
		public string OBS
		{
			get { return _OBS; }
			set { _OBS = value;}
		}
		/// <summary>
		/// Held as a string, not a bool, so the class accepts any text, and no set of allowed
		/// values is fixed here.
		/// </summary>
		private string _INATIVO;
		public string INATIVO
		{
			get { return _INATIVO; }
			set { _INATIVO = value;}
		}
		/// <summary>
		/// Date and time live in two separate nullable properties, DTALTER and HRALTER; nothing
		/// here joins them or keeps both set or both null.
		/// </summary>
		private DateTime? _DTALTER;
		public DateTime? DTALTER
		{
			get { return _DTALTER; }
			set { _DTALTER = value;}
		}
		private TimeSpan? _HRALTER;
		public TimeSpan? HRALTER
		{
			get { return _HRALTER; }
			set { _HRALTER = value;}
		}
		/// <summary>
		/// Being int?, null means no value and is distinct from 0.
		/// </summary>
		private int? _IDSERVER;
		public int? IDSERVER
		{
			get { return _IDSERVER; }
			set { _IDSERVER = value;}
		}
		private string _ENVIADO;
		public string ENVIADO
		{
			get { return _ENVIADO; }
			set { _ENVIADO = value;}
		}
		/// <summary>
		/// No range is enforced, so 0, 40 or a negative number is stored unchanged.
		/// </summary>
		private int? _DIA_PGTO;
		public int? DIA_PGTO
		{
			get { return _DIA_PGTO; }
			set { _DIA_PGTO = value;}
		}
		private string _NRCASA;
		public string NRCASA
		{
			get { return _NRCASA; }
			set { _NRCASA = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// MemberwiseClone makes a shallow copy; because .NET strings are immutable and the
			// other fields are value types, setting a property on the copy never changes the
			// original.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}
