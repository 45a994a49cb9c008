using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade BONIFICACOES_PROD (BONIFICACOES_PROD)
	/// </summary>
	public class BONIFICACOES_PROD   : ICloneable
	{
			
		#region Atributos(Propertys)

		/// <summary>
		/// The key is a plain int and holds 0 until set. The other ids and amounts are nullable and
		/// stay null when unset.
		/// </summary>
		private int _IDBONIFICACOES_PROD;
		private int? _IDBONIFICACOES_ITENS;
		private int? _IDENF;
		private decimal? _QTDE;
		private int? _IDENFITENS;
		private decimal? _VALOR;

		/// <summary>
		/// IDENT
		/// </summary>
		public int IDBONIFICACOES_PROD
		{
			get		{ return _IDBONIFICACOES_PROD;	}
			set		{ _IDBONIFICACOES_PROD = value;	}
		}
		/// <summary>
		/// id bonificacoes_itens
		/// </summary>
		public int? IDBONIFICACOES_ITENS
		{
			get		{ return _IDBONIFICACOES_ITENS;	}
			set		{ _IDBONIFICACOES_ITENS = value;	}
		}
		/// <summary>
		/// id nota fiscal
		/// </summary>
		public int? IDENF
		{
			get		{ return _IDENF;	}
			set		{ _IDENF = value;	}
		}
		/// <summary>
		/// qtde
		/// </summary>
		public decimal? QTDE
		{
			get		{ return _QTDE;	}
			set		{ _QTDE = value;	}
		}
		/// <summary>
		/// id nota fiscal itens
		/// </summary>
		public int? IDENFITENS
		{
			get		{ return _IDENFITENS;	}
			set		{ _IDENFITENS = value;	}
		}
		/// <summary>
		/// valor
		/// </summary>
		public decimal? VALOR
		{
			get		{ return _VALOR;	}
			set		{ _VALOR = value;	}
		}

		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual BONIFICACOES_PROD .
		/// </summary>
		/// <returns>Object</returns>
		public object Clone()
		{
			// MemberwiseClone copies every field. Since all are value types, changes to the copy
			// never reach the original.
			return MemberwiseClone();
		}
		#endregion

	}

}
