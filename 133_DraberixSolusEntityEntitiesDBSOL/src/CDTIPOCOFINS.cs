using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTIPOCOFINS
	/// </summary>
	public class CDTIPOCOFINS : ICloneable
	{
		#region Campos
		/// <summary>
		/// COFINS type with an optional rate. A null PERCCOFINS is not the same as a rate of zero,
		/// and callers must handle the two apart.
		/// </summary>
		private int _IDCDTIPOCOFINS;
		private string _DESCRICAO;
		private Nullable<decimal> _PERCCOFINS;
		private string _INATIVO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// IDCDTIPOCOFINS
		/// </summary>
		public int IDCDTIPOCOFINS{
			get { return _IDCDTIPOCOFINS; }
			set { _IDCDTIPOCOFINS = value; }
		}
		/// <summary>
		/// DESCRICAO
		/// </summary>
		public string DESCRICAO{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		/// <summary>
		/// PERCCOFINS
		/// </summary>
		public Nullable<decimal> PERCCOFINS{
			get { return _PERCCOFINS; }
			set { _PERCCOFINS = value; }
		}
		/// <summary>
		/// INATIVO
		/// </summary>
		public string INATIVO{
			get { return _INATIVO; }
			set { _INATIVO = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// Shallow copy that shares nothing mutable with the original.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
