using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Entidade CDCFOP (CDCFOP)
	/// </summary>
	public class CDCFOP   : ICloneable
	{
			
		#region Atributos(Propertys)

		/// <summary>
		/// The CFOP code is kept as text, not a number, so its exact characters are preserved.
		/// IDCFOP is a separate nullable int key.
		/// </summary>
		private string _CODCFOP;
		private string _NATUREZA;
		/// <summary>
		/// BAIXAESTOQ has three states per its summary: null, E or S. Null is one of the listed
		/// values, not only a missing one.
		/// </summary>
		private string _BAIXAESTOQ;
		private string _SERVICO;
		private string _APURAR;
		private string _SUBSTRIB;
		private string _DEVOLUCAO;
		private string _OBS;
		private string _DRE;
		private string _INATIVO;
		private string _BONIFICACAO;
		/// <summary>
		/// The change moment is split in two: DTALTER holds the date and HRALTER the time of day.
		/// For example, DTALTER.Value.Date.Add(HRALTER.Value) with a TimeSpan of 14:30 gives that
		/// date at half past two in the afternoon.
		/// </summary>
		private DateTime? _DTALTER;
		private TimeSpan? _HRALTER;
		private int? _IDSERVER;
		private string _ENVIADO;
		private int? _IDCFOP;
		private string _VINC_FIN;
		private string _NF_OBRIG_ITENS;
		/// <summary>
		/// The summary lists only E or S for TIPOES, but the string setter accepts any text or
		/// null.
		/// </summary>
		private string _TIPOES;
		private string _TIPOOPERACAO;
		/// <summary>
		/// Código do CFOP
		/// </summary>
		public string CODCFOP
		{
			get		{ return _CODCFOP;	}
			set		{ _CODCFOP = value;	}
		}
		/// <summary>
		/// Natureza do CFOP.
		/// </summary>
		public string NATUREZA
		{
			get		{ return _NATUREZA;	}
			set		{ _NATUREZA = value;	}
		}
		/// <summary>
		/// Baixa de estoque (NULL) (E) (S) 
		/// </summary>
		public string BAIXAESTOQ
		{
			get		{ return _BAIXAESTOQ;	}
			set		{ _BAIXAESTOQ = value;	}
		}
		/// <summary>
		/// Se é destinado a serviço (S/N)
		/// </summary>
		public string SERVICO
		{
			get		{ return _SERVICO;	}
			set		{ _SERVICO = value;	}
		}
		/// <summary>
		/// Apura (S/N)
		/// </summary>
		public string APURAR
		{
			get		{ return _APURAR;	}
			set		{ _APURAR = value;	}
		}
		/// <summary>
		/// Se trata de S.T. (S/N)
		/// </summary>
		public string SUBSTRIB
		{
			get		{ return _SUBSTRIB;	}
			set		{ _SUBSTRIB = value;	}
		}
		/// <summary>
		/// Devolução 
		/// </summary>
		public string DEVOLUCAO
		{
			get		{ return _DEVOLUCAO;	}
			set		{ _DEVOLUCAO = value;	}
		}
		/// <summary>
		/// Observação	
		/// </summary>
		public string OBS
		{
			get		{ return _OBS;	}
			set		{ _OBS = value;	}
		}
		/// <summary>
		/// Utilizar CFOP no DRE?
		/// </summary>
		public string DRE
		{
			get		{ return _DRE;	}
			set		{ _DRE = value;	}
		}
		public string INATIVO
		{
			get		{ return _INATIVO;	}
			set		{ _INATIVO = value;	}
		}
		public string BONIFICACAO
		{
			get		{ return _BONIFICACAO;	}
			set		{ _BONIFICACAO = value;	}
		}
		/// <summary>
		/// Data da Alteração
		/// </summary>
		public DateTime? DTALTER
		{
			get		{ return _DTALTER;	}
			set		{ _DTALTER = value;	}
		}
		/// <summary>
		/// Hora da Alteração
		/// </summary>
		public TimeSpan? HRALTER
		{
			get		{ return _HRALTER;	}
			set		{ _HRALTER = value;	}
		}
		/// <summary>
		/// ID no Server
		/// </summary>
		public int? IDSERVER
		{
			get		{ return _IDSERVER;	}
			set		{ _IDSERVER = value;	}
		}
		public string ENVIADO
		{
			get		{ return _ENVIADO;	}
			set		{ _ENVIADO = value;	}
		}
		/// <summary>
		/// ID único por tabela (chave) 
		/// </summary>
		public int? IDCFOP
		{
			get		{ return _IDCFOP;	}
			set		{ _IDCFOP = value;	}
		}
		/// <summary>
		/// Vinculação com o financeiro
		/// </summary>
		public string VINC_FIN
		{
			get		{ return _VINC_FIN;	}
			set		{ _VINC_FIN = value;	}
		}
		/// <summary>
		/// Assinala se os itens da nota fiscal são obrigatórios de serem preenchidos ao utilizar esta CFOP.
		/// </summary>
		public string NF_OBRIG_ITENS
		{
			get		{ return _NF_OBRIG_ITENS;	}
			set		{ _NF_OBRIG_ITENS = value;	}
		}
		/// <summary>
		/// Tipo de Entrada/Saída (E/S).
		/// </summary>
		public string TIPOES
		{
			get		{ return _TIPOES;	}
			set		{ _TIPOES = value;	}
		}
		/// <summary>
		/// Tipo de Operação
		/// </summary>
		public string TIPOOPERACAO
		{
			get		{ return _TIPOOPERACAO;	}
			set		{ _TIPOOPERACAO = value;	}
		}
		#endregion
		
		#region Métodos Spy

		/// <summary>
		/// Efetua um clone a partir da atual CDCFOP .
		/// </summary>
		/// <returns>Object</returns>
		public object Clone()
		{
			// This is a shallow copy. All fields are values, nullable values or immutable strings.
			return MemberwiseClone();
		}
		#endregion

	}

}
