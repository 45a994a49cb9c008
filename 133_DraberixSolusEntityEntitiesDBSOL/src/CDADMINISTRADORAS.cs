using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade CDADMINISTRADORAS (CDADMINISTRADORAS)
	/// </summary>
	public class CDADMINISTRADORAS   : ICloneable
	{
			
		#region Atributos(Propertys)

		private int _CODADMINISTRADORA;
		private string _NOME;
		private int? _CODFORN;
		private int? _CODFORMAPGTO;
		private string _INATIVO;
		/// <summary>
		/// The summary gives N as the default, but a new instance holds null here until a value is
		/// assigned.
		/// </summary>
		private string _ESCRITURA_EFD_ICMS;

		public int CODADMINISTRADORA
		{
			get		{ return _CODADMINISTRADORA;	}
			set		{ _CODADMINISTRADORA = value;	}
		}
		public string NOME
		{
			get		{ return _NOME;	}
			set		{ _NOME = value;	}
		}
		public int? CODFORN
		{
			get		{ return _CODFORN;	}
			set		{ _CODFORN = value;	}
		}
		public int? CODFORMAPGTO
		{
			get		{ return _CODFORMAPGTO;	}
			set		{ _CODFORMAPGTO = value;	}
		}
		public string INATIVO
		{
			get		{ return _INATIVO;	}
			set		{ _INATIVO = value;	}
		}
		/// <summary>
		/// Escritura EFD-ICMS (S/N). Por padrão é igual a N
		/// </summary>
		public string ESCRITURA_EFD_ICMS
		{
			get		{ return _ESCRITURA_EFD_ICMS;	}
			set		{ _ESCRITURA_EFD_ICMS = value;	}
		}

		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual CDADMINISTRADORAS .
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
