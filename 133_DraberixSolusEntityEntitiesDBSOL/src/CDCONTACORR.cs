/*
 * Holds one record of text codes, nullable balances and nullable settings as get/set properties
 * over private fields with no checks or calculations. Clone returns a shallow MemberwiseClone as
 * object, which the caller must cast back to CDCONTACORR.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCONTACORR
	/// </summary>
	public class CDCONTACORR : ICloneable
	{				
		/// <summary>
		/// Non-nullable key; a new instance reads 0 until it is set.
		/// </summary>
		private int _CODCONTA;
		public int CODCONTA
		{
			get { return _CODCONTA; }
			set { _CODCONTA = value;}
		}
		
		private string _DESCRICAO;
		public string DESCRICAO
		{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value;}
		}
		/// <summary>
		/// CODBANCO, AGENCIA and NRCONTACORR are strings, so a value such as "001" keeps its
		/// leading zeros, which an int field would drop.
		/// </summary>
		private string _CODBANCO;
		public string CODBANCO
		{
			get { return _CODBANCO; }
			set { _CODBANCO = value;}
		}
		private string _AGENCIA;
		public string AGENCIA
		{
			get { return _AGENCIA; }
			set { _AGENCIA = value;}
		}
		private string _NRCONTACORR;
		public string NRCONTACORR
		{
			get { return _NRCONTACORR; }
			set { _NRCONTACORR = value;}
		}
		/// <summary>
		/// Stored separately from SALDO, and nothing here derives one from the other.
		/// </summary>
		private decimal? _SALDOABERTURA;
		public decimal? SALDOABERTURA
		{
			get { return _SALDOABERTURA; }
			set { _SALDOABERTURA = value;}
		}
		/// <summary>
		/// Setting SALDOABERTURA or any other field never updates SALDO; it changes only through
		/// its own setter.
		/// </summary>
		private decimal? _SALDO;
		public decimal? SALDO
		{
			get { return _SALDO; }
			set { _SALDO = value;}
		}
		private string _CONTABANCARIA;
		public string CONTABANCARIA
		{
			get { return _CONTABANCARIA; }
			set { _CONTABANCARIA = value;}
		}
		private string _INATIVO;
		public string INATIVO
		{
			get { return _INATIVO; }
			set { _INATIVO = value;}
		}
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
		private string _CODCEDENTE;
		public string CODCEDENTE
		{
			get { return _CODCEDENTE; }
			set { _CODCEDENTE = value;}
		}
		/// <summary>
		/// MODALIDADE and CONVENIO are int?, so a value written as 007 is held as 7 and null stands
		/// for no value.
		/// </summary>
		private int? _MODALIDADE;
		public int? MODALIDADE
		{
			get { return _MODALIDADE; }
			set { _MODALIDADE = value;}
		}
		private int? _CONVENIO;
		public int? CONVENIO
		{
			get { return _CONVENIO; }
			set { _CONVENIO = value;}
		}
		private string _CARTEIRA;
		public string CARTEIRA
		{
			get { return _CARTEIRA; }
			set { _CARTEIRA = value;}
		}
		/// <summary>
		/// Nullable int with no check that it matches anything; any value or null is stored.
		/// </summary>
		private int? _IDPLANO_CTA_CONTABIL;
		public int? IDPLANO_CTA_CONTABIL
		{
			get { return _IDPLANO_CTA_CONTABIL; }
			set { _IDPLANO_CTA_CONTABIL = value;}
		}
		private string _ESPECIEDOC;
		public string ESPECIEDOC
		{
			get { return _ESPECIEDOC; }
			set { _ESPECIEDOC = value;}
		}
		private string _TIPOCARTEIRA;
		public string TIPOCARTEIRA
		{
			get { return _TIPOCARTEIRA; }
			set { _TIPOCARTEIRA = value;}
		}	
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// Fields are strings and nullable value types, so this shallow copy behaves as a full,
			// independent copy.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}
