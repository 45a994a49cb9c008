using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade CAD_CONTRATOSTATUS (CAD_CONTRATOSTATUS)
	/// </summary>
	public class CAD_CONTRATOSTATUS   : ICloneable
	{
			
		#region Atributos(Propertys)

		private int _IDCONTRATOSTATUS;
		private string _DESCRICAO;
		/// <summary>
		/// FINALIZA and INATIVO are flags kept as strings. The setters accept any text or null, so
		/// callers decide which values count.
		/// </summary>
		private string _FINALIZA;
		private string _INATIVO;

		/// <summary>
		/// Código do status do contrato.
		/// </summary>
		public int IDCONTRATOSTATUS
		{
			get		{ return _IDCONTRATOSTATUS;	}
			set		{ _IDCONTRATOSTATUS = value;	}
		}
		public string DESCRICAO
		{
			get		{ return _DESCRICAO;	}
			set		{ _DESCRICAO = value;	}
		}
		public string FINALIZA
		{
			get		{ return _FINALIZA;	}
			set		{ _FINALIZA = value;	}
		}
		public string INATIVO
		{
			get		{ return _INATIVO;	}
			set		{ _INATIVO = value;	}
		}

		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual CAD_CONTRATOSTATUS .
		/// </summary>
		/// <returns>Object</returns>
		public object Clone()
		{
			// This is a shallow copy, but the id is a value and strings are immutable, so the copy
			// is independent.
			return MemberwiseClone();
		}
		#endregion

	}

}
