/*
 * Holds one record linking two string codes with nullable decimal amounts, exposed as get/set
 * properties over private fields with no checks. Clone returns a shallow MemberwiseClone as
 * object, which the caller must cast back to CDCOMPOSICAO.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS{
	
	/// <summary>
	/// CDCOMPOSICAO
	/// </summary>
	public class CDCOMPOSICAO : ICloneable
	{				
		/// <summary>
		/// Non-nullable, so a new instance has 0 here until it is set.
		/// </summary>
		private int _CODCOMPOSICAO;
		public int CODCOMPOSICAO
		{
			get { return _CODCOMPOSICAO; }
			set { _CODCOMPOSICAO = value;}
		}
		
		private string _CODBARRA_COMP;
		public string CODBARRA_COMP
		{
			get { return _CODBARRA_COMP; }
			set { _CODBARRA_COMP = value;}
		}
		private string _CODBARRA_PROD;
		public string CODBARRA_PROD
		{
			get { return _CODBARRA_PROD; }
			set { _CODBARRA_PROD = value;}
		}
		/// <summary>
		/// decimal? rather than decimal, so null (no value) is distinct from 0; C# arithmetic on a
		/// null decimal? gives null.
		/// </summary>
		private decimal? _QTDE;
		public decimal? QTDE
		{
			get { return _QTDE; }
			set { _QTDE = value;}
		}
		private decimal? _PRECOCUSTO;
		public decimal? PRECOCUSTO
		{
			get { return _PRECOCUSTO; }
			set { _PRECOCUSTO = value;}
		}
		private decimal? _PERC_DESC;
		public decimal? PERC_DESC
		{
			get { return _PERC_DESC; }
			set { _PERC_DESC = value;}
		}
		/// <summary>
		/// SUBTOTAL is stored, not computed: setting QTDE = 2 and PRECOCUSTO = 10 leaves SUBTOTAL
		/// at whatever it held before, null on a new instance.
		/// </summary>
		private decimal? _SUBTOTAL;
		public decimal? SUBTOTAL
		{
			get { return _SUBTOTAL; }
			set { _SUBTOTAL = value;}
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
		#region ICloneable Members
		/// <summary>
		/// Clona a classe atual
		/// </summary>
		public object Clone()
		{
			// Shallow copy; because the fields are immutable strings and value types, the clone
			// can be changed without affecting this instance.
			return this.MemberwiseClone();
		}

		#endregion ICloneable Members
	}
}
