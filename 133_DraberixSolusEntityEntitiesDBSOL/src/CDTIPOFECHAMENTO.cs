using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTIPOFECHAMENTO
	/// </summary>
	public class CDTIPOFECHAMENTO : ICloneable
	{
		#region Campos
		/// <summary>
		/// Closing type lookup. Unlike some lookups here, it has no IDSERVER or ENVIADO, only the
		/// change date and time.
		/// </summary>
		private int _IDTIPOFECHAMENTO;
		private string _DESCRICAO;
		private string _INATIVO;
		/// <summary>
		/// The date and time are separate nullable members, so one may be set while the other stays
		/// null.
		/// </summary>
		private Nullable<DateTime> _DTALTER;
		private Nullable<TimeSpan> _HRALTER;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// IDTIPOFECHAMENTO
		/// </summary>
		public int IDTIPOFECHAMENTO{
			get { return _IDTIPOFECHAMENTO; }
			set { _IDTIPOFECHAMENTO = value; }
		}
		/// <summary>
		/// DESCRICAO
		/// </summary>
		public string DESCRICAO{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		/// <summary>
		/// INATIVO
		/// </summary>
		public string INATIVO{
			get { return _INATIVO; }
			set { _INATIVO = value; }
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
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// The copy is independent, as all fields are value types or strings.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
