using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTIPOPIS
	/// </summary>
	public class CDTIPOPIS : ICloneable
	{
		#region Campos
		/// <summary>
		/// PIS type with an optional rate. A null PERCPIS is not a rate of zero, and readers must
		/// handle the two apart.
		/// </summary>
		private int _IDCDTIPOPIS;
		private string _DESCRICAO;
		private Nullable<decimal> _PERCPIS;
		private string _INATIVO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// IDCDTIPOPIS
		/// </summary>
		public int IDCDTIPOPIS{
			get { return _IDCDTIPOPIS; }
			set { _IDCDTIPOPIS = value; }
		}
		/// <summary>
		/// DESCRICAO
		/// </summary>
		public string DESCRICAO{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		/// <summary>
		/// PERCPIS
		/// </summary>
		public Nullable<decimal> PERCPIS{
			get { return _PERCPIS; }
			set { _PERCPIS = value; }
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
