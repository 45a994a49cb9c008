using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTIPOPRODUTO
	/// </summary>
	public class CDTIPOPRODUTO : ICloneable
	{
		#region Campos
		/// <summary>
		/// Product type. VENDE, INATIVO and TIPO_ITEM are strings whose values are not checked
		/// here.
		/// </summary>
		private int _CODTIPOPRODUTO;
		private string _DESCRICAO;
		private string _VENDE;
		private string _INATIVO;
		private string _TIPO_ITEM;
		/// <summary>
		/// A nullable link held by id only. Null leaves the type without one, and no check is made
		/// here that the id exists.
		/// </summary>
		private Nullable<int> _ID_PLANO_CTA_CONTABIL;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// CODTIPOPRODUTO
		/// </summary>
		public int CODTIPOPRODUTO{
			get { return _CODTIPOPRODUTO; }
			set { _CODTIPOPRODUTO = value; }
		}
		/// <summary>
		/// DESCRICAO
		/// </summary>
		public string DESCRICAO{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		/// <summary>
		/// VENDE
		/// </summary>
		public string VENDE{
			get { return _VENDE; }
			set { _VENDE = value; }
		}
		/// <summary>
		/// INATIVO
		/// </summary>
		public string INATIVO{
			get { return _INATIVO; }
			set { _INATIVO = value; }
		}
		/// <summary>
		/// TIPO_ITEM
		/// </summary>
		public string TIPO_ITEM{
			get { return _TIPO_ITEM; }
			set { _TIPO_ITEM = value; }
		}
		/// <summary>
		/// ID_PLANO_CTA_CONTABIL
		/// </summary>
		public Nullable<int> ID_PLANO_CTA_CONTABIL{
			get { return _ID_PLANO_CTA_CONTABIL; }
			set { _ID_PLANO_CTA_CONTABIL = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// Shallow copy. With only value types and strings as fields, it is a complete and
			// independent copy.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
