/*
 * Holds one flat set of 44 values in private fields, each behind a matching public get/set
 * property with no logic of its own. The types are strings, nullable ints, nullable decimals and
 * one nullable DateTime, so any value may be null until it is assigned. Nothing checks ranges,
 * formats or how fields relate to one another; validation, if any, belongs to whatever fills or
 * reads the object. Clone returns a copy that can be changed freely without affecting the source.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// There is no constructor, so a fresh instance has every field null.
	/// </summary>
	public class PARAM_GERAL : ICloneable
	{
		#region Campos
			/// <summary>
			/// The string flag fields are kept as free text with no allowed-value check, so a
			/// reader sees exactly what was stored, including null or an empty string.
			/// </summary>
			private string _USA_PRECO_OFFLINE;
			private string _CPF_ERRADO;
			private string _CNPJ_ERRADO;
			private string _CNPJ_CPF_OBRIG;
			private string _GERA_COD_BARRA_AUTO;
			private string _ALTER_ESTOQ_CADPROD;
			private string _ALTER_ESTOQ_SERVICO;
			private string _ALTER_PRECOS_CADPROD;
			/// <summary>
			/// The decimal? fields take any value, including negatives, and are not rounded when
			/// set.
			/// </summary>
			private decimal? _PERC_DESP_IND;
			private decimal? _PERC_FIXAS;
			private decimal? _DESC_MAX_PERMITIDO;
			private decimal? _ACRESC_MAX_PERMITIDO;
			/// <summary>
			/// These int? codes, together with COD_FORMA_CREDITO below, are independent fields.
			/// Nothing requires them to differ, so two of them may hold the same value.
			/// </summary>
			private int? _COD_FORMA_DINHEIRO;
			private int? _COD_FORMA_TICKET;
			private int? _COD_FORMA_CHEQUE;
			private int? _COD_FORMA_CARTAO;
			/// <summary>
			/// The five DIGITS_ fields are int? with no bounds. Null, negative or very large values
			/// are stored as given, so code that uses them as digit counts must handle those cases
			/// itself.
			/// </summary>
			private int? _DIGITS_PERC;
			private int? _DIGITS_VLR;
			private int? _DIGITS_QTDE;
			private int? _DIGITS_CUSTO;
			private int? _DIGITS_VENDA;
			/// <summary>
			/// Path fields are plain strings; no trailing separator is added and no directory check
			/// is made.
			/// </summary>
			private string _PATH_IMG_CLIENTES;
			private decimal? _PERC_DESP_VAR;
			private decimal? _VAR_QTDE_TOTAL_COT;
			private string _AUTO_ETIQ_CAD_PROD;
			private string _PATH_IMG_PRODUTOS;
			private int? _COD_FORMA_CREDITO;
			private string _CARTAO_USA_CODIGO_CLIENTE;
			private string _PATH_ARQ_DADOS_BALANCA;
			private string _SERVER_MANUAL;
			/// <summary>
			/// This value is a string rather than a DateTime, so it is neither parsed nor
			/// format-checked when set.
			/// </summary>
			private string _LASTUPDATE_DB;
			private string _CODBARRA_COMPLEM_CONSUMO;
			private string _PATH_SINTEGRA;
			private string _REL_DADOS_SPC;
			private string _EXIBIR_TWITTER;
			private int? _TEMPO_ATUALIZ_TWITTER;
			private string _VALIDA_IE;
			private string _PATH_IMP_REMOTA;
			private string _TIPO_IMP_REMOTA;
			/// <summary>
			/// The DateTime? is stored without Kind conversion. TIPOEXPIRACAOFIDELIDADE is a
			/// separate string, and setting either field neither changes nor validates the other.
			/// </summary>
			private DateTime? _DTEXPIRACAOPONTOSFIDELIDADE;
			private string _TIPOEXPIRACAOFIDELIDADE;
			/// <summary>
			/// The address strings are not parsed or validated as URIs when they are assigned.
			/// </summary>
			private string _ENDERECO_HOST_SERVICO;
			private string _ENDERECO_WEBSERVICE_SERVICO;
			private string _USA_SOLUS_SERVICE;
        #endregion

        #region Propriedades
		public string USA_PRECO_OFFLINE
		{ 
			get { return _USA_PRECO_OFFLINE; } 	
			set { _USA_PRECO_OFFLINE = value; } 
		} 
		
		public string CPF_ERRADO
		{ 
			get { return _CPF_ERRADO; } 	
			set { _CPF_ERRADO = value; } 
		} 
		
		public string CNPJ_ERRADO
		{ 
			get { return _CNPJ_ERRADO; } 	
			set { _CNPJ_ERRADO = value; } 
		} 
		
		public string CNPJ_CPF_OBRIG
		{ 
			get { return _CNPJ_CPF_OBRIG; } 	
			set { _CNPJ_CPF_OBRIG = value; } 
		} 
		
		public string GERA_COD_BARRA_AUTO
		{ 
			get { return _GERA_COD_BARRA_AUTO; } 	
			set { _GERA_COD_BARRA_AUTO = value; } 
		} 
		
		public string ALTER_ESTOQ_CADPROD
		{ 
			get { return _ALTER_ESTOQ_CADPROD; } 	
			set { _ALTER_ESTOQ_CADPROD = value; } 
		} 
		
		public string ALTER_ESTOQ_SERVICO
		{ 
			get { return _ALTER_ESTOQ_SERVICO; } 	
			set { _ALTER_ESTOQ_SERVICO = value; } 
		} 
		
		public string ALTER_PRECOS_CADPROD
		{ 
			get { return _ALTER_PRECOS_CADPROD; } 	
			set { _ALTER_PRECOS_CADPROD = value; } 
		} 
		
		public decimal? PERC_DESP_IND
		{ 
			get { return _PERC_DESP_IND; } 	
			set { _PERC_DESP_IND = value; } 
		} 
		
		public decimal? PERC_FIXAS
		{ 
			get { return _PERC_FIXAS; } 	
			set { _PERC_FIXAS = value; } 
		} 
		
		public decimal? DESC_MAX_PERMITIDO
		{ 
			get { return _DESC_MAX_PERMITIDO; } 	
			set { _DESC_MAX_PERMITIDO = value; } 
		} 
		
		public decimal? ACRESC_MAX_PERMITIDO
		{ 
			get { return _ACRESC_MAX_PERMITIDO; } 	
			set { _ACRESC_MAX_PERMITIDO = value; } 
		} 
		
		public int? COD_FORMA_DINHEIRO
		{ 
			get { return _COD_FORMA_DINHEIRO; } 	
			set { _COD_FORMA_DINHEIRO = value; } 
		} 
		
		public int? COD_FORMA_TICKET
		{ 
			get { return _COD_FORMA_TICKET; } 	
			set { _COD_FORMA_TICKET = value; } 
		} 
		
		public int? COD_FORMA_CHEQUE
		{ 
			get { return _COD_FORMA_CHEQUE; } 	
			set { _COD_FORMA_CHEQUE = value; } 
		} 
		
		public int? COD_FORMA_CARTAO
		{ 
			get { return _COD_FORMA_CARTAO; } 	
			set { _COD_FORMA_CARTAO = value; } 
		} 
		
		public int? DIGITS_PERC
		{ 
			get { return _DIGITS_PERC; } 	
			set { _DIGITS_PERC = value; } 
		} 
		
		public int? DIGITS_VLR
		{ 
			get { return _DIGITS_VLR; } 	
			set { _DIGITS_VLR = value; } 
		} 
		
		public int? DIGITS_QTDE
		{ 
			get { return _DIGITS_QTDE; } 	
			set { _DIGITS_QTDE = value; } 
		} 
		
		public int? DIGITS_CUSTO
		{ 
			get { return _DIGITS_CUSTO; } 	
			set { _DIGITS_CUSTO = value; } 
		} 
		
		public int? DIGITS_VENDA
		{ 
			get { return _DIGITS_VENDA; } 	
			set { _DIGITS_VENDA = value; } 
		} 
		
		public string PATH_IMG_CLIENTES
		{ 
			get { return _PATH_IMG_CLIENTES; } 	
			set { _PATH_IMG_CLIENTES = value; } 
		} 
		
		public decimal? PERC_DESP_VAR
		{ 
			get { return _PERC_DESP_VAR; } 	
			set { _PERC_DESP_VAR = value; } 
		} 
		
		public decimal? VAR_QTDE_TOTAL_COT
		{ 
			get { return _VAR_QTDE_TOTAL_COT; } 	
			set { _VAR_QTDE_TOTAL_COT = value; } 
		} 
		
		public string AUTO_ETIQ_CAD_PROD
		{ 
			get { return _AUTO_ETIQ_CAD_PROD; } 	
			set { _AUTO_ETIQ_CAD_PROD = value; } 
		} 
		
		public string PATH_IMG_PRODUTOS
		{ 
			get { return _PATH_IMG_PRODUTOS; } 	
			set { _PATH_IMG_PRODUTOS = value; } 
		} 
		
		public int? COD_FORMA_CREDITO
		{ 
			get { return _COD_FORMA_CREDITO; } 	
			set { _COD_FORMA_CREDITO = value; } 
		} 
		
		public string CARTAO_USA_CODIGO_CLIENTE
		{ 
			get { return _CARTAO_USA_CODIGO_CLIENTE; } 	
			set { _CARTAO_USA_CODIGO_CLIENTE = value; } 
		} 
		
		public string PATH_ARQ_DADOS_BALANCA
		{ 
			get { return _PATH_ARQ_DADOS_BALANCA; } 	
			set { _PATH_ARQ_DADOS_BALANCA = value; } 
		} 
		
		public string SERVER_MANUAL
		{ 
			get { return _SERVER_MANUAL; } 	
			set { _SERVER_MANUAL = value; } 
		} 
		
		public string LASTUPDATE_DB
		{ 
			get { return _LASTUPDATE_DB; } 	
			set { _LASTUPDATE_DB = value; } 
		} 
		
		public string CODBARRA_COMPLEM_CONSUMO
		{ 
			get { return _CODBARRA_COMPLEM_CONSUMO; } 	
			set { _CODBARRA_COMPLEM_CONSUMO = value; } 
		} 
		
		public string PATH_SINTEGRA
		{ 
			get { return _PATH_SINTEGRA; } 	
			set { _PATH_SINTEGRA = value; } 
		} 
		
		public string REL_DADOS_SPC
		{ 
			get { return _REL_DADOS_SPC; } 	
			set { _REL_DADOS_SPC = value; } 
		} 
		
		public string EXIBIR_TWITTER
		{ 
			get { return _EXIBIR_TWITTER; } 	
			set { _EXIBIR_TWITTER = value; } 
		} 
		
		public int? TEMPO_ATUALIZ_TWITTER
		{ 
			get { return _TEMPO_ATUALIZ_TWITTER; } 	
			set { _TEMPO_ATUALIZ_TWITTER = value; } 
		} 
		
		public string VALIDA_IE
		{ 
			get { return _VALIDA_IE; } 	
			set { _VALIDA_IE = value; } 
		} 
		
		public string PATH_IMP_REMOTA
		{ 
			get { return _PATH_IMP_REMOTA; } 	
			set { _PATH_IMP_REMOTA = value; } 
		} 
		
		public string TIPO_IMP_REMOTA
		{ 
			get { return _TIPO_IMP_REMOTA; } 	
			set { _TIPO_IMP_REMOTA = value; } 
		} 
		
		public DateTime? DTEXPIRACAOPONTOSFIDELIDADE
		{ 
			get { return _DTEXPIRACAOPONTOSFIDELIDADE; } 	
			set { _DTEXPIRACAOPONTOSFIDELIDADE = value; } 
		} 
		
		public string TIPOEXPIRACAOFIDELIDADE
		{ 
			get { return _TIPOEXPIRACAOFIDELIDADE; } 	
			set { _TIPOEXPIRACAOFIDELIDADE = value; } 
		} 
		
		public string ENDERECO_HOST_SERVICO
		{ 
			get { return _ENDERECO_HOST_SERVICO; } 	
			set { _ENDERECO_HOST_SERVICO = value; } 
		} 
		
		public string ENDERECO_WEBSERVICE_SERVICO
		{ 
			get { return _ENDERECO_WEBSERVICE_SERVICO; } 	
			set { _ENDERECO_WEBSERVICE_SERVICO = value; } 
		} 
		
		public string USA_SOLUS_SERVICE
		{ 
			get { return _USA_SOLUS_SERVICE; } 	
			set { _USA_SOLUS_SERVICE = value; } 
		} 
        #endregion

		#region impl ICloneable

		/// <summary>
		/// The shallow copy is enough because all 44 fields are strings or nullable value types, so
		/// the clone shares no mutable state. The result is typed object and must be cast back to
		/// PARAM_GERAL.
		/// </summary>
		public object Clone()
        {
            return MemberwiseClone();
        }

		#endregion

	}

}
