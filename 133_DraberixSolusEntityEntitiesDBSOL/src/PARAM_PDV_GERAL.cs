/*
 * Holds a flat record of sixty-seven independent settings as private fields, each exposed through
 * a public property whose getter and setter only read or write that one field. No member reads
 * another, so properties can be set in any order and no initialisation step is needed. Every field
 * is either a string or a nullable value type, so each one starts as null until it is assigned.
 * Clone returns a shallow field-by-field copy, which the caller must cast back to PARAM_PDV_GERAL.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Implements ICloneable so a caller can take a separate snapshot of these settings; because
    /// every field is a string or a nullable value type, the shallow copy made in Clone shares
    /// nothing that can change underneath either object.
    /// </summary>
    public class PARAM_PDV_GERAL : ICloneable
    {
        /// <summary>
        /// String fields keep exactly what was assigned, with no trimming, case change or length
        /// check, so an empty string, whitespace or null reaches readers unchanged.
        /// </summary>
        private string _PROD_SEM_PRECO;
        /// <summary>
        /// A null here means no value was assigned and is distinct from 0m: HasValue is false for
        /// null but true for 0m, although GetValueOrDefault returns 0 for both.
        /// </summary>
        private Nullable<decimal> _DESCONTO_MAXIMO_PERMITIDO;
        private string _MOSTRAR_QTD_ESTQ_PDV;
        private string _BARRA_PROD_ESTQ_ABAIXO_1;
        private string _BARRAR_CLIENTE_NAO_CADASTRADO;
        private string _CRITICAR_CPF_RECEBIMENTO_CUPOM;
        private string _IMPRIMIR_DADOS_RODAPE_CUPOM;
        /// <summary>
        /// Like the other decimal settings, no range is enforced, so negative amounts, or amounts
        /// beyond any expected limit, are stored as given.
        /// </summary>
        private Nullable<decimal> _VALOR_MAXIMO_SANGRIA;
        private string _DESCONTO_SENHA;
        private string _GAVETA_SENHA;
        private string _FECHAMENTO_CAIXA_IMPR_VALORES;
        private string _PESAVEL5DIGITOS;
        /// <summary>
        /// Nullable int settings such as this one accept any Int32 value, including zero and
        /// negatives, and stay null until a setter assigns something.
        /// </summary>
        private Nullable<int> _PESO_MAXIMO_BALANCA;
        private string _CHEQUE_FAVORECIDO;
        private string _PEDE_VENDEDOR;
        private Nullable<int> _PLANO_CONTA_SUPRIMENTO;
        private Nullable<int> _PLANO_CONTA_SANGRIA;
        private Nullable<int> _PLANO_CONTA_ABERTURA;
        private string _MSG_PROMO_ECF;
        private string _CHECAR_ESTADO_GAVETA;
        private Nullable<int> _CTA_DEST_FECHAMENTO;
        private Nullable<int> _PLANO_CONTA_FECHAMENTO;
        private string _GERENCIA_SENHA;
        private string _USA_MESA;
        /// <summary>
        /// No scaling is applied, so a value of 10 stays 10 and 0.1 stays 0.1; this class never
        /// converts between the two forms.
        /// </summary>
        private Nullable<decimal> _PERC_ACRES_GERAL;
        private string _CABECALHO_NAO_FISCAL;
        private Nullable<int> _VAR_DIAS_DTVENC;
        private string _RODAPE_NAO_FISCAL;
        private Nullable<int> _CENTRO_CUSTO_FECHAMENTO;
        private string _ALTERPDV_SENHA;
        /// <summary>
        /// NR_VIA_NP and NR_VIAS_TEF further down are separate fields, so setting one leaves the
        /// other untouched, and neither has a lower or upper bound.
        /// </summary>
        private Nullable<int> _NR_VIA_NP;
        private string _TIPO_MONT_ITEM;
        /// <summary>
        /// This field is separate from the field of the same name in PARAM_TOUCH; setting one never
        /// changes the other.
        /// </summary>
        private string _PATH_IMP_REMOTA;
        private string _CMD_FECHAR_DEFAULT;
        private string _VER_IMP_FECHAMENTO;
        /// <summary>
        /// Held as free text rather than as a TimeSpan or DateTime, so no parsing or format check
        /// happens here, and any string, valid time or not, is stored and returned unchanged.
        /// </summary>
        private string _HR_MIN_FECHAMENTO;
        private string _GERA_CARNE_PEDIDO;
        private string _ALTER_LANC_FIN_PEDIDO;
        /// <summary>
        /// No bound is enforced on this day count, so 0 or a negative number is stored as given.
        /// </summary>
        private Nullable<int> _QTD_DIAS_DELETA_BKPFILES;
        private string _CODCORFORM;
        private string _CODCORCAMPODADOS;
        private string _IMPRIME_FEC_CEGO;
        private string _CMD_IMPRIME_LUGAR_MESA;
        private Nullable<int> _NR_VIAS_TEF;
        private string _FAVORECIDO_CHEQUE;
        private string _CIDADE_CHEQUE;
        private string _PERM_Z_CAIXA_ABERTO;
        private Nullable<int> _IMPFISCAL_NRCASASVALOR;
        private Nullable<int> _IMPFISCAL_NRCASASQTDE;
        private string _PDV_PASTAVENDA;
        private string _PDVSRV_PATHSERVER;
        private string _PDVSRV_NFPSERVER;
        private string _IMP_TAXASERVICO;
        private string _CMD_TEXTOGERACOMANDA;
        private string _CMD_TEXTOFECHACOMANDA;
        private string _CMD_TEXTOEMITIRLISTA;
        private string _CMD_DEFINELIMITE;
        private string _USA_CONSUMACAO;
        /// <summary>
        /// The only date-time setting; a Nullable&lt;DateTime&gt; keeps the assigned value together
        /// with its Kind, with no conversion to local time or UTC.
        /// </summary>
        private Nullable<DateTime> _DT_ULTIMA_INTEGRACAO;
        private string _CHECA_LIMITE_CLI;
        private string _USA_PREVENDA;
        private string _MSG_PROMO_EMISSAOLISTA;
        private string _IMPRIME_LOGOTIPO;
        private string _INFORMA_PROD_FEC_CEGO;
        private string _TIPO_FECHAMENTO;
        private string _MASCARA_VALORES;
        /// <summary>
        /// Last of the sixty-seven fields; adding a setting means adding a field and a matching
        /// property, and Clone copies the new field without any change because MemberwiseClone
        /// copies every field.
        /// </summary>
        private string _EXIBE_SENHA_INICIAR;

        /// <summary>
        /// Each getter returns its backing field directly and each setter assigns it directly, with
        /// no validation, change notification or side effect, so a read always gives back exactly
        /// the last value set.
        /// </summary>
        public string PROD_SEM_PRECO
        {
            get { return _PROD_SEM_PRECO; }
            set { _PROD_SEM_PRECO = value; }
        }
        /// <summary>
        /// A plain decimal converts implicitly on assignment: setting 10.5m stores a value with
        /// HasValue true, while reading .Value when nothing has been set throws
        /// InvalidOperationException.
        /// </summary>
        public Nullable<decimal> DESCONTO_MAXIMO_PERMITIDO
        {
            get { return _DESCONTO_MAXIMO_PERMITIDO; }
            set { _DESCONTO_MAXIMO_PERMITIDO = value; }
        }
        public string MOSTRAR_QTD_ESTQ_PDV
        {
            get { return _MOSTRAR_QTD_ESTQ_PDV; }
            set { _MOSTRAR_QTD_ESTQ_PDV = value; }
        }
        public string BARRA_PROD_ESTQ_ABAIXO_1
        {
            get { return _BARRA_PROD_ESTQ_ABAIXO_1; }
            set { _BARRA_PROD_ESTQ_ABAIXO_1 = value; }
        }
        public string BARRAR_CLIENTE_NAO_CADASTRADO
        {
            get { return _BARRAR_CLIENTE_NAO_CADASTRADO; }
            set { _BARRAR_CLIENTE_NAO_CADASTRADO = value; }
        }
        public string CRITICAR_CPF_RECEBIMENTO_CUPOM
        {
            get { return _CRITICAR_CPF_RECEBIMENTO_CUPOM; }
            set { _CRITICAR_CPF_RECEBIMENTO_CUPOM = value; }
        }
        public string IMPRIMIR_DADOS_RODAPE_CUPOM
        {
            get { return _IMPRIMIR_DADOS_RODAPE_CUPOM; }
            set { _IMPRIMIR_DADOS_RODAPE_CUPOM = value; }
        }
        public Nullable<decimal> VALOR_MAXIMO_SANGRIA
        {
            get { return _VALOR_MAXIMO_SANGRIA; }
            set { _VALOR_MAXIMO_SANGRIA = value; }
        }
        public string DESCONTO_SENHA
        {
            get { return _DESCONTO_SENHA; }
            set { _DESCONTO_SENHA = value; }
        }
        public string GAVETA_SENHA
        {
            get { return _GAVETA_SENHA; }
            set { _GAVETA_SENHA = value; }
        }
        public string FECHAMENTO_CAIXA_IMPR_VALORES
        {
            get { return _FECHAMENTO_CAIXA_IMPR_VALORES; }
            set { _FECHAMENTO_CAIXA_IMPR_VALORES = value; }
        }
        public string PESAVEL5DIGITOS
        {
            get { return _PESAVEL5DIGITOS; }
            set { _PESAVEL5DIGITOS = value; }
        }
        /// <summary>
        /// Reading this into a plain int needs an explicit cast or .Value, and either one throws
        /// InvalidOperationException while the field is still null.
        /// </summary>
        public Nullable<int> PESO_MAXIMO_BALANCA
        {
            get { return _PESO_MAXIMO_BALANCA; }
            set { _PESO_MAXIMO_BALANCA = value; }
        }
        public string CHEQUE_FAVORECIDO
        {
            get { return _CHEQUE_FAVORECIDO; }
            set { _CHEQUE_FAVORECIDO = value; }
        }
        public string PEDE_VENDEDOR
        {
            get { return _PEDE_VENDEDOR; }
            set { _PEDE_VENDEDOR = value; }
        }
        /// <summary>
        /// PLANO_CONTA_SUPRIMENTO, PLANO_CONTA_SANGRIA, PLANO_CONTA_ABERTURA and
        /// PLANO_CONTA_FECHAMENTO are separate fields, so equal values in them are allowed and
        /// nothing checks for duplicates.
        /// </summary>
        public Nullable<int> PLANO_CONTA_SUPRIMENTO
        {
            get { return _PLANO_CONTA_SUPRIMENTO; }
            set { _PLANO_CONTA_SUPRIMENTO = value; }
        }
        public Nullable<int> PLANO_CONTA_SANGRIA
        {
            get { return _PLANO_CONTA_SANGRIA; }
            set { _PLANO_CONTA_SANGRIA = value; }
        }
        public Nullable<int> PLANO_CONTA_ABERTURA
        {
            get { return _PLANO_CONTA_ABERTURA; }
            set { _PLANO_CONTA_ABERTURA = value; }
        }
        public string MSG_PROMO_ECF
        {
            get { return _MSG_PROMO_ECF; }
            set { _MSG_PROMO_ECF = value; }
        }
        public string CHECAR_ESTADO_GAVETA
        {
            get { return _CHECAR_ESTADO_GAVETA; }
            set { _CHECAR_ESTADO_GAVETA = value; }
        }
        public Nullable<int> CTA_DEST_FECHAMENTO
        {
            get { return _CTA_DEST_FECHAMENTO; }
            set { _CTA_DEST_FECHAMENTO = value; }
        }
        public Nullable<int> PLANO_CONTA_FECHAMENTO
        {
            get { return _PLANO_CONTA_FECHAMENTO; }
            set { _PLANO_CONTA_FECHAMENTO = value; }
        }
        public string GERENCIA_SENHA
        {
            get { return _GERENCIA_SENHA; }
            set { _GERENCIA_SENHA = value; }
        }
        public string USA_MESA
        {
            get { return _USA_MESA; }
            set { _USA_MESA = value; }
        }
        public Nullable<decimal> PERC_ACRES_GERAL
        {
            get { return _PERC_ACRES_GERAL; }
            set { _PERC_ACRES_GERAL = value; }
        }
        public string CABECALHO_NAO_FISCAL
        {
            get { return _CABECALHO_NAO_FISCAL; }
            set { _CABECALHO_NAO_FISCAL = value; }
        }
        public Nullable<int> VAR_DIAS_DTVENC
        {
            get { return _VAR_DIAS_DTVENC; }
            set { _VAR_DIAS_DTVENC = value; }
        }
        public string RODAPE_NAO_FISCAL
        {
            get { return _RODAPE_NAO_FISCAL; }
            set { _RODAPE_NAO_FISCAL = value; }
        }
        public Nullable<int> CENTRO_CUSTO_FECHAMENTO
        {
            get { return _CENTRO_CUSTO_FECHAMENTO; }
            set { _CENTRO_CUSTO_FECHAMENTO = value; }
        }
        public string ALTERPDV_SENHA
        {
            get { return _ALTERPDV_SENHA; }
            set { _ALTERPDV_SENHA = value; }
        }
        public Nullable<int> NR_VIA_NP
        {
            get { return _NR_VIA_NP; }
            set { _NR_VIA_NP = value; }
        }
        public string TIPO_MONT_ITEM
        {
            get { return _TIPO_MONT_ITEM; }
            set { _TIPO_MONT_ITEM = value; }
        }
        public string PATH_IMP_REMOTA
        {
            get { return _PATH_IMP_REMOTA; }
            set { _PATH_IMP_REMOTA = value; }
        }
        public string CMD_FECHAR_DEFAULT
        {
            get { return _CMD_FECHAR_DEFAULT; }
            set { _CMD_FECHAR_DEFAULT = value; }
        }
        public string VER_IMP_FECHAMENTO
        {
            get { return _VER_IMP_FECHAMENTO; }
            set { _VER_IMP_FECHAMENTO = value; }
        }
        public string HR_MIN_FECHAMENTO
        {
            get { return _HR_MIN_FECHAMENTO; }
            set { _HR_MIN_FECHAMENTO = value; }
        }
        public string GERA_CARNE_PEDIDO
        {
            get { return _GERA_CARNE_PEDIDO; }
            set { _GERA_CARNE_PEDIDO = value; }
        }
        public string ALTER_LANC_FIN_PEDIDO
        {
            get { return _ALTER_LANC_FIN_PEDIDO; }
            set { _ALTER_LANC_FIN_PEDIDO = value; }
        }
        public Nullable<int> QTD_DIAS_DELETA_BKPFILES
        {
            get { return _QTD_DIAS_DELETA_BKPFILES; }
            set { _QTD_DIAS_DELETA_BKPFILES = value; }
        }
        public string CODCORFORM
        {
            get { return _CODCORFORM; }
            set { _CODCORFORM = value; }
        }
        public string CODCORCAMPODADOS
        {
            get { return _CODCORCAMPODADOS; }
            set { _CODCORCAMPODADOS = value; }
        }
        public string IMPRIME_FEC_CEGO
        {
            get { return _IMPRIME_FEC_CEGO; }
            set { _IMPRIME_FEC_CEGO = value; }
        }
        public string CMD_IMPRIME_LUGAR_MESA
        {
            get { return _CMD_IMPRIME_LUGAR_MESA; }
            set { _CMD_IMPRIME_LUGAR_MESA = value; }
        }
        public Nullable<int> NR_VIAS_TEF
        {
            get { return _NR_VIAS_TEF; }
            set { _NR_VIAS_TEF = value; }
        }
        public string FAVORECIDO_CHEQUE
        {
            get { return _FAVORECIDO_CHEQUE; }
            set { _FAVORECIDO_CHEQUE = value; }
        }
        public string CIDADE_CHEQUE
        {
            get { return _CIDADE_CHEQUE; }
            set { _CIDADE_CHEQUE = value; }
        }
        public string PERM_Z_CAIXA_ABERTO
        {
            get { return _PERM_Z_CAIXA_ABERTO; }
            set { _PERM_Z_CAIXA_ABERTO = value; }
        }
        /// <summary>
        /// IMPFISCAL_NRCASASVALOR and IMPFISCAL_NRCASASQTDE are independent; nothing ties one to
        /// the other or keeps either within a range.
        /// </summary>
        public Nullable<int> IMPFISCAL_NRCASASVALOR
        {
            get { return _IMPFISCAL_NRCASASVALOR; }
            set { _IMPFISCAL_NRCASASVALOR = value; }
        }
        public Nullable<int> IMPFISCAL_NRCASASQTDE
        {
            get { return _IMPFISCAL_NRCASASQTDE; }
            set { _IMPFISCAL_NRCASASQTDE = value; }
        }
        public string PDV_PASTAVENDA
        {
            get { return _PDV_PASTAVENDA; }
            set { _PDV_PASTAVENDA = value; }
        }
        public string PDVSRV_PATHSERVER
        {
            get { return _PDVSRV_PATHSERVER; }
            set { _PDVSRV_PATHSERVER = value; }
        }
        public string PDVSRV_NFPSERVER
        {
            get { return _PDVSRV_NFPSERVER; }
            set { _PDVSRV_NFPSERVER = value; }
        }
        public string IMP_TAXASERVICO
        {
            get { return _IMP_TAXASERVICO; }
            set { _IMP_TAXASERVICO = value; }
        }
        public string CMD_TEXTOGERACOMANDA
        {
            get { return _CMD_TEXTOGERACOMANDA; }
            set { _CMD_TEXTOGERACOMANDA = value; }
        }
        public string CMD_TEXTOFECHACOMANDA
        {
            get { return _CMD_TEXTOFECHACOMANDA; }
            set { _CMD_TEXTOFECHACOMANDA = value; }
        }
        public string CMD_TEXTOEMITIRLISTA
        {
            get { return _CMD_TEXTOEMITIRLISTA; }
            set { _CMD_TEXTOEMITIRLISTA = value; }
        }
        public string CMD_DEFINELIMITE
        {
            get { return _CMD_DEFINELIMITE; }
            set { _CMD_DEFINELIMITE = value; }
        }
        public string USA_CONSUMACAO
        {
            get { return _USA_CONSUMACAO; }
            set { _USA_CONSUMACAO = value; }
        }
        /// <summary>
        /// Assigning DateTime.MinValue stores a real value with HasValue true; only assigning null
        /// leaves the property empty.
        /// </summary>
        public Nullable<DateTime> DT_ULTIMA_INTEGRACAO
        {
            get { return _DT_ULTIMA_INTEGRACAO; }
            set { _DT_ULTIMA_INTEGRACAO = value; }
        }
        public string CHECA_LIMITE_CLI
        {
            get { return _CHECA_LIMITE_CLI; }
            set { _CHECA_LIMITE_CLI = value; }
        }
        public string USA_PREVENDA
        {
            get { return _USA_PREVENDA; }
            set { _USA_PREVENDA = value; }
        }
        public string MSG_PROMO_EMISSAOLISTA
        {
            get { return _MSG_PROMO_EMISSAOLISTA; }
            set { _MSG_PROMO_EMISSAOLISTA = value; }
        }
        public string IMPRIME_LOGOTIPO
        {
            get { return _IMPRIME_LOGOTIPO; }
            set { _IMPRIME_LOGOTIPO = value; }
        }
        public string INFORMA_PROD_FEC_CEGO
        {
            get { return _INFORMA_PROD_FEC_CEGO; }
            set { _INFORMA_PROD_FEC_CEGO = value; }
        }
        public string TIPO_FECHAMENTO
        {
            get { return _TIPO_FECHAMENTO; }
            set { _TIPO_FECHAMENTO = value; }
        }
        public string MASCARA_VALORES
        {
            get { return _MASCARA_VALORES; }
            set { _MASCARA_VALORES = value; }
        }
        /// <summary>
        /// Like every string property here, a null assignment is accepted and simply replaces the
        /// stored value.
        /// </summary>
        public string EXIBE_SENHA_INICIAR
        {
            get { return _EXIBE_SENHA_INICIAR; }
            set { _EXIBE_SENHA_INICIAR = value; }
        }

        /// <summary>
        /// Returns the copy typed as object, so callers cast it back to PARAM_PDV_GERAL. Strings
        /// are immutable and the other fields are nullable value types copied by value, so setting
        /// a property on the copy, for example DESCONTO_MAXIMO_PERMITIDO to 5m, leaves the
        /// original's value unchanged.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone creates an object of the same runtime type, including any subclass,
            // and copies every field without running a constructor.
            return this.MemberwiseClone();
        }
    }
}
