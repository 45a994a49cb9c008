/*
 * Holds a non-nullable int key, which is 0 until set, and a nullable DateTime, which stays null
 * until assigned. Clone copies both into a new instance.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class POSICAO_ESTOQUE : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _IDPOSESTOQUE;
		private DateTime? _DHEMISSAO;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int IDPOSESTOQUE { get { return _IDPOSESTOQUE; } set { _IDPOSESTOQUE = value; } }
		public DateTime? DHEMISSAO { get { return _DHEMISSAO; } set { _DHEMISSAO = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
