using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTELEFONETIPO
	/// </summary>
	public class CDTELEFONETIPO : ICloneable
	{
		#region Campos
		/// <summary>
		/// Phone type lookup. CDTELEFONE holds a nullable int member of the same name, but no link
		/// between the two is enforced here.
		/// </summary>
		private int _CODTELEFONETIPO;
		private string _DESCRICAO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// CODTELEFONETIPO
		/// </summary>
		public int CODTELEFONETIPO{
			get { return _CODTELEFONETIPO; }
			set { _CODTELEFONETIPO = value; }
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
			// Shallow copy. An int and a string leave nothing shared that can change.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
