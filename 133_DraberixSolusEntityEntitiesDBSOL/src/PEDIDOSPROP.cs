/*
 * Holds an int key and two nullable ints as get/set properties, with a Clone that returns a
 * shallow copy typed as object.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PEDIDOSPROP : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _IDPEDIDOSPROP;
		/// <summary>
		/// CODPEDIDO and CODPROPOSTA stay null until set, unlike the int key, which starts at 0.
		/// </summary>
		private int? _CODPEDIDO;
		private int? _CODPROPOSTA;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int IDPEDIDOSPROP { get { return _IDPEDIDOSPROP; } set { _IDPEDIDOSPROP = value; } }
		public int? CODPEDIDO { get { return _CODPEDIDO; } set { _CODPEDIDO = value; } }
		public int? CODPROPOSTA { get { return _CODPROPOSTA; } set { _CODPROPOSTA = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
