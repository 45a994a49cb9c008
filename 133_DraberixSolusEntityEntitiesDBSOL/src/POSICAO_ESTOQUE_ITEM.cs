/*
 * Holds two non-nullable int keys, a string and a nullable decimal as get/set properties, with a
 * Clone returning a shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class POSICAO_ESTOQUE_ITEM : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _IDPOSESTOQUE;
		private int _IDCDTIPOESTOQUE;
		private string _CODBARRA;
		/// <summary>
		/// Because QTDE is nullable, a missing value stays distinct from 0, while both int keys
		/// read 0 when unset.
		/// </summary>
		private decimal? _QTDE;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int IDPOSESTOQUE { get { return _IDPOSESTOQUE; } set { _IDPOSESTOQUE = value; } }
		public int IDCDTIPOESTOQUE { get { return _IDCDTIPOESTOQUE; } set { _IDCDTIPOESTOQUE = value; } }
		public string CODBARRA { get { return _CODBARRA; } set { _CODBARRA = value; } }
		public decimal? QTDE { get { return _QTDE; } set { _QTDE = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
