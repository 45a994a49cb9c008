using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade CAD_PERIODICIDADE (CAD_PERIODICIDADE)
	/// </summary>
	public class CAD_PERIODICIDADE   : ICloneable
	{
			
		#region Atributos(Propertys)

		private int _IDPERIODICIDADE;
		private string _DESCRICAO;
		/// <summary>
		/// QTD counts units of TPQTD. For example, QTD 3 with TPQTD "M" reads as three months, and
		/// QTD 15 with "D" as fifteen days.
		/// </summary>
		private int? _QTD;
		private string _TPQTD;
		private string _INATIVO;

		/// <summary>
		/// Código da periodicidade
		/// </summary>
		public int IDPERIODICIDADE
		{
			get		{ return _IDPERIODICIDADE;	}
			set		{ _IDPERIODICIDADE = value;	}
		}
		/// <summary>
		/// Descrição da Periodicidade
		/// </summary>
		public string DESCRICAO
		{
			get		{ return _DESCRICAO;	}
			set		{ _DESCRICAO = value;	}
		}
		/// <summary>
		/// Quantidade
		/// </summary>
		public int? QTD
		{
			get		{ return _QTD;	}
			set		{ _QTD = value;	}
		}
		/// <summary>
		/// Tipo de quantidade (D)ia, (M)ês e (A)no
		/// </summary>
		public string TPQTD
		{
			get		{ return _TPQTD;	}
			set		{ _TPQTD = value;	}
		}
		public string INATIVO
		{
			get		{ return _INATIVO;	}
			set		{ _INATIVO = value;	}
		}

		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual CAD_PERIODICIDADE .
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
