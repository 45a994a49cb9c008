/*
 * Holds an int key and one string as get/set properties. Clone returns a field-for-field copy
 * typed as object, which the caller must cast back.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PEDPROPORIGEM : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _IDPEDPROPORIGEM;
		private string _DESCRICAO;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int IDPEDPROPORIGEM { get { return _IDPEDPROPORIGEM; } set { _IDPEDPROPORIGEM = value; } }
		public string DESCRICAO { get { return _DESCRICAO; } set { _DESCRICAO = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
