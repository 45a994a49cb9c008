/*
 * Holds one record of thirteen values as get/set properties over backing fields, with a Clone
 * returning a shallow copy typed as object. The class does no arithmetic: its six nullable decimal
 * fields keep exactly what callers assign, and every member except ID starts as null.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PRECOSOFFLINE : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _ID;
		/// <summary>
		/// IDLANCTELAS is a string and IDREF is a nullable int. The class neither ties the two
		/// together nor checks either one.
		/// </summary>
		private string _IDLANCTELAS;
		private int? _IDREF;
		private DateTime? _DTALTERACAO;
		private string _CODBARRA;
		private decimal? _PRECOENTR;
		private decimal? _PRECOCUSTO;
		/// <summary>
		/// PRECOMED is not averaged from the other fields and holds only what a caller assigns.
		/// Likewise, MARGBRUT and MARGPARAM are never computed from PRECOCUSTO or PRECOVEND.
		/// </summary>
		private decimal? _PRECOMED;
		private decimal? _PRECOVEND;
		private decimal? _MARGBRUT;
		private decimal? _MARGPARAM;
		private int? _CODUSUARIO;
		/// <summary>
		/// HRALTERACAO is kept apart from DTALTERACAO, so a full timestamp means combining both,
		/// for example DTALTERACAO.Value.Date + HRALTERACAO.Value when both are set.
		/// </summary>
		private TimeSpan? _HRALTERACAO;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int ID { get { return _ID; } set { _ID = value; } }
		public string IDLANCTELAS { get { return _IDLANCTELAS; } set { _IDLANCTELAS = value; } }
		public int? IDREF { get { return _IDREF; } set { _IDREF = value; } }
		public DateTime? DTALTERACAO { get { return _DTALTERACAO; } set { _DTALTERACAO = value; } }
		public string CODBARRA { get { return _CODBARRA; } set { _CODBARRA = value; } }
		public decimal? PRECOENTR { get { return _PRECOENTR; } set { _PRECOENTR = value; } }
		public decimal? PRECOCUSTO { get { return _PRECOCUSTO; } set { _PRECOCUSTO = value; } }
		public decimal? PRECOMED { get { return _PRECOMED; } set { _PRECOMED = value; } }
		public decimal? PRECOVEND { get { return _PRECOVEND; } set { _PRECOVEND = value; } }
		public decimal? MARGBRUT { get { return _MARGBRUT; } set { _MARGBRUT = value; } }
		public decimal? MARGPARAM { get { return _MARGPARAM; } set { _MARGPARAM = value; } }
		public int? CODUSUARIO { get { return _CODUSUARIO; } set { _CODUSUARIO = value; } }
		public TimeSpan? HRALTERACAO { get { return _HRALTERACAO; } set { _HRALTERACAO = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
