using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTEF
	/// </summary>
	public class CDTEF : ICloneable
	{
		#region Campos
		/// <summary>
		/// Settings for one card payment terminal. IDTEF is the only non-nullable number and is 0
		/// on a new instance.
		/// </summary>
		private int _IDTEF;
		private string _DESCRICAO;
		private Nullable<int> _REDE;
		/// <summary>
		/// INSTALADO and USA_CONSULTA_CHEQUE are flags kept as strings. Null means not set, and
		/// their values are not checked here.
		/// </summary>
		private string _INSTALADO;
		/// <summary>
		/// The four path members are plain strings. Nothing here checks that they exist or that
		/// they differ from one another.
		/// </summary>
		private string _PATHATV;
		private string _PATHREQ;
		private string _PATHRSP;
		private string _PATHSTS;
		/// <summary>
		/// The change date and time are separate nullable members, and either may be null on its
		/// own.
		/// </summary>
		private Nullable<DateTime> _DTALTER;
		private Nullable<TimeSpan> _HRALTER;
		private string _USA_CONSULTA_CHEQUE;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// IDTEF
		/// </summary>
		public int IDTEF{
			get { return _IDTEF; }
			set { _IDTEF = value; }
		}
		/// <summary>
		/// DESCRICAO
		/// </summary>
		public string DESCRICAO{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		/// <summary>
		/// REDE
		/// </summary>
		public Nullable<int> REDE{
			get { return _REDE; }
			set { _REDE = value; }
		}
		/// <summary>
		/// INSTALADO
		/// </summary>
		public string INSTALADO{
			get { return _INSTALADO; }
			set { _INSTALADO = value; }
		}
		/// <summary>
		/// PATHATV
		/// </summary>
		public string PATHATV{
			get { return _PATHATV; }
			set { _PATHATV = value; }
		}
		/// <summary>
		/// PATHREQ
		/// </summary>
		public string PATHREQ{
			get { return _PATHREQ; }
			set { _PATHREQ = value; }
		}
		/// <summary>
		/// PATHRSP
		/// </summary>
		public string PATHRSP{
			get { return _PATHRSP; }
			set { _PATHRSP = value; }
		}
		/// <summary>
		/// PATHSTS
		/// </summary>
		public string PATHSTS{
			get { return _PATHSTS; }
			set { _PATHSTS = value; }
		}
		/// <summary>
		/// DTALTER
		/// </summary>
		public Nullable<DateTime> DTALTER{
			get { return _DTALTER; }
			set { _DTALTER = value; }
		}
		/// <summary>
		/// HRALTER
		/// </summary>
		public Nullable<TimeSpan>HRALTER{
			get { return _HRALTER; }
			set { _HRALTER = value; }
		}
		/// <summary>
		/// USA_CONSULTA_CHEQUE
		/// </summary>
		public string USA_CONSULTA_CHEQUE{
			get { return _USA_CONSULTA_CHEQUE; }
			set { _USA_CONSULTA_CHEQUE = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// Shallow copy. With only value types and strings as fields, the copy shares no state
			// that can change.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
