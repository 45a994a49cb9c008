/*
 * Holds one PEDIDO record as a flat set of typed properties with starting values, and copies such
 * a record from one instance to another. Each property reads and writes its own backing field with
 * no checks, so any value is accepted. Assign pulls all forty-one values from another instance
 * through the setters. A caller can use it to duplicate or refresh a record in place without
 * replacing the object reference.
 */
using System;

namespace Draberix.Solus.Data
{
    public class PEDIDO
    {

        #region Variaveis

        /// <summary>
        /// Numeric fields start at zero. The explicit 0 matches the C# default, so fields with no
        /// initializer, such as _IDENTREGADOR and _CODZONA, also start at zero.
        /// </summary>
        private int _CODPEDIDO = 0;
        /// <summary>
        /// With no initializer this stays DateTime.MinValue until set, as do _HREMISSAO, _DTENTREGA
        /// and _HRENTREGA. Code that tests for a missing date must compare against MinValue,
        /// because a DateTime can never be null.
        /// </summary>
        private DateTime _DTEMISSAO;
        private int _CODCLI = 0; 
        /// <summary>
        /// This is the only string field that starts as null, so readers of CODCLI_ANTERIOR must
        /// handle null before calling string members on it. It holds text even though _CODCLI is an
        /// int.
        /// </summary>
        private string _CODCLI_ANTERIOR = null;
        private int _CODCOND = 0;
        private decimal _VLRTOTAL = 0;
        private decimal _PERDESC = 0; 
        private decimal _PERACRES = 0; 
        private decimal _VLRDESC = 0;
        private decimal _VLRACRES = 0;  
        /// <summary>
        /// All other string fields start as empty strings, so a fresh instance returns "" rather
        /// than null for OBS, STATUS and the like.
        /// </summary>
        private string _OBS = "";
        private string _STATUS = "";
        private int _CODUSUARIO = 0; 
        private bool _IMPORTACAO = false;
        private string _NOMECOMPT = "";
        private int _CODFORMA = 0;
        private int _IDPEDPROPORIGEM = 0;
        private decimal _VLRPAGO = 0;
        private decimal _TROCO = 0;
        private decimal _DESC_COMISSAO = 0;
        private string _IDLANCTELAS = "";
        private DateTime _HREMISSAO;
        private int _CODTPENTR = 0;
        private int _CODTABPRECO = 0;
        private int _CODPEDIDOWEB = 0;
        /// <summary>
        /// DateTime.Now is read when each instance is constructed. A new PEDIDO therefore carries
        /// the local date and time of its creation here and in _DTMOVTO, not MinValue.
        /// </summary>
        private DateTime _DTBAIXA = DateTime.Now;
        private DateTime _DTENTREGA;
        private bool _MODELO = false;
        private DateTime _HRENTREGA;
        private int _IDENTREGADOR;
        private int _CODZONA;
        private decimal _VLRPGTOTXENTREGA = 0;
        private int _STATUSMOVIMENTACAO = 0;
        private DateTime _DTMOVTO = DateTime.Now;
        private string _DESCRICAO_MODELO = "";
        private int _CODTEMPLATE = 0;
        /// <summary>
        /// With no initializer this takes enum value 0, which is enmTipoDesconto.CAPA, not NENHUM.
        /// A new PEDIDO therefore reports CAPA unless a caller sets another value.
        /// </summary>
        private enmTipoDesconto _TIPODESCONTO;
        private bool _CONJUNTODIFEREICMS = false;
        private bool _CLIENTEPRODRURAL = false;
        private int _BAIXAR_ESTOQUE_BAIXA_PEDIDO = 0;
        private string _VERSAO_MODULO = "";

        #endregion

