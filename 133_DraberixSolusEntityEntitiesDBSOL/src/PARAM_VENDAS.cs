/*
 * Holds one row of settings as plain in-memory values. Each private field backs one public
 * property whose getter returns it and whose setter overwrites it, with no parsing, validation or
 * side effects. Text settings are strings and numeric settings are nullable Int32. One moment is
 * split across a nullable DateTime and a nullable TimeSpan. Callers may read and write properties
 * in any order, since nothing couples one property to another, and Clone gives a copy that can be
 * changed without touching the source.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS {
    /// <summary>
    /// ICloneable is met by Clone below. Every field is either a string, which cannot change in
    /// place, or a nullable struct, which is copied by value, so the shallow copy shares nothing
    /// that either side can mutate.
    /// </summary>
    public  class PARAM_VENDAS: System.ICloneable {
		#region [Atributos Encapsulados]
		
		/// <summary>
		/// A new instance starts with every string field null, not empty. Code that compares a
		/// setting to some text must allow for null until the property has been assigned.
		/// </summary>
		private string _CHECA_LIMITE_CLI;
		private string _PERM_CADCLI;
		private string _PED_LANC_FIN;
		private string _PED_ALTER_ESTQ;
		private string _PED_INSTALL_BALANCA;
		private string _PED_PORTA_BALANCA;
		/// <summary>
		/// Nullable Int32 fields start without a value. HasValue stays false until a number is
		/// assigned, and assigning null through the property clears it again.
		/// </summary>
		private System.Nullable<Int32> _PED_TIPO_BALANCA;
		private string _PED_TIPO_MONT_ITEM;
		private string _PED_ITNF;
		private string _PED_ITPORTA;
		private string _TIPO_COMISSAO;
		private string _PED_BLOQITEM_SEMESTOQ;
		private string _CHECAR_ESTOQUE;
		/// <summary>
		/// Held as raw text; nothing here checks that the path exists or is well formed.
		/// </summary>
		private string _PED_PATH_IMPRIME_REMOTA;
		private System.Nullable<Int32> _DUAL_QTDE_LINHA;
		private string _REPORT_PED_CORP;
		private string _REPORT_PED_DELIVERY;
		private string _MOSTRAR_CUSTO_MARGEM;
		private string _USATABPRECOS;
		private System.Nullable<Int32> _FAT_NRITENSPAGINA;
		private string _NFFAT_MOSTRA_CUSTO;
		private string _TRUNCAR_VLR_PROD;
		private System.Nullable<Int32> _IDCDTIPOESTOQUE;
		private string _NFFAT_NF_LOCAL;
		private string _NFFAT_LANC_FIN;
		private System.Nullable<Int32> _QTDE_PDA;
		private System.Nullable<Int32> _DUAL_QTDE_AVANCO;
		private string _GERA_NF_AUTO;
		private string _CRED_PRECO_VIGENTE;
		private System.Nullable<Int32> _CRED_DIAS_VALIDADE;
		private string _PERM_ALTCLI;
		private string _REPORT_CRED_DEVOL;
		private System.Nullable<Int32> _NFFAT_CODOSSTATUS_FATURA;
		private string _PED_PEDSENHAVENDEDOR;
		private string _EXIBIR_RATEIOS;
		private string _USAPEDPERSONALIZADO;
		private string _PATHPEDPERSONALIZADO;
		private string _USACMT;
		/// <summary>
		/// The date and the time of day live in two separate fields and nothing here joins them.
		/// For a DTMOVTO on some date and an HRMOVTO of 14:30, a caller needing one moment must
		/// build it, e.g. DTMOVTO.Value.Date + HRMOVTO.Value.
		/// </summary>
		private System.Nullable<DateTime> _DTMOVTO;
		private System.Nullable<System.TimeSpan> _HRMOVTO;
		private string _USA_REP_CRED_DEV_PERSONALIZADO;
		private string _PATH_REP_CRED_DEV_PERSONALIZADO;
		private string _REP_CRED_DEV_PERSONALIZADO;
		private System.Nullable<Int32> _QTDREGS_TABCONTROLEIMPRESS;
		private string _REP_ROMANEIO_ENTREGA;
		private string _GERA_NFE;
		private string _PATH_NFE;
		private string _CABECALHO_NAO_FISCAL;
		private string _RODAPE_NAO_FISCAL;
		private string _ARQUIVO_CALC;
		private string _USATEMPLATEPEDIDO;
		private string _ARQUIVO_CALC_CLI_FINAL;
		private string _USA_CARNE_PERSONALIZADO;
		private string _PATH_CARNE_PERSONALIZADO;
		private string _PATH_REPORT_CARNE;
		private string _AMBIENTE_NFE;
		private string _USA_IDENTIFICADOR_CHAMADA;
		private string _IT_BINA;
		private string _URL_NFE_CONSULTA;
		private string _TIPO_NFE;
		private string _URL_NFE_WEBSERVICE;
		private System.Nullable<Int32> _COD_FORMNFE;
		private string _REPORT_PROPOSTA;
		private string _HABILITA_PRAZO_LIMITE_INSUF;
		private string _VDA_PRAZO_CLIENTE_SEM_LIMITE;

        #endregion
		
		#region [Propriedades]
		
		/// <summary>
		/// Every property follows this pattern: get returns the backing field as it is, and set
		/// stores the incoming value as it is. An empty string, whitespace or text of any length is
		/// kept without trimming, length limits or checks.
		/// </summary>
		public string CHECA_LIMITE_CLI {
			get {
				return _CHECA_LIMITE_CLI;
			}
			set {
				_CHECA_LIMITE_CLI = value;
			}
		}
		public string PERM_CADCLI {
			get {
				return _PERM_CADCLI;
			}
			set {
				_PERM_CADCLI = value;
			}
		}
		public string PED_LANC_FIN {
			get {
				return _PED_LANC_FIN;
			}
			set {
				_PED_LANC_FIN = value;
			}
		}
		public string PED_ALTER_ESTQ {
			get {
				return _PED_ALTER_ESTQ;
			}
			set {
				_PED_ALTER_ESTQ = value;
			}
		}
		public string PED_INSTALL_BALANCA {
			get {
				return _PED_INSTALL_BALANCA;
			}
			set {
				_PED_INSTALL_BALANCA = value;
			}
		}
		public string PED_PORTA_BALANCA {
			get {
				return _PED_PORTA_BALANCA;
			}
			set {
				_PED_PORTA_BALANCA = value;
			}
		}
		/// <summary>
		/// Integer settings are exposed as Int32?. Reading .Value while unset throws
		/// InvalidOperationException, so readers should test HasValue or use GetValueOrDefault(),
		/// which yields 0 for an unset value.
		/// </summary>
		public System.Nullable<Int32> PED_TIPO_BALANCA {
			get {
				return _PED_TIPO_BALANCA;
			}
			set {
				_PED_TIPO_BALANCA = value;
			}
		}
		public string PED_TIPO_MONT_ITEM {
			get {
				return _PED_TIPO_MONT_ITEM;
			}
			set {
				_PED_TIPO_MONT_ITEM = value;
			}
		}
		public string PED_ITNF {
			get {
				return _PED_ITNF;
			}
			set {
				_PED_ITNF = value;
			}
		}
		public string PED_ITPORTA {
			get {
				return _PED_ITPORTA;
			}
			set {
				_PED_ITPORTA = value;
			}
		}
		public string TIPO_COMISSAO {
			get {
				return _TIPO_COMISSAO;
			}
			set {
				_TIPO_COMISSAO = value;
			}
		}
		public string PED_BLOQITEM_SEMESTOQ {
			get {
				return _PED_BLOQITEM_SEMESTOQ;
			}
			set {
				_PED_BLOQITEM_SEMESTOQ = value;
			}
		}
		public string CHECAR_ESTOQUE {
			get {
				return _CHECAR_ESTOQUE;
			}
			set {
				_CHECAR_ESTOQUE = value;
			}
		}
		/// <summary>
		/// Any string is accepted, including null or a relative path; resolving it is left to
		/// whoever reads the property.
		/// </summary>
		public string PED_PATH_IMPRIME_REMOTA {
			get {
				return _PED_PATH_IMPRIME_REMOTA;
			}
			set {
				_PED_PATH_IMPRIME_REMOTA = value;
			}
		}
		/// <summary>
		/// No range is enforced on this or any other Int32? setting here: 0, a negative number or
		/// Int32.MaxValue is stored unchanged.
		/// </summary>
		public System.Nullable<Int32> DUAL_QTDE_LINHA {
			get {
				return _DUAL_QTDE_LINHA;
			}
			set {
				_DUAL_QTDE_LINHA = value;
			}
		}
		public string REPORT_PED_CORP {
			get {
				return _REPORT_PED_CORP;
			}
			set {
				_REPORT_PED_CORP = value;
			}
		}
		public string REPORT_PED_DELIVERY {
			get {
				return _REPORT_PED_DELIVERY;
			}
			set {
				_REPORT_PED_DELIVERY = value;
			}
		}
		public string MOSTRAR_CUSTO_MARGEM {
			get {
				return _MOSTRAR_CUSTO_MARGEM;
			}
			set {
				_MOSTRAR_CUSTO_MARGEM = value;
			}
		}
		public string USATABPRECOS {
			get {
				return _USATABPRECOS;
			}
			set {
				_USATABPRECOS = value;
			}
		}
		/// <summary>
		/// Zero or a negative count is accepted as given; a reader that divides by this value or
		/// loops over it must guard against those cases itself.
		/// </summary>
		public System.Nullable<Int32> FAT_NRITENSPAGINA {
			get {
				return _FAT_NRITENSPAGINA;
			}
			set {
				_FAT_NRITENSPAGINA = value;
			}
		}
		public string NFFAT_MOSTRA_CUSTO {
			get {
				return _NFFAT_MOSTRA_CUSTO;
			}
			set {
				_NFFAT_MOSTRA_CUSTO = value;
			}
		}
		public string TRUNCAR_VLR_PROD {
			get {
				return _TRUNCAR_VLR_PROD;
			}
			set {
				_TRUNCAR_VLR_PROD = value;
			}
		}
		/// <summary>
		/// Stored as a bare number; the setter does not check that it refers to any existing
		/// record.
		/// </summary>
		public System.Nullable<Int32> IDCDTIPOESTOQUE {
			get {
				return _IDCDTIPOESTOQUE;
			}
			set {
				_IDCDTIPOESTOQUE = value;
			}
		}
		public string NFFAT_NF_LOCAL {
			get {
				return _NFFAT_NF_LOCAL;
			}
			set {
				_NFFAT_NF_LOCAL = value;
			}
		}
		public string NFFAT_LANC_FIN {
			get {
				return _NFFAT_LANC_FIN;
			}
			set {
				_NFFAT_LANC_FIN = value;
			}
		}
		public System.Nullable<Int32> QTDE_PDA {
			get {
				return _QTDE_PDA;
			}
			set {
				_QTDE_PDA = value;
			}
		}
		public System.Nullable<Int32> DUAL_QTDE_AVANCO {
			get {
				return _DUAL_QTDE_AVANCO;
			}
			set {
				_DUAL_QTDE_AVANCO = value;
			}
		}
		public string GERA_NF_AUTO {
			get {
				return _GERA_NF_AUTO;
			}
			set {
				_GERA_NF_AUTO = value;
			}
		}
		public string CRED_PRECO_VIGENTE {
			get {
				return _CRED_PRECO_VIGENTE;
			}
			set {
				_CRED_PRECO_VIGENTE = value;
			}
		}
		public System.Nullable<Int32> CRED_DIAS_VALIDADE {
			get {
				return _CRED_DIAS_VALIDADE;
			}
			set {
				_CRED_DIAS_VALIDADE = value;
			}
		}
		public string PERM_ALTCLI {
			get {
				return _PERM_ALTCLI;
			}
			set {
				_PERM_ALTCLI = value;
			}
		}
		public string REPORT_CRED_DEVOL {
			get {
				return _REPORT_CRED_DEVOL;
			}
			set {
				_REPORT_CRED_DEVOL = value;
			}
		}
		/// <summary>
		/// Like every code here, it is only a number held in memory; changing it has no effect
		/// until a caller reads it back.
		/// </summary>
		public System.Nullable<Int32> NFFAT_CODOSSTATUS_FATURA {
			get {
				return _NFFAT_CODOSSTATUS_FATURA;
			}
			set {
				_NFFAT_CODOSSTATUS_FATURA = value;
			}
		}
		public string PED_PEDSENHAVENDEDOR {
			get {
				return _PED_PEDSENHAVENDEDOR;
			}
			set {
				_PED_PEDSENHAVENDEDOR = value;
			}
		}
		public string EXIBIR_RATEIOS {
			get {
				return _EXIBIR_RATEIOS;
			}
			set {
				_EXIBIR_RATEIOS = value;
			}
		}
		public string USAPEDPERSONALIZADO {
			get {
				return _USAPEDPERSONALIZADO;
			}
			set {
				_USAPEDPERSONALIZADO = value;
			}
		}
		public string PATHPEDPERSONALIZADO {
			get {
				return _PATHPEDPERSONALIZADO;
			}
			set {
				_PATHPEDPERSONALIZADO = value;
			}
		}
		public string USACMT {
			get {
				return _USACMT;
			}
			set {
				_USACMT = value;
			}
		}
		/// <summary>
		/// Stores the full DateTime the caller passes, including any time part and Kind; the setter
		/// does not strip them, so comparing two DTMOVTO values can differ even on the same
		/// calendar day.
		/// </summary>
		public System.Nullable<DateTime> DTMOVTO {
			get {
				return _DTMOVTO;
			}
			set {
				_DTMOVTO = value;
			}
		}
		/// <summary>
		/// A TimeSpan is not limited to one day, so a value such as 1.02:00 (26 hours) or a
		/// negative span is kept unchanged.
		/// </summary>
		public System.Nullable<System.TimeSpan> HRMOVTO {
			get {
				return _HRMOVTO;
			}
			set {
				_HRMOVTO = value;
			}
		}
		public string USA_REP_CRED_DEV_PERSONALIZADO {
			get {
				return _USA_REP_CRED_DEV_PERSONALIZADO;
			}
			set {
				_USA_REP_CRED_DEV_PERSONALIZADO = value;
			}
		}
		public string PATH_REP_CRED_DEV_PERSONALIZADO {
			get {
				return _PATH_REP_CRED_DEV_PERSONALIZADO;
			}
			set {
				_PATH_REP_CRED_DEV_PERSONALIZADO = value;
			}
		}
		public string REP_CRED_DEV_PERSONALIZADO {
			get {
				return _REP_CRED_DEV_PERSONALIZADO;
			}
			set {
				_REP_CRED_DEV_PERSONALIZADO = value;
			}
		}
		/// <summary>
		/// An unset value and an explicit 0 are different states here: null means never assigned,
		/// while 0 has HasValue true.
		/// </summary>
		public System.Nullable<Int32> QTDREGS_TABCONTROLEIMPRESS {
			get {
				return _QTDREGS_TABCONTROLEIMPRESS;
			}
			set {
				_QTDREGS_TABCONTROLEIMPRESS = value;
			}
		}
		public string REP_ROMANEIO_ENTREGA {
			get {
				return _REP_ROMANEIO_ENTREGA;
			}
			set {
				_REP_ROMANEIO_ENTREGA = value;
			}
		}
		public string GERA_NFE {
			get {
				return _GERA_NFE;
			}
			set {
				_GERA_NFE = value;
			}
		}
		public string PATH_NFE {
			get {
				return _PATH_NFE;
			}
			set {
				_PATH_NFE = value;
			}
		}
		public string CABECALHO_NAO_FISCAL {
			get {
				return _CABECALHO_NAO_FISCAL;
			}
			set {
				_CABECALHO_NAO_FISCAL = value;
			}
		}
		public string RODAPE_NAO_FISCAL {
			get {
				return _RODAPE_NAO_FISCAL;
			}
			set {
				_RODAPE_NAO_FISCAL = value;
			}
		}
		public string ARQUIVO_CALC {
			get {
				return _ARQUIVO_CALC;
			}
			set {
				_ARQUIVO_CALC = value;
			}
		}
		public string USATEMPLATEPEDIDO {
			get {
				return _USATEMPLATEPEDIDO;
			}
			set {
				_USATEMPLATEPEDIDO = value;
			}
		}
		public string ARQUIVO_CALC_CLI_FINAL {
			get {
				return _ARQUIVO_CALC_CLI_FINAL;
			}
			set {
				_ARQUIVO_CALC_CLI_FINAL = value;
			}
		}
		public string USA_CARNE_PERSONALIZADO {
			get {
				return _USA_CARNE_PERSONALIZADO;
			}
			set {
				_USA_CARNE_PERSONALIZADO = value;
			}
		}
		public string PATH_CARNE_PERSONALIZADO {
			get {
				return _PATH_CARNE_PERSONALIZADO;
			}
			set {
				_PATH_CARNE_PERSONALIZADO = value;
			}
		}
		public string PATH_REPORT_CARNE {
			get {
				return _PATH_REPORT_CARNE;
			}
			set {
				_PATH_REPORT_CARNE = value;
			}
		}
		public string AMBIENTE_NFE {
			get {
				return _AMBIENTE_NFE;
			}
			set {
				_AMBIENTE_NFE = value;
			}
		}
		public string USA_IDENTIFICADOR_CHAMADA {
			get {
				return _USA_IDENTIFICADOR_CHAMADA;
			}
			set {
				_USA_IDENTIFICADOR_CHAMADA = value;
			}
		}
		public string IT_BINA {
			get {
				return _IT_BINA;
			}
			set {
				_IT_BINA = value;
			}
		}
		/// <summary>
		/// Kept as plain text; nothing here parses it as a URI, so a malformed address only fails
		/// where a caller tries to use it.
		/// </summary>
		public string URL_NFE_CONSULTA {
			get {
				return _URL_NFE_CONSULTA;
			}
			set {
				_URL_NFE_CONSULTA = value;
			}
		}
		public string TIPO_NFE {
			get {
				return _TIPO_NFE;
			}
			set {
				_TIPO_NFE = value;
			}
		}
		public string URL_NFE_WEBSERVICE {
			get {
				return _URL_NFE_WEBSERVICE;
			}
			set {
				_URL_NFE_WEBSERVICE = value;
			}
		}
		/// <summary>
		/// Same pass-through as the other Int32? settings; no lookup or check is made against the
		/// value.
		/// </summary>
		public System.Nullable<Int32> COD_FORMNFE {
			get {
				return _COD_FORMNFE;
			}
			set {
				_COD_FORMNFE = value;
			}
		}
		public string REPORT_PROPOSTA {
			get {
				return _REPORT_PROPOSTA;
			}
			set {
				_REPORT_PROPOSTA = value;
			}
		}
		public string HABILITA_PRAZO_LIMITE_INSUF {
			get {
				return _HABILITA_PRAZO_LIMITE_INSUF;
			}
			set {
				_HABILITA_PRAZO_LIMITE_INSUF = value;
			}
		}
		/// <summary>
		/// The last property follows the same pattern, so adding a setting means adding one private
		/// field and one matching property; Clone picks up the new field with no change.
		/// </summary>
		public string VDA_PRAZO_CLIENTE_SEM_LIMITE {
			get {
				return _VDA_PRAZO_CLIENTE_SEM_LIMITE;
			}
			set {
				_VDA_PRAZO_CLIENTE_SEM_LIMITE = value;
			}
		}

        #endregion

        #region Membros de ICloneable

        /// <summary>
        /// Returns the copy typed as object, so callers cast it back to PARAM_VENDAS. Example:
        /// clone, then assign a new string to the copy's CHECA_LIMITE_CLI; the source still returns
        /// its old string, because the copy only took the reference and a string cannot change in
        /// place.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every instance field in one step without running a
            // constructor.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
