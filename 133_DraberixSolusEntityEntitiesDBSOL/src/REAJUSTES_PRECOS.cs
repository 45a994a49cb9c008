/*
 * Holds one record of twenty-four values as get/set properties, with a Clone returning a shallow
 * copy typed as object. All twelve decimal members come in _ANTERIOR/_ATUAL pairs stored as
 * separate fields. The class never fills one side of a pair from the other or computes a change,
 * so callers set both sides. Dates and times are likewise split into DateTime? and TimeSpan?
 * pairs.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class REAJUSTES_PRECOS : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _IDREAJUSTES_PRECOS;
		private string _CODBARRA;
		private int? _IDENF;
		/// <summary>
		/// Each pair is independent. With PRECOVENDA_ANTERIOR at 10 and PRECOVENDA_ATUAL at 12, the
		/// change of 2 exists only if a caller computes it, and a null on either side makes lifted
		/// decimal arithmetic yield null.
		/// </summary>
		private decimal? _PRECOENTRADA_ANTERIOR;
		private decimal? _PRECOENTRADA_ATUAL;
		private decimal? _PRECOCUSTO_ANTERIOR;
		private decimal? _PRECOCUSTO_ATUAL;
		private decimal? _MARGEMBRUTA_ANTERIOR;
		private decimal? _MARGEMBRUTA_ATUAL;
		private decimal? _PRECOVENDA_ANTERIOR;
		private decimal? _PRECOVENDA_ATUAL;
		private decimal? _MARGEMPARAM_ANTERIOR;
		private decimal? _MARGEMPARAM_ATUAL;
		private decimal? _PRECOMEDIO_ANTERIOR;
		private decimal? _PRECOMEDIO_ATUAL;
		/// <summary>
		/// DTREAJUSTE/HRREAJUSTE and DTALTERACAO/HRALTERACAO are two separate date-time pairs. Each
		/// is split across a DateTime? and a TimeSpan?, and nothing here keeps the two halves in
		/// step.
		/// </summary>
		private DateTime? _DTREAJUSTE;
		private TimeSpan? _HRREAJUSTE;
		private int? _CODUSUARIO;
		/// <summary>
		/// TIPOLANC and ATUALIZADO are free strings, and the class accepts any value for them,
		/// including null.
		/// </summary>
		private string _TIPOLANC;
		private string _ATUALIZADO;
		private DateTime? _DTALTERACAO;
		private TimeSpan? _HRALTERACAO;
		/// <summary>
		/// IDREF and IDLANCTELAS have the same types as the members of the same names in
		/// PRECOSOFFLINE, a nullable int and a string, but nothing here links records of the two
		/// classes.
		/// </summary>
		private int? _IDREF;
		private string _IDLANCTELAS;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int IDREAJUSTES_PRECOS { get { return _IDREAJUSTES_PRECOS; } set { _IDREAJUSTES_PRECOS = value; } }
		public string CODBARRA { get { return _CODBARRA; } set { _CODBARRA = value; } }
		public int? IDENF { get { return _IDENF; } set { _IDENF = value; } }
		public decimal? PRECOENTRADA_ANTERIOR { get { return _PRECOENTRADA_ANTERIOR; } set { _PRECOENTRADA_ANTERIOR = value; } }
		public decimal? PRECOENTRADA_ATUAL { get { return _PRECOENTRADA_ATUAL; } set { _PRECOENTRADA_ATUAL = value; } }
		public decimal? PRECOCUSTO_ANTERIOR { get { return _PRECOCUSTO_ANTERIOR; } set { _PRECOCUSTO_ANTERIOR = value; } }
		public decimal? PRECOCUSTO_ATUAL { get { return _PRECOCUSTO_ATUAL; } set { _PRECOCUSTO_ATUAL = value; } }
		public decimal? MARGEMBRUTA_ANTERIOR { get { return _MARGEMBRUTA_ANTERIOR; } set { _MARGEMBRUTA_ANTERIOR = value; } }
		public decimal? MARGEMBRUTA_ATUAL { get { return _MARGEMBRUTA_ATUAL; } set { _MARGEMBRUTA_ATUAL = value; } }
		public decimal? PRECOVENDA_ANTERIOR { get { return _PRECOVENDA_ANTERIOR; } set { _PRECOVENDA_ANTERIOR = value; } }
		public decimal? PRECOVENDA_ATUAL { get { return _PRECOVENDA_ATUAL; } set { _PRECOVENDA_ATUAL = value; } }
		public decimal? MARGEMPARAM_ANTERIOR { get { return _MARGEMPARAM_ANTERIOR; } set { _MARGEMPARAM_ANTERIOR = value; } }
		public decimal? MARGEMPARAM_ATUAL { get { return _MARGEMPARAM_ATUAL; } set { _MARGEMPARAM_ATUAL = value; } }
		public decimal? PRECOMEDIO_ANTERIOR { get { return _PRECOMEDIO_ANTERIOR; } set { _PRECOMEDIO_ANTERIOR = value; } }
		public decimal? PRECOMEDIO_ATUAL { get { return _PRECOMEDIO_ATUAL; } set { _PRECOMEDIO_ATUAL = value; } }
		public DateTime? DTREAJUSTE { get { return _DTREAJUSTE; } set { _DTREAJUSTE = value; } }
		public TimeSpan? HRREAJUSTE { get { return _HRREAJUSTE; } set { _HRREAJUSTE = value; } }
		public int? CODUSUARIO { get { return _CODUSUARIO; } set { _CODUSUARIO = value; } }
		public string TIPOLANC { get { return _TIPOLANC; } set { _TIPOLANC = value; } }
		public string ATUALIZADO { get { return _ATUALIZADO; } set { _ATUALIZADO = value; } }
		public DateTime? DTALTERACAO { get { return _DTALTERACAO; } set { _DTALTERACAO = value; } }
		public TimeSpan? HRALTERACAO { get { return _HRALTERACAO; } set { _HRALTERACAO = value; } }
		public int? IDREF { get { return _IDREF; } set { _IDREF = value; } }
		public string IDLANCTELAS { get { return _IDLANCTELAS; } set { _IDLANCTELAS = value; } }
		#endregion

		/// <summary>
		/// The shallow copy shares no mutable state, because all twenty-four fields are value
		/// types, nullable value types or immutable strings.
		/// </summary>
		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