        #region Propriedades
        /// <summary>
        /// Every property below passes straight through to its field with no validation. Negative
        /// amounts, null strings and out-of-range enum values are stored exactly as given.
        /// </summary>
        public int CODPEDIDO
        {
            get { return _CODPEDIDO; }
            set { _CODPEDIDO = value; }
        }
        public DateTime DTEMISSAO
        {
            get { return _DTEMISSAO; }
            set { _DTEMISSAO = value; }
        }
        public int CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI = value; }
        }
        public string CODCLI_ANTERIOR
        {
            get { return _CODCLI_ANTERIOR; }
            set { _CODCLI_ANTERIOR = value; }
        }
        public int CODCOND
        {
            get { return _CODCOND; }
            set { _CODCOND = value; }
        }
        public decimal VLRTOTAL
        {
            get { return _VLRTOTAL; }
            set { _VLRTOTAL = value; }
        }
        public decimal PERDESC
        {
            get { return _PERDESC; }
            set { _PERDESC = value; }
        }
        public decimal PERACRES
        {
            get { return _PERACRES; }
            set { _PERACRES = value; }
        }
        public decimal VLRDESC
        {
            get { return _VLRDESC; }
            set { _VLRDESC = value; }
        }
        public decimal VLRACRES
        {
            get { return _VLRACRES; }
            set { _VLRACRES = value; }
        }
        public string OBS
        {
            get { return _OBS; }
            set { _OBS = value; }
        }
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        public int CODUSUARIO
        {
            get { return _CODUSUARIO; }
            set { _CODUSUARIO = value; }
        }
        public bool IMPORTACAO
        {
            get { return _IMPORTACAO; }
            set { _IMPORTACAO = value; }
        }
        public string NOMECOMPT
        {
            get { return _NOMECOMPT; }
            set { _NOMECOMPT = value; }
        }
        public int CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA = value; }
        }
        public int IDPEDPROPORIGEM
        {
            get { return _IDPEDPROPORIGEM; }
            set { _IDPEDPROPORIGEM = value; }
        }
        public decimal VLRPAGO
        {
            get { return _VLRPAGO; }
            set { _VLRPAGO = value; }
        }
        public decimal TROCO
        {
            get { return _TROCO; }
            set { _TROCO = value; }
        }
        public decimal DESC_COMISSAO
        {
            get { return _DESC_COMISSAO; }
            set { _DESC_COMISSAO = value; }
        }
        public string IDLANCTELAS
        {
            get { return _IDLANCTELAS; }
            set { _IDLANCTELAS = value; }
        }
        public DateTime HREMISSAO
        {
            get { return _HREMISSAO; }
            set { _HREMISSAO = value; }
        }
        public int CODTPENTR
        {
            get { return _CODTPENTR; }
            set { _CODTPENTR = value; }
        }
        public int CODTABPRECO
        {
            get { return _CODTABPRECO; }
            set { _CODTABPRECO = value; }
        }
        public int CODPEDIDOWEB
        {
            get { return _CODPEDIDOWEB; }
            set { _CODPEDIDOWEB = value; }
        }
        public DateTime DTBAIXA
        {
            get { return _DTBAIXA; }
            set { _DTBAIXA = value; }
        }
        public DateTime DTENTREGA
        {
            get { return _DTENTREGA; }
            set { _DTENTREGA = value; }
        }
        public bool MODELO
        {
            get { return _MODELO; }
            set { _MODELO = value; }
        }
        public DateTime HRENTREGA
        {
            get { return _HRENTREGA; }
            set { _HRENTREGA = value; }
        }
        public int IDENTREGADOR
        {
            get { return _IDENTREGADOR; }
            set { _IDENTREGADOR = value; }
        }
        public int CODZONA
        {
            get { return _CODZONA; }
            set { _CODZONA = value; }
        }
        public decimal VLRPGTOTXENTREGA 
        {
            get { return _VLRPGTOTXENTREGA; }
            set { _VLRPGTOTXENTREGA = value; }
        }
        public int STATUSMOVIMENTACAO
        {
            get { return _STATUSMOVIMENTACAO; }
            set { _STATUSMOVIMENTACAO = value; }
        }
        public DateTime DTMOVTO
        {
            get { return _DTMOVTO; }
            set { _DTMOVTO = value; }
        }
        public string DESCRICAO_MODELO
        {
            get { return _DESCRICAO_MODELO; }
            set { _DESCRICAO_MODELO = value; }
        }
        public int CODTEMPLATE
        {
            get { return _CODTEMPLATE; }
            set { _CODTEMPLATE = value; }
        }
        public enmTipoDesconto TIPODESCONTO
        {
            get { return _TIPODESCONTO; }
            set { _TIPODESCONTO = value; }
        }
        public bool CONJUNTODIFEREICMS
        {
            get { return _CONJUNTODIFEREICMS; }
            set { _CONJUNTODIFEREICMS = value; }
        }
        public bool CLIENTEPRODRURAL
        {
            get { return _CLIENTEPRODRURAL; }
            set { _CLIENTEPRODRURAL = value; }
        }
        public int BAIXAR_ESTOQUE_BAIXA_PEDIDO
        {
            get { return _BAIXAR_ESTOQUE_BAIXA_PEDIDO; }
            set { _BAIXAR_ESTOQUE_BAIXA_PEDIDO = value; }
        }
        public string VERSAO_MODULO
        {
            get { return _VERSAO_MODULO; }
            set { _VERSAO_MODULO = value; }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Copies each of the 41 fields from tb into this instance through the public setters.
        /// Value types are copied, and strings share references, which is harmless because strings
        /// are immutable. A null tb throws NullReferenceException on the first read, before any
        /// field has changed. A field added to the class needs its own line here, or Assign leaves
        /// its old value in place.
        /// </summary>
        public void Assign(PEDIDO tb)
        {
            // The identifier is copied as well, so afterwards both instances report the same
            // CODPEDIDO.
            this.CODPEDIDO = tb.CODPEDIDO;
            this.DTEMISSAO = tb.DTEMISSAO;
            this.CODCLI = tb.CODCLI;
            this.CODCLI_ANTERIOR = tb.CODCLI_ANTERIOR;
            this.CODCOND = tb.CODCOND;
            this.VLRTOTAL = tb.VLRTOTAL;
            this.PERDESC = tb.PERDESC;
            this.PERACRES = tb.PERACRES;
            this.VLRDESC = tb.VLRDESC;
            this.VLRACRES = tb.VLRACRES;
            this.OBS = tb.OBS;
            this.STATUS = tb.STATUS;
            this.CODUSUARIO = tb.CODUSUARIO;
            this.IMPORTACAO = tb.IMPORTACAO;
            this.NOMECOMPT = tb.NOMECOMPT;
            this.CODFORMA = tb.CODFORMA;
            this.IDPEDPROPORIGEM = tb.IDPEDPROPORIGEM;
            this.VLRPAGO = tb.VLRPAGO;
            this.TROCO = tb.TROCO;
            this.DESC_COMISSAO = tb.DESC_COMISSAO;
            this.IDLANCTELAS = tb.IDLANCTELAS;
            this.HREMISSAO = tb.HREMISSAO;
            this.CODTPENTR = tb.CODTPENTR;
            this.CODTABPRECO = tb.CODTABPRECO;
            this.CODPEDIDOWEB = tb.CODPEDIDOWEB;
            // This overwrites the DateTime.Now that this instance took at construction with tb's
            // value, and DTMOVTO is overwritten the same way.
            this.DTBAIXA = tb.DTBAIXA;
            this.DTENTREGA = tb.DTENTREGA;
            this.MODELO = tb.MODELO;
            this.HRENTREGA = tb.HRENTREGA;
            this.IDENTREGADOR = tb.IDENTREGADOR;
            this.CODZONA = tb.CODZONA;
            this.VLRPGTOTXENTREGA = tb.VLRPGTOTXENTREGA;
            this.STATUSMOVIMENTACAO = tb.STATUSMOVIMENTACAO;
            this.DTMOVTO = tb.DTMOVTO;
            this.DESCRICAO_MODELO = tb.DESCRICAO_MODELO;
            this.CODTEMPLATE = tb.CODTEMPLATE;
            // This is copied like every other field, so an unset enum in tb replaces any value set
            // here with CAPA.
            this.TIPODESCONTO = tb.TIPODESCONTO;
            this.CONJUNTODIFEREICMS = tb.CONJUNTODIFEREICMS;
            this.CLIENTEPRODRURAL = tb.CLIENTEPRODRURAL;
            this.BAIXAR_ESTOQUE_BAIXA_PEDIDO = tb.BAIXAR_ESTOQUE_BAIXA_PEDIDO;
            this.VERSAO_MODULO = tb.VERSAO_MODULO;
        }
        #endregion

    }
}
