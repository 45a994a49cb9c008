using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade CAD_CONTRATOTIPO (CAD_CONTRATOTIPO)
	/// </summary>
	public class CAD_CONTRATOTIPO   : ICloneable
	{
			
		#region Atributos(Propertys)

		private int _CODCONTRATOTIPO;
		private string _DESCRICAO;
		private string _CAMINHO_DOC_CONTRATO;
		/// <summary>
		/// Per the summary, a new contract's number is read from this counter on insert. Each clone
		/// holds its own value, so incrementing one copy does not update another.
		/// </summary>
		private int? _ULTIMONRCONTRATO;
		private string _INATIVO;

		/// <summary>
		/// Código do tipo de contrato
		/// </summary>
		public int CODCONTRATOTIPO
		{
			get		{ return _CODCONTRATOTIPO;	}
			set		{ _CODCONTRATOTIPO = value;	}
		}
		/// <summary>
		/// Descrição do tipo do contrato
		/// </summary>
		public string DESCRICAO
		{
			get		{ return _DESCRICAO;	}
			set		{ _DESCRICAO = value;	}
		}
		/// <summary>
		/// Caminho do arquivo de contrato
		/// </summary>
		public string CAMINHO_DOC_CONTRATO
		{
			get		{ return _CAMINHO_DOC_CONTRATO;	}
			set		{ _CAMINHO_DOC_CONTRATO = value;	}
		}
		/// <summary>
		/// Incremental – código do contrato.  Quando é feito o insert de contrato o mesmo é buscado desse campo
		/// </summary>
		public int? ULTIMONRCONTRATO
		{
			get		{ return _ULTIMONRCONTRATO;	}
			set		{ _ULTIMONRCONTRATO = value;	}
		}
		public string INATIVO
		{
			get		{ return _INATIVO;	}
			set		{ _INATIVO = value;	}
		}

		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual CAD_CONTRATOTIPO .
		/// </summary>
		/// <returns>Object</returns>
		public object Clone()
		{
			// This is a shallow copy. Every field is a value type or an immutable string.
			return MemberwiseClone();
		}
		#endregion

	}

}
