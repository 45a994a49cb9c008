using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade CAD_CONTRATOS (CAD_CONTRATOS)
	/// </summary>
	public class CAD_CONTRATOS   : ICloneable
	{
			
		#region Atributos(Propertys)

		/// <summary>
		/// IDCONTRATO is the only non-nullable field, so it reads 0 until assigned. Every other
		/// field, including dates and the contract value, stays null when absent.
		/// </summary>
		private int _IDCONTRATO;
		private int? _CODCONTRATO;
		private int? _CODCONTRATOTIPO;
		/// <summary>
		/// Contract periodicity and payment periodicity are stored in separate fields, so the two
		/// can hold different values.
		/// </summary>
		private int? _IDPERIODICIDADECONTRATO;
		private int? _IDPERIODICIDADEPGTO;
		private int? _CODCLIENTE;
		private int? _IDCONTRATOSTATUS;
		private DateTime? _DTINICIO;
		private DateTime? _DTFINAL;
		private decimal? _VLRCONTRATUAL;
		/// <summary>
		/// DIACOBRANCA has no range check here. The setter accepts any int, including 0 or values
		/// above 31, as well as null.
		/// </summary>
		private int? _DIACOBRANCA;
		private DateTime? _DTALTER;
		private DateTime? _DTINSER;
		/// <summary>
		/// DTRESCISAO and CODMOTIVORESCISAO are independent nullable fields. Nothing in this class
		/// requires one to be set together with the other.
		/// </summary>
		private DateTime? _DTRESCISAO;
		private int? _CODMOTIVORESCISAO;
		private string _OBS;
		private int? _CODFORMA;

		/// <summary>
		/// Código do contrato
		/// </summary>
		public int IDCONTRATO
		{
			get		{ return _IDCONTRATO;	}
			set		{ _IDCONTRATO = value;	}
		}
		/// <summary>
		/// Número do contrato
		/// </summary>
		public int? CODCONTRATO
		{
			get		{ return _CODCONTRATO;	}
			set		{ _CODCONTRATO = value;	}
		}
		/// <summary>
		/// Tipo contrato
		/// </summary>
		public int? CODCONTRATOTIPO
		{
			get		{ return _CODCONTRATOTIPO;	}
			set		{ _CODCONTRATOTIPO = value;	}
		}
		/// <summary>
		/// Periodicidade Contrato
		/// </summary>
		public int? IDPERIODICIDADECONTRATO
		{
			get		{ return _IDPERIODICIDADECONTRATO;	}
			set		{ _IDPERIODICIDADECONTRATO = value;	}
		}
		/// <summary>
		/// Periodicidade Pagamento
		/// </summary>
		public int? IDPERIODICIDADEPGTO
		{
			get		{ return _IDPERIODICIDADEPGTO;	}
			set		{ _IDPERIODICIDADEPGTO = value;	}
		}
		/// <summary>
		/// Cliente
		/// </summary>
		public int? CODCLIENTE
		{
			get		{ return _CODCLIENTE;	}
			set		{ _CODCLIENTE = value;	}
		}
		/// <summary>
		/// Status do contrato
		/// </summary>
		public int? IDCONTRATOSTATUS
		{
			get		{ return _IDCONTRATOSTATUS;	}
			set		{ _IDCONTRATOSTATUS = value;	}
		}
		/// <summary>
		/// Data ínicio do contrato
		/// </summary>
		public DateTime? DTINICIO
		{
			get		{ return _DTINICIO;	}
			set		{ _DTINICIO = value;	}
		}
		/// <summary>
		/// Data final do contrato
		/// </summary>
		public DateTime? DTFINAL
		{
			get		{ return _DTFINAL;	}
			set		{ _DTFINAL = value;	}
		}
		/// <summary>
		/// Valor do contrato
		/// </summary>
		public decimal? VLRCONTRATUAL
		{
			get		{ return _VLRCONTRATUAL;	}
			set		{ _VLRCONTRATUAL = value;	}
		}
		/// <summary>
		/// Dia de pagamento do contrato
		/// </summary>
		public int? DIACOBRANCA
		{
			get		{ return _DIACOBRANCA;	}
			set		{ _DIACOBRANCA = value;	}
		}
		/// <summary>
		/// Última alteração
		/// </summary>
		public DateTime? DTALTER
		{
			get		{ return _DTALTER;	}
			set		{ _DTALTER = value;	}
		}
		/// <summary>
		/// Data de inserção (data inicial do contrato)
		/// </summary>
		public DateTime? DTINSER
		{
			get		{ return _DTINSER;	}
			set		{ _DTINSER = value;	}
		}
		/// <summary>
		/// Data Rescisão
		/// </summary>
		public DateTime? DTRESCISAO
		{
			get		{ return _DTRESCISAO;	}
			set		{ _DTRESCISAO = value;	}
		}
		/// <summary>
		/// Código do Motivo da Rescisão
		/// </summary>
		public int? CODMOTIVORESCISAO
		{
			get		{ return _CODMOTIVORESCISAO;	}
			set		{ _CODMOTIVORESCISAO = value;	}
		}
		/// <summary>
		/// Observação sôbre o contrato
		/// </summary>
		public string OBS
		{
			get		{ return _OBS;	}
			set		{ _OBS = value;	}
		}
		/// <summary>
		/// Forma de Pagamento
		/// </summary>
		public int? CODFORMA
		{
			get		{ return _CODFORMA;	}
			set		{ _CODFORMA = value;	}
		}
		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual CAD_CONTRATOS .
		/// </summary>
		/// <returns>Object</returns>
		public object Clone()
		{
			// MemberwiseClone copies every field. All fields are value types, nullable value types
			// or immutable strings, so changing the copy never alters the original.
			return MemberwiseClone();
		}
		#endregion

	}

}
