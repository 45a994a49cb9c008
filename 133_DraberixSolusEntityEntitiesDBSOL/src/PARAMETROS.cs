/*
 * Two parameter records, PARAM_ADMIN and PARAM_BOLETO, each holding one row of settings as plain
 * properties over private backing fields, with no logic between a property and its field. Values
 * pass in and out untouched: a setter stores exactly what it is given, and a getter returns it
 * unchanged. Neither class checks, converts or relates one property to another, so any rule on
 * these values applies only where they are read. Each class also implements ICloneable through
 * MemberwiseClone, so a caller can take an independent copy of a settings row, edit it and keep
 * the original for comparison or rollback.
 */
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    #region PARAM_ADMIN
	
	/// <summary>
	/// Settings row with many columns, each exposed as a read/write property. Every backing field
	/// is an int, int?, decimal? or string. A new instance therefore starts with ID at 0 and every
	/// other property null until a caller assigns it. Because none of the members depend on one
	/// another, properties can be set in any order. No change notification is raised, so code that
	/// caches these values will not see later edits unless it reads them again.
	/// </summary>
	public class PARAM_ADMIN : System.ICloneable
	{
        /// <summary>
        /// The only non-nullable field in the class. It can never be null and reads 0 until
        /// assigned, so an unset key cannot be told apart from a real key of 0 by this field alone.
        /// </summary>
        private int _ID;
        /// <summary>
        /// String fields start as null, not as an empty string. Code that compares them should
        /// handle null as a separate case from "", since calling an instance method such as Equals
        /// or Trim on a null field throws NullReferenceException.
        /// </summary>
        private string _AUTO_ETIQ_CADPROD;
        private string _LASTUPDATE_DB;
        private string _ATUA_PRECO_ONLINE;
        private string _ATUA_ESTQ_ONLINE;
        private string _COT_PROD_FORN;
        private string _COT_FORN_SENHA;
        private string _AVAL_COT_PROD_ESTQ_ZERAD;
        private string _AVAL_COT_PRECO;
        private string _AVAL_COT_COND_PGTO;
        private string _AVAL_COT_PRZ_ENTREGA;
        private string _PATH_ARQ_DADOS_COLETOR;
        private string _PED_PERM_ALT_PRECO;
        private string _PED_VDA_ATUA_ESTQ_PED;
        private string _CNPJ_ERRADO;
        private string _CPF_ERRADO;
        private string _BARRAR_CNPJ_CPF_INVALIDO;
        /// <summary>
        /// A nullable decimal keeps "no value" (null) apart from 0m. Reading .Value while it is
        /// null throws InvalidOperationException, whereas GetValueOrDefault() returns 0m in that
        /// case.
        /// </summary>
        private decimal? _DESC_MAXIMO_PERMITIDO;
        private string _NUM_AUTOMATICO_EMISSAO_NF;
        /// <summary>
        /// Nullable int: null and 0 are distinct states here. For example, a row where this column
        /// was never filled reads null, not 0.
        /// </summary>
        private int? _NFFAT_NRITENS;
        private decimal? _PERCISS;
        private decimal? _PERCPIS;
        private decimal? _PERCCOFINS;
        private decimal? _PERCDESPIND;
        private decimal? _PERCIRPJUR;
        private decimal? _PERCONTRIBSOC;
        private string _SEL_TAB_PRECOS;
        private string _CHECA_LIMITE_CLI_PED;
        private int? _DESCR_MAX_BAL;
        private string _PATH_ARQ_DADOS_BALANCA;
        private string _ALTER_ESTOQ_PROD;
        private string _UTILIZAR_GRADE;
        private string _UTILIZAR_COMBUSTIVEL;
        private string _GERA_CODBARRA_AUTO;
        private string _SERIENF;
        private string _SUBSERIENF;
        private decimal? _PERCJUROSFINAN;
        private string _USAJUROSFINAN;
        private decimal? _PERCDESCFINAN;
        private string _USADESCFINAN;
        private string _NFFAT_ATUA_ESTQ_NF;
        private string _PEDVENDCKEST;
        private string _ENF_VERIF_VLRS_OFFLINE;
        private string _PESAVEL5DIGITOS;
        private string _NFFAT_MOSTRA_CUSTO;
        private string _PED_VEND_PERM_DESC;
        private string _PED_VEND_PERM_DESC_UN;
        private string _DRE_ANALISA_PEDIDO;
        private int? _TIPO_BALANCA;
        private string _ENQUADR_EMPRESA;
        private string _GERAL_ALT_ESTOQ_SERV;
        private string _INTERV_IMPRESSORA;
        private string _NF_LANC_FIN;
        private string _NF_PEDEITENS;
        private decimal? _PERC_DESP_FIXAS;
        private decimal? _PERC_DESP_VAR;
        private int? _FORMA_DINHEIRO;
        private int? _FORMA_TICKET;
        private int? _FORMA_CHEQUE;
        private int? _FORMA_CARTAO;
        private string _LANC_DATA_CONFIG;
        private int? _QTDEDECPER;
        private int? _QTDEDECVLR;
        private string _PORTA_IMP_PEDIDO;
        private string _MARGEM_INVERSA;
        private int? _VAR_DIAS_DTVENC;
        private int? _QTDE_DIGIT_PERC;
        private int? _QTDE_DIGIT_QTDE;
        private int? _QTDE_DIGIT_VLR;
        private int? _DIAS_CARENCIA_COBRAR_JUROS;
        private decimal? _ACRES_MAXIMO_PERMITIDO;
        private string _CODSTATUS_OS_BT;
        private int? _DIAS_CARENCIA_COBRAR_JUROS_PAGAR;
        private decimal? _PERCVARQTDETOTALCOT;
        private string _ALT_ESTOATU_CADPROD;
        private string _ALT_PRECOS_CADPROD;
        private string _NAO_CONSIDERAR_ICMSCR_CUSTOREAL_NF;
        private string _TRANSF_EXIGE_EMISSAO;
        private string _TRANSF_ABRE_EM_TRANSITO;
        private string _TRANSF_EXIGE_TRANSP;
        private string _CODLOJA;
        private string _BXESTOTROCAS;
        private int? _QTDE_DIGIT_CUSTO;
        private int? _QTDE_DIGIT_VENDA;
        private string _TIPO_COMISSAO;
        private int? _PLANO_CONTA_COMISSAO;
        private int? _CENTRO_CUSTO_COMISSAO;
        private int? _CODOPER_COMISSAO;
        private int? _FORMA_PGTO_COMISSAO;
        private string _CMP_LIMITE_VERIFICA;
        private string _CMP_LIMITE_PEDESENHA;
        private string _CMP_LIMITE_ANALISA_FLUXO;
        private string _CPF_CNPJ_OBRIG;
        private string _PERMCADCLISGV;
        private string _PATH_IMG_CLIENTES;
        private string _PED_VEND_LANCFIN;
        private int? _NFFAT_LIMITE_MAX_CFOP;
        private string _NFFAT_GERA_CODNOTA;
        private string _NFFAT_PERMITIR_EMISSAO_LOCAL;
        private string _NFFAT_SERV_PROD;
        private string _NFFAT_LANCAR_NF_FINANCEIRO;
        private string _NFFAT_LANCAR_NF_ENTRADA_FINANCEIRO;
        private string _NFFAT_EDITAR_DADOS_IMPORTADOS;
        private string _NFFAT_IMPORTAR_CUPOM_SIMPLES;
        private string _CMP_GERA_PREVISAO;
        private string _PED_ITNF;
        private string _PED_PORTAIT;
        private string _NF_CFOP;
        private string _PEDVDATIPOMONTAGEMITEM;
        private string _PED_PORTA_BALANCA;
        private int? _PED_TIPO_BALANCA;
        private string _PED_INSTAL_BALANCA;
        private string _USA_PRECOS_OFFLINE;
        private string _ALT_ESTOQ_SERV;
        private string _NF_ATUALIZA_QTDEEMBAL;
        private string _AUTO_ETIQ_MOV_ESTOQ;
        private string _PATH_IMG_PRODUTOS;
        private decimal? _VLRMAXVARENF;
        private int? _CODTIPOPRODUTO;
        private string _INFORMADO_TERMOS;
        private string _COLETA_DADOS;

        /// <summary>
		/// Chave primária.
		/// </summary>
        public int ID
        {
            // Plain pass-through: the getter returns the backing field and the setter overwrites
            // it, with no range or uniqueness check on the key.
            get { return _ID; }
            set { _ID = value; }
        }

        public string AUTO_ETIQ_CADPROD
        {
            get { return _AUTO_ETIQ_CADPROD; }
            set { _AUTO_ETIQ_CADPROD = value; }
        }

        public string LASTUPDATE_DB
        {
            get { return _LASTUPDATE_DB; }
            set { _LASTUPDATE_DB = value; }
        }

        public string ATUA_PRECO_ONLINE
        {
            get { return _ATUA_PRECO_ONLINE; }
            set { _ATUA_PRECO_ONLINE = value; }
        }

        public string ATUA_ESTQ_ONLINE
        {
            get { return _ATUA_ESTQ_ONLINE; }
            set { _ATUA_ESTQ_ONLINE = value; }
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

        public string AVAL_COT_PROD_ESTQ_ZERAD
        {
            get { return _AVAL_COT_PROD_ESTQ_ZERAD; }
            set { _AVAL_COT_PROD_ESTQ_ZERAD = value; }
        }

        public string AVAL_COT_PRECO
        {
            get { return _AVAL_COT_PRECO; }
            set { _AVAL_COT_PRECO = value; }
        }

        public string AVAL_COT_COND_PGTO
        {
            get { return _AVAL_COT_COND_PGTO; }
            set { _AVAL_COT_COND_PGTO = value; }
        }

        public string AVAL_COT_PRZ_ENTREGA
        {
            get { return _AVAL_COT_PRZ_ENTREGA; }
            set { _AVAL_COT_PRZ_ENTREGA = value; }
        }

        public string PATH_ARQ_DADOS_COLETOR
        {
            get { return _PATH_ARQ_DADOS_COLETOR; }
            set { _PATH_ARQ_DADOS_COLETOR = value; }
        }

        public string PED_PERM_ALT_PRECO
        {
            get { return _PED_PERM_ALT_PRECO; }
            set { _PED_PERM_ALT_PRECO = value; }
        }

        public string PED_VDA_ATUA_ESTQ_PED
        {
            get { return _PED_VDA_ATUA_ESTQ_PED; }
            set { _PED_VDA_ATUA_ESTQ_PED = value; }
        }

        public string CNPJ_ERRADO
        {
            get { return _CNPJ_ERRADO; }
            set { _CNPJ_ERRADO = value; }
        }

        public string CPF_ERRADO
        {
            get { return _CPF_ERRADO; }
            set { _CPF_ERRADO = value; }
        }

        public string BARRAR_CNPJ_CPF_INVALIDO
        {
            get { return _BARRAR_CNPJ_CPF_INVALIDO; }
            set { _BARRAR_CNPJ_CPF_INVALIDO = value; }
        }

        /// <summary>
        /// Stored as given, with no check on its sign, scale or upper bound. For example, assigning
        /// -5m or 1000m is accepted and later read back unchanged.
        /// </summary>
        public decimal? DESC_MAXIMO_PERMITIDO
        {
            get { return _DESC_MAXIMO_PERMITIDO; }
            set { _DESC_MAXIMO_PERMITIDO = value; }
        }

        public string NUM_AUTOMATICO_EMISSAO_NF
        {
            get { return _NUM_AUTOMATICO_EMISSAO_NF; }
            set { _NUM_AUTOMATICO_EMISSAO_NF = value; }
        }

        /// <summary>
        /// Nullable count: null means the column has no value, which is a different state from an
        /// explicit 0.
        /// </summary>
        public int? NFFAT_NRITENS
        {
            get { return _NFFAT_NRITENS; }
            set { _NFFAT_NRITENS = value; }
        }

        /// <summary>
        /// These nullable decimals are independent of one another. Setting one does not recompute,
        /// normalize or sum the others, so any total built from them must be worked out by the
        /// caller each time.
        /// </summary>
        public decimal? PERCISS
        {
            get { return _PERCISS; }
            set { _PERCISS = value; }
        }

        public decimal? PERCPIS
        {
            get { return _PERCPIS; }
            set { _PERCPIS = value; }
        }

        public decimal? PERCCOFINS
        {
            get { return _PERCCOFINS; }
            set { _PERCCOFINS = value; }
        }

        public decimal? PERCDESPIND
        {
            get { return _PERCDESPIND; }
            set { _PERCDESPIND = value; }
        }

        public decimal? PERCIRPJUR
        {
            get { return _PERCIRPJUR; }
            set { _PERCIRPJUR = value; }
        }

        public decimal? PERCONTRIBSOC
        {
            get { return _PERCONTRIBSOC; }
            set { _PERCONTRIBSOC = value; }
        }

        public string SEL_TAB_PRECOS
        {
            get { return _SEL_TAB_PRECOS; }
            set { _SEL_TAB_PRECOS = value; }
        }

        public string CHECA_LIMITE_CLI_PED
        {
            get { return _CHECA_LIMITE_CLI_PED; }
            set { _CHECA_LIMITE_CLI_PED = value; }
        }

        /// <summary>
        /// Nullable int stored without bounds. A negative or zero value is kept exactly as
        /// assigned.
        /// </summary>
        public int? DESCR_MAX_BAL
        {
            get { return _DESCR_MAX_BAL; }
            set { _DESCR_MAX_BAL = value; }
        }

        public string PATH_ARQ_DADOS_BALANCA
        {
            get { return _PATH_ARQ_DADOS_BALANCA; }
            set { _PATH_ARQ_DADOS_BALANCA = value; }
        }

        public string ALTER_ESTOQ_PROD
        {
            get { return _ALTER_ESTOQ_PROD; }
            set { _ALTER_ESTOQ_PROD = value; }
        }

        public string UTILIZAR_GRADE
        {
            get { return _UTILIZAR_GRADE; }
            set { _UTILIZAR_GRADE = value; }
        }

        public string UTILIZAR_COMBUSTIVEL
        {
            get { return _UTILIZAR_COMBUSTIVEL; }
            set { _UTILIZAR_COMBUSTIVEL = value; }
        }

        public string GERA_CODBARRA_AUTO
        {
            get { return _GERA_CODBARRA_AUTO; }
            set { _GERA_CODBARRA_AUTO = value; }
        }

        public string SERIENF
        {
            get { return _SERIENF; }
            set { _SERIENF = value; }
        }

        public string SUBSERIENF
        {
            get { return _SUBSERIENF; }
            set { _SUBSERIENF = value; }
        }

        /// <summary>
        /// Rate and switch are held in separate properties with no link between them. Assigning a
        /// rate here does not set the companion string property below, and the reverse is also
        /// true.
        /// </summary>
        public decimal? PERCJUROSFINAN
        {
            get { return _PERCJUROSFINAN; }
            set { _PERCJUROSFINAN = value; }
        }

        public string USAJUROSFINAN
        {
            get { return _USAJUROSFINAN; }
            set { _USAJUROSFINAN = value; }
        }

        public decimal? PERCDESCFINAN
        {
            get { return _PERCDESCFINAN; }
            set { _PERCDESCFINAN = value; }
        }

        public string USADESCFINAN
        {
            get { return _USADESCFINAN; }
            set { _USADESCFINAN = value; }
        }

        public string NFFAT_ATUA_ESTQ_NF
        {
            get { return _NFFAT_ATUA_ESTQ_NF; }
            set { _NFFAT_ATUA_ESTQ_NF = value; }
        }

        public string PEDVENDCKEST
        {
            get { return _PEDVENDCKEST; }
            set { _PEDVENDCKEST = value; }
        }

        public string ENF_VERIF_VLRS_OFFLINE
        {
            get { return _ENF_VERIF_VLRS_OFFLINE; }
            set { _ENF_VERIF_VLRS_OFFLINE = value; }
        }

        public string PESAVEL5DIGITOS
        {
            get { return _PESAVEL5DIGITOS; }
            set { _PESAVEL5DIGITOS = value; }
        }

        public string NFFAT_MOSTRA_CUSTO
        {
            get { return _NFFAT_MOSTRA_CUSTO; }
            set { _NFFAT_MOSTRA_CUSTO = value; }
        }

        public string PED_VEND_PERM_DESC
        {
            get { return _PED_VEND_PERM_DESC; }
            set { _PED_VEND_PERM_DESC = value; }
        }

        public string PED_VEND_PERM_DESC_UN
        {
            get { return _PED_VEND_PERM_DESC_UN; }
            set { _PED_VEND_PERM_DESC_UN = value; }
        }

        public string DRE_ANALISA_PEDIDO
        {
            get { return _DRE_ANALISA_PEDIDO; }
            set { _DRE_ANALISA_PEDIDO = value; }
        }

        /// <summary>
        /// Nullable int kept apart from the similarly named PED_TIPO_BALANCA further down. The two
        /// are separate fields, and writing one leaves the other unchanged.
        /// </summary>
        public int? TIPO_BALANCA
        {
            get { return _TIPO_BALANCA; }
            set { _TIPO_BALANCA = value; }
        }

        public string ENQUADR_EMPRESA
        {
            get { return _ENQUADR_EMPRESA; }
            set { _ENQUADR_EMPRESA = value; }
        }

        public string GERAL_ALT_ESTOQ_SERV
        {
            get { return _GERAL_ALT_ESTOQ_SERV; }
            set { _GERAL_ALT_ESTOQ_SERV = value; }
        }

        public string INTERV_IMPRESSORA
        {
            get { return _INTERV_IMPRESSORA; }
            set { _INTERV_IMPRESSORA = value; }
        }

        public string NF_LANC_FIN
        {
            get { return _NF_LANC_FIN; }
            set { _NF_LANC_FIN = value; }
        }

        public string NF_PEDEITENS
        {
            get { return _NF_PEDEITENS; }
            set { _NF_PEDEITENS = value; }
        }

        public decimal? PERC_DESP_FIXAS
        {
            get { return _PERC_DESP_FIXAS; }
            set { _PERC_DESP_FIXAS = value; }
        }

        public decimal? PERC_DESP_VAR
        {
            get { return _PERC_DESP_VAR; }
            set { _PERC_DESP_VAR = value; }
        }

        /// <summary>
        /// The four FORMA_ properties are separate nullable ints. Nothing here stops two of them
        /// from holding the same number or being null together.
        /// </summary>
        public int? FORMA_DINHEIRO
        {
            get { return _FORMA_DINHEIRO; }
            set { _FORMA_DINHEIRO = value; }
        }

        public int? FORMA_TICKET
        {
            get { return _FORMA_TICKET; }
            set { _FORMA_TICKET = value; }
        }

        public int? FORMA_CHEQUE
        {
            get { return _FORMA_CHEQUE; }
            set { _FORMA_CHEQUE = value; }
        }

        public int? FORMA_CARTAO
        {
            get { return _FORMA_CARTAO; }
            set { _FORMA_CARTAO = value; }
        }

        public string LANC_DATA_CONFIG
        {
            get { return _LANC_DATA_CONFIG; }
            set { _LANC_DATA_CONFIG = value; }
        }

        /// <summary>
        /// The digit-count properties in this class, here and under the QTDE_DIGIT_ names below,
        /// are plain nullable ints with no minimum or maximum enforced in this type.
        /// </summary>
        public int? QTDEDECPER
        {
            get { return _QTDEDECPER; }
            set { _QTDEDECPER = value; }
        }

        public int? QTDEDECVLR
        {
            get { return _QTDEDECVLR; }
            set { _QTDEDECVLR = value; }
        }

        public string PORTA_IMP_PEDIDO
        {
            get { return _PORTA_IMP_PEDIDO; }
            set { _PORTA_IMP_PEDIDO = value; }
        }

        public string MARGEM_INVERSA
        {
            get { return _MARGEM_INVERSA; }
            set { _MARGEM_INVERSA = value; }
        }

        public int? VAR_DIAS_DTVENC
        {
            get { return _VAR_DIAS_DTVENC; }
            set { _VAR_DIAS_DTVENC = value; }
        }

        public int? QTDE_DIGIT_PERC
        {
            get { return _QTDE_DIGIT_PERC; }
            set { _QTDE_DIGIT_PERC = value; }
        }

        public int? QTDE_DIGIT_QTDE
        {
            get { return _QTDE_DIGIT_QTDE; }
            set { _QTDE_DIGIT_QTDE = value; }
        }

        public int? QTDE_DIGIT_VLR
        {
            get { return _QTDE_DIGIT_VLR; }
            set { _QTDE_DIGIT_VLR = value; }
        }

        public int? DIAS_CARENCIA_COBRAR_JUROS
        {
            get { return _DIAS_CARENCIA_COBRAR_JUROS; }
            set { _DIAS_CARENCIA_COBRAR_JUROS = value; }
        }
        /// <summary>
        /// Acréscimo máximo permitido
        /// </summary>
        public decimal? ACRES_MAXIMO_PERMITIDO
        {
            get { return _ACRES_MAXIMO_PERMITIDO; }
            set { _ACRES_MAXIMO_PERMITIDO = value; }
        }

        public string CODSTATUS_OS_BT
        {
            get { return _CODSTATUS_OS_BT; }
            set { _CODSTATUS_OS_BT = value; }
        }

        /// <summary>
        /// Separate field from DIAS_CARENCIA_COBRAR_JUROS above. Changing one of them never affects
        /// the other.
        /// </summary>
        public int? DIAS_CARENCIA_COBRAR_JUROS_PAGAR
        {
            get { return _DIAS_CARENCIA_COBRAR_JUROS_PAGAR; }
            set { _DIAS_CARENCIA_COBRAR_JUROS_PAGAR = value; }
        }

        public decimal? PERCVARQTDETOTALCOT
        {
            get { return _PERCVARQTDETOTALCOT; }
            set { _PERCVARQTDETOTALCOT = value; }
        }

        public string ALT_ESTOATU_CADPROD
        {
            get { return _ALT_ESTOATU_CADPROD; }
            set { _ALT_ESTOATU_CADPROD = value; }
        }

        public string ALT_PRECOS_CADPROD
        {
            get { return _ALT_PRECOS_CADPROD; }
            set { _ALT_PRECOS_CADPROD = value; }
        }

        public string NAO_CONSIDERAR_ICMSCR_CUSTOREAL_NF
        {
            get { return _NAO_CONSIDERAR_ICMSCR_CUSTOREAL_NF; }
            set { _NAO_CONSIDERAR_ICMSCR_CUSTOREAL_NF = value; }
        }

        public string TRANSF_EXIGE_EMISSAO
        {
            get { return _TRANSF_EXIGE_EMISSAO; }
            set { _TRANSF_EXIGE_EMISSAO = value; }
        }

        public string TRANSF_ABRE_EM_TRANSITO
        {
            get { return _TRANSF_ABRE_EM_TRANSITO; }
            set { _TRANSF_ABRE_EM_TRANSITO = value; }
        }

        public string TRANSF_EXIGE_TRANSP
        {
            get { return _TRANSF_EXIGE_TRANSP; }
            set { _TRANSF_EXIGE_TRANSP = value; }
        }

        public string CODLOJA
        {
            get { return _CODLOJA; }
            set { _CODLOJA = value; }
        }

        public string BXESTOTROCAS
        {
            get { return _BXESTOTROCAS; }
            set { _BXESTOTROCAS = value; }
        }

        public int? QTDE_DIGIT_CUSTO
        {
            get { return _QTDE_DIGIT_CUSTO; }
            set { _QTDE_DIGIT_CUSTO = value; }
        }

        public int? QTDE_DIGIT_VENDA
        {
            get { return _QTDE_DIGIT_VENDA; }
            set { _QTDE_DIGIT_VENDA = value; }
        }

        public string TIPO_COMISSAO
        {
            get { return _TIPO_COMISSAO; }
            set { _TIPO_COMISSAO = value; }
        }

        /// <summary>
        /// The properties that share the COMISSAO suffix are unrelated fields at this level.
        /// Setting one does not validate it against, or fill in, the others.
        /// </summary>
        public int? PLANO_CONTA_COMISSAO
        {
            get { return _PLANO_CONTA_COMISSAO; }
            set { _PLANO_CONTA_COMISSAO = value; }
        }

        public int? CENTRO_CUSTO_COMISSAO
        {
            get { return _CENTRO_CUSTO_COMISSAO; }
            set { _CENTRO_CUSTO_COMISSAO = value; }
        }

        public int? CODOPER_COMISSAO
        {
            get { return _CODOPER_COMISSAO; }
            set { _CODOPER_COMISSAO = value; }
        }

        public int? FORMA_PGTO_COMISSAO
        {
            get { return _FORMA_PGTO_COMISSAO; }
            set { _FORMA_PGTO_COMISSAO = value; }
        }

        public string CMP_LIMITE_VERIFICA
        {
            get { return _CMP_LIMITE_VERIFICA; }
            set { _CMP_LIMITE_VERIFICA = value; }
        }

        public string CMP_LIMITE_PEDESENHA
        {
            get { return _CMP_LIMITE_PEDESENHA; }
            set { _CMP_LIMITE_PEDESENHA = value; }
        }

        public string CMP_LIMITE_ANALISA_FLUXO
        {
            get { return _CMP_LIMITE_ANALISA_FLUXO; }
            set { _CMP_LIMITE_ANALISA_FLUXO = value; }
        }

        public string CPF_CNPJ_OBRIG
        {
            get { return _CPF_CNPJ_OBRIG; }
            set { _CPF_CNPJ_OBRIG = value; }
        }

        public string PERMCADCLISGV
        {
            get { return _PERMCADCLISGV; }
            set { _PERMCADCLISGV = value; }
        }

        public string PATH_IMG_CLIENTES
        {
            get { return _PATH_IMG_CLIENTES; }
            set { _PATH_IMG_CLIENTES = value; }
        }

        public string PED_VEND_LANCFIN
        {
            get { return _PED_VEND_LANCFIN; }
            set { _PED_VEND_LANCFIN = value; }
        }

        /// <summary>
        /// Nullable int with no bound enforced here. null, 0 and negative values are all stored
        /// unchanged.
        /// </summary>
        public int? NFFAT_LIMITE_MAX_CFOP
        {
            get { return _NFFAT_LIMITE_MAX_CFOP; }
            set { _NFFAT_LIMITE_MAX_CFOP = value; }
        }

        public string NFFAT_GERA_CODNOTA
        {
            get { return _NFFAT_GERA_CODNOTA; }
            set { _NFFAT_GERA_CODNOTA = value; }
        }

        public string NFFAT_PERMITIR_EMISSAO_LOCAL
        {
            get { return _NFFAT_PERMITIR_EMISSAO_LOCAL; }
            set { _NFFAT_PERMITIR_EMISSAO_LOCAL = value; }
        }

        public string NFFAT_SERV_PROD
        {
            get { return _NFFAT_SERV_PROD; }
            set { _NFFAT_SERV_PROD = value; }
        }

        public string NFFAT_LANCAR_NF_FINANCEIRO
        {
            get { return _NFFAT_LANCAR_NF_FINANCEIRO; }
            set { _NFFAT_LANCAR_NF_FINANCEIRO = value; }
        }

        public string NFFAT_LANCAR_NF_ENTRADA_FINANCEIRO
        {
            get { return _NFFAT_LANCAR_NF_ENTRADA_FINANCEIRO; }
            set { _NFFAT_LANCAR_NF_ENTRADA_FINANCEIRO = value; }
        }

        public string NFFAT_EDITAR_DADOS_IMPORTADOS
        {
            get { return _NFFAT_EDITAR_DADOS_IMPORTADOS; }
            set { _NFFAT_EDITAR_DADOS_IMPORTADOS = value; }
        }

        public string NFFAT_IMPORTAR_CUPOM_SIMPLES
        {
            get { return _NFFAT_IMPORTAR_CUPOM_SIMPLES; }
            set { _NFFAT_IMPORTAR_CUPOM_SIMPLES = value; }
        }

        public string CMP_GERA_PREVISAO
        {
            get { return _CMP_GERA_PREVISAO; }
            set { _CMP_GERA_PREVISAO = value; }
        }

        public string PED_ITNF
        {
            get { return _PED_ITNF; }
            set { _PED_ITNF = value; }
        }

        public string PED_PORTAIT
        {
            get { return _PED_PORTAIT; }
            set { _PED_PORTAIT = value; }
        }

        public string NF_CFOP
        {
            get { return _NF_CFOP; }
            set { _NF_CFOP = value; }
        }

        public string PEDVDATIPOMONTAGEMITEM
        {
            get { return _PEDVDATIPOMONTAGEMITEM; }
            set { _PEDVDATIPOMONTAGEMITEM = value; }
        }

        public string PED_PORTA_BALANCA
        {
            get { return _PED_PORTA_BALANCA; }
            set { _PED_PORTA_BALANCA = value; }
        }

        public int? PED_TIPO_BALANCA
        {
            get { return _PED_TIPO_BALANCA; }
            set { _PED_TIPO_BALANCA = value; }
        }

        public string PED_INSTAL_BALANCA
        {
            get { return _PED_INSTAL_BALANCA; }
            set { _PED_INSTAL_BALANCA = value; }
        }

        public string USA_PRECOS_OFFLINE
        {
            get { return _USA_PRECOS_OFFLINE; }
            set { _USA_PRECOS_OFFLINE = value; }
        }

        public string ALT_ESTOQ_SERV
        {
            get { return _ALT_ESTOQ_SERV; }
            set { _ALT_ESTOQ_SERV = value; }
        }

        public string NF_ATUALIZA_QTDEEMBAL
        {
            get { return _NF_ATUALIZA_QTDEEMBAL; }
            set { _NF_ATUALIZA_QTDEEMBAL = value; }
        }

        public string AUTO_ETIQ_MOV_ESTOQ
        {
            get { return _AUTO_ETIQ_MOV_ESTOQ; }
            set { _AUTO_ETIQ_MOV_ESTOQ = value; }
        }

        public string PATH_IMG_PRODUTOS
        {
            get { return _PATH_IMG_PRODUTOS; }
            set { _PATH_IMG_PRODUTOS = value; }
        }

        /// <summary>
        /// Nullable decimal stored unchanged, with null kept separate from 0m.
        /// </summary>
        public decimal? VLRMAXVARENF
        {
            get { return _VLRMAXVARENF; }
            set { _VLRMAXVARENF = value; }
        }

        public int? CODTIPOPRODUTO
        {
            get { return _CODTIPOPRODUTO; }
            set { _CODTIPOPRODUTO = value; }
        }

        /// <summary>
        /// Same pass-through as the other string properties, despite the extra blank line inside
        /// its body.
        /// </summary>
        public string INFORMADO_TERMOS
        {
            get { return _INFORMADO_TERMOS; }
            set { _INFORMADO_TERMOS = value; }

        }

        public string COLETA_DADOS
        {
            get { return _COLETA_DADOS; }
            set { _COLETA_DADOS = value; }
        }

        #region ICloneable Members

		/// <summary>
		/// MemberwiseClone makes a shallow copy of every field. Here every field is a value type, a
		/// nullable value type or an immutable string, so setting a property on the copy never
		/// changes the original. The copy keeps the same ID, so it carries the source row's key
		/// unless the caller reassigns it. The result is typed object, and callers must cast it
		/// back to PARAM_ADMIN.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		#endregion
	}
	
	#endregion

    #region PARAM_BOLETO

    /// <summary>
    /// Settings row with three members: an int key, a nullable int and a string. It has the same
    /// pass-through property pattern and cloning behaviour as PARAM_ADMIN, and a new instance
    /// starts with IDBOLETO at 0 and the other two properties null.
    /// </summary>
    public class PARAM_BOLETO : System.ICloneable
    {
        /// <summary>
        /// Non-nullable key that defaults to 0 when unassigned. The property below does not check
        /// it for uniqueness or a positive value.
        /// </summary>
        private int _IDBOLETO;
        /// <summary>
        /// Nullable, so a row without a bank code reads null here rather than 0.
        /// </summary>
        private int? _CODBANCO;
        /// <summary>
        /// Free string with no length or format check in this type. It starts as null, not empty.
        /// </summary>
        private string _INFO_BOLETO;

        /// <summary>
		/// Chave primária.
		/// </summary>
        public int IDBOLETO
        {
            get { return _IDBOLETO; }
            set { _IDBOLETO = value; }
        }

        public int? CODBANCO
        {
            get { return _CODBANCO; }
            set { _CODBANCO = value; }
        }

        public string INFO_BOLETO
        {
            get { return _INFO_BOLETO; }
            set { _INFO_BOLETO = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Shallow copy through MemberwiseClone. All three fields are value types, a nullable int
        /// or a string, so edits to the copy leave the original untouched, while IDBOLETO is
        /// carried over as is. The return type is object, so callers must cast to PARAM_BOLETO.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }

    #endregion
}
