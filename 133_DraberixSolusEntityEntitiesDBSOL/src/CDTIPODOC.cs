using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTIPODOC
	/// </summary>
	public class CDTIPODOC : ICloneable
	{
		#region Campos
		/// <summary>
		/// Document type. CHEQUE and ENVIADO are flags held as text and start as null. Any string
		/// is accepted for them.
		/// </summary>
		private int _CODTIPODOCUMENTO;
		private string _DESCRICAO;
		private string _CHEQUE;
		/// <summary>
		/// The change date and time are two nullable members. Either can be null alone, so check
		/// both before joining them into one moment.
		/// </summary>
		private Nullable<DateTime> _DTALTER;
		private Nullable<TimeSpan> _HRALTER;
		private Nullable<int> _IDSERVER;
		private string  _ENVIADO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// CODTIPODOCUMENTO
		/// </summary>
		public int CODTIPODOCUMENTO{
			get { return _CODTIPODOCUMENTO; }
			set { _CODTIPODOCUMENTO = value; }
		}
		/// <summary>
		/// DESCRICAO
		/// </summary>
		public string DESCRICAO{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		/// <summary>
		/// CHEQUE
		/// </summary>
		public string CHEQUE{
			get { return _CHEQUE; }
			set { _CHEQUE = value; }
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
		/// IDSERVER
		/// </summary>
		public Nullable<int> IDSERVER{
			get { return _IDSERVER; }
			set { _IDSERVER = value; }
		}
		/// <summary>
		/// ENVIADO
		/// </summary>
		public string  ENVIADO{
			get { return _ENVIADO; }
			set { _ENVIADO = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// The copy holds no reference other than immutable strings, so it is independent of
			// the original.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
