/*
 * Holds one set of settings values in private fields behind public get/set properties, with no
 * logic beyond storing and returning the last value assigned. Most values are strings; a few are
 * nullable int, decimal or DateTime, so null stays distinct from zero or an empty string. Clone
 * gives a field-by-field copy that a caller can change without affecting the source object.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Nothing in this class reads, validates or saves the values, so whatever fills an instance
	/// decides what each string may hold. With no constructor, a new instance starts with every
	/// field null.
	/// </summary>
	public class PARAM_COMPRAS : ICloneable
	{
		#region Campos
			/// <summary>
			/// Each backing field is written only through its matching property, so that property
			/// is the single place where a check could be added.
			/// </summary>
			private string _NF_LANC_FIN;
			private string _NF_CFOP;
			private string _COT_PROD_FORN;
			private string _COT_FORN_SENHA;
			private string _BX_ESTOQ_TROCAS;
			private string _NF_NAO_CONSIDERAR_ICMSCR;
			private string _VERIFICA_LIMITE_CMP;
			private string _PEDSENHA_LIMITE_CMP;
			private string _ANALISA_FLUXO_LIMITE_CMP;
			private string _CMP_GERA_PREVISAO;
			private string _NF_PEDITEM;
			private string _NF_ATUALIZA_QTDEEMBAL;
			/// <summary>
			/// These nullable fields default to null, not 0, so code that reads them must handle a
			/// missing value.
			/// </summary>
			private int? _IDCDTIPOESTOQUE;
			private int? _CODTIPOPRODUTO;
			private string _AUTO_ETIQ_MOV_ESTOQ;
			/// <summary>
			/// Any decimal is accepted, including negative values, and no rounding or scale is
			/// applied when it is set.
			/// </summary>
			private decimal? _VLRMAXVARENF;
			private string _AUTO_ETIQ_NFENTRADA;
			private string _NF_ALTERA_PRECOVENDA;
			private DateTime? _DH_TERM_CONSULTA;
			private string _URL_COTACAO_ONLINE;
			private string _PLANOCONTAS_IMPORTACAO;
			private int? _CENTROCUSTO_IMPORTACAO;
			private string _WS_COTACAO;
        #endregion

        #region Propriedades
		public string NF_LANC_FIN
		{ 
			get { return _NF_LANC_FIN; } 	
			set { _NF_LANC_FIN = value; } 
		} 
		
		public string NF_CFOP
		{ 
			get { return _NF_CFOP; } 	
			set { _NF_CFOP = value; } 
		} 
		
		public string COT_PROD_FORN
		{ 
			get { return _COT_PROD_FORN; } 	
			set { _COT_PROD_FORN = value; } 
		} 
		
		public string COT_FORN_SENHA
		{ 
			get { return _COT_FORN_SENHA; } 	
			set { _COT_FORN_SENHA = value; } 
		} 
		
		public string BX_ESTOQ_TROCAS
		{ 
			get { return _BX_ESTOQ_TROCAS; } 	
			set { _BX_ESTOQ_TROCAS = value; } 
		} 
		
		public string NF_NAO_CONSIDERAR_ICMSCR
		{ 
			get { return _NF_NAO_CONSIDERAR_ICMSCR; } 	
			set { _NF_NAO_CONSIDERAR_ICMSCR = value; } 
		} 
		
		public string VERIFICA_LIMITE_CMP
		{ 
			get { return _VERIFICA_LIMITE_CMP; } 	
			set { _VERIFICA_LIMITE_CMP = value; } 
		} 
		
		public string PEDSENHA_LIMITE_CMP
		{ 
			get { return _PEDSENHA_LIMITE_CMP; } 	
			set { _PEDSENHA_LIMITE_CMP = value; } 
		} 
		
		public string ANALISA_FLUXO_LIMITE_CMP
		{ 
			get { return _ANALISA_FLUXO_LIMITE_CMP; } 	
			set { _ANALISA_FLUXO_LIMITE_CMP = value; } 
		} 
		
		public string CMP_GERA_PREVISAO
		{ 
			get { return _CMP_GERA_PREVISAO; } 	
			set { _CMP_GERA_PREVISAO = value; } 
		} 
		
		public string NF_PEDITEM
		{ 
			get { return _NF_PEDITEM; } 	
			set { _NF_PEDITEM = value; } 
		} 
		
		public string NF_ATUALIZA_QTDEEMBAL
		{ 
			get { return _NF_ATUALIZA_QTDEEMBAL; } 	
			set { _NF_ATUALIZA_QTDEEMBAL = value; } 
		} 
		
		public int? IDCDTIPOESTOQUE
		{ 
			get { return _IDCDTIPOESTOQUE; } 	
			set { _IDCDTIPOESTOQUE = value; } 
		} 
		
		public int? CODTIPOPRODUTO
		{ 
			get { return _CODTIPOPRODUTO; } 	
			set { _CODTIPOPRODUTO = value; } 
		} 
		
		public string AUTO_ETIQ_MOV_ESTOQ
		{ 
			get { return _AUTO_ETIQ_MOV_ESTOQ; } 	
			set { _AUTO_ETIQ_MOV_ESTOQ = value; } 
		} 
		
		public decimal? VLRMAXVARENF
		{ 
			get { return _VLRMAXVARENF; } 	
			set { _VLRMAXVARENF = value; } 
		} 
		
		public string AUTO_ETIQ_NFENTRADA
		{ 
			get { return _AUTO_ETIQ_NFENTRADA; } 	
			set { _AUTO_ETIQ_NFENTRADA = value; } 
		} 
		
		public string NF_ALTERA_PRECOVENDA
		{ 
			get { return _NF_ALTERA_PRECOVENDA; } 	
			set { _NF_ALTERA_PRECOVENDA = value; } 
		} 
		
		/// <summary>
		/// The DateTime? is stored exactly as given; its Kind is not converted.
		/// </summary>
		public DateTime? DH_TERM_CONSULTA
		{ 
			get { return _DH_TERM_CONSULTA; } 	
			set { _DH_TERM_CONSULTA = value; } 
		} 
		
		public string URL_COTACAO_ONLINE
		{ 
			get { return _URL_COTACAO_ONLINE; } 	
			set { _URL_COTACAO_ONLINE = value; } 
		} 
		
		public string PLANOCONTAS_IMPORTACAO
		{ 
			get { return _PLANOCONTAS_IMPORTACAO; } 	
			set { _PLANOCONTAS_IMPORTACAO = value; } 
		} 
		
		public int? CENTROCUSTO_IMPORTACAO
		{ 
			get { return _CENTROCUSTO_IMPORTACAO; } 	
			set { _CENTROCUSTO_IMPORTACAO = value; } 
		} 
		
		public string WS_COTACAO
		{ 
			get { return _WS_COTACAO; } 	
			set { _WS_COTACAO = value; } 
		} 
        #endregion

		#region impl ICloneable

		/// <summary>
		/// MemberwiseClone makes a shallow copy. Every field here is an immutable string or a
		/// nullable value type, so the copy shares no mutable state, and setting a property on the
		/// clone leaves the original unchanged. The result is typed object and must be cast back to
		/// PARAM_COMPRAS.
		/// </summary>
		public object Clone()
        {
            return MemberwiseClone();
        }

		#endregion

	}

}
