/*
 * Pairs two non-nullable ints that are both 0 on a new instance, so an unset value cannot be told
 * apart from a real 0. Clone copies both.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PEDIDOS_ROMANEIO : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _CODROMANEIO;
		private int _CODPEDIDO;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int CODROMANEIO { get { return _CODROMANEIO; } set { _CODROMANEIO = value; } }
		public int CODPEDIDO { get { return _CODPEDIDO; } set { _CODPEDIDO = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
