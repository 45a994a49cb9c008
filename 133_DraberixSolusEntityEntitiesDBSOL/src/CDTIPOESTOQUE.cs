using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTIPOESTOQUE
	/// </summary>
	public class CDTIPOESTOQUE : ICloneable
	{
		#region Campos
		/// <summary>
		/// Stock type lookup made of a key, a description and a text flag. A new instance has key 0
		/// and null texts.
		/// </summary>
		private int _IDCDTIPOESTOQUE;
		private string _DESCRICAO;
		private string _INATIVO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// IDCDTIPOESTOQUE
		/// </summary>
		public int IDCDTIPOESTOQUE{
			get { return _IDCDTIPOESTOQUE; }
			set { _IDCDTIPOESTOQUE = value; }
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
			// Shallow copy. Nothing mutable is shared between the copy and the original.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
