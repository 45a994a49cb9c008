using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTELAS
	/// </summary>
	public class CDTELAS : ICloneable
	{
		#region Campos
		/// <summary>
		/// Screen record holding a key and two texts. The strings start as null and the key starts
		/// at 0.
		/// </summary>
		private int _IDTELAS;
		private string _NOME_TABELA;
		private string _DESCRICAO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// IDTELAS
		/// </summary>
		public int IDTELAS{
			get { return _IDTELAS; }
			set { _IDTELAS = value; }
		}
		/// <summary>
		/// NOME_TABELA
		/// </summary>
		public string NOME_TABELA{
			get { return _NOME_TABELA; }
			set { _NOME_TABELA = value; }
		}
		/// <summary>
		/// DESCRICAO
		/// </summary>
		public string DESCRICAO{
			get { return _DESCRICAO; }
			set { _DESCRICAO = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// Here a shallow copy is a full copy, since the fields are an int and immutable
			// strings.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
