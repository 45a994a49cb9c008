/*
 * Holds an int key and two strings as unchecked get/set properties. Clone gives a shallow copy
 * whose strings are shared with the original but immutable.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PEDIDOSTATUS : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _IDSTATUSPEDIDO;
		private string _DESCRICAO;
		/// <summary>
		/// INATIVO is a free string, and nothing here restricts the values it may hold.
		/// </summary>
		private string _INATIVO;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int IDSTATUSPEDIDO { get { return _IDSTATUSPEDIDO; } set { _IDSTATUSPEDIDO = value; } }
		public string DESCRICAO { get { return _DESCRICAO; } set { _DESCRICAO = value; } }
		public string INATIVO { get { return _INATIVO; } set { _INATIVO = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
