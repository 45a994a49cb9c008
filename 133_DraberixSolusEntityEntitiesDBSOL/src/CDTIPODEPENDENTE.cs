using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTIPODEPENDENTE
	/// </summary>
	public class CDTIPODEPENDENTE : ICloneable
	{
		#region Campos
		/// <summary>
		/// Dependent type lookup. INATIVO is a text flag whose starting value is null, and this
		/// class accepts any text for it.
		/// </summary>
		private int _CODTIPODEPENDENTE;
		private string _DESCRICAO;
		private string _INATIVO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// CODTIPODEPENDENTE
		/// </summary>
		public int CODTIPODEPENDENTE{
			get { return _CODTIPODEPENDENTE; }
			set { _CODTIPODEPENDENTE = value; }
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
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// Field-by-field copy. Editing the copy leaves the original as it was.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
