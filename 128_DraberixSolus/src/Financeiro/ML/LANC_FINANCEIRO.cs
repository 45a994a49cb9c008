/*
 * Holds one record as a flat set of int, string, DateTime and decimal properties, each backed by a
 * private field with a starting value. The class only stores data. A new instance starts with
 * zeros, empty strings and the current local time in every date. Assign copies every property from
 * another instance into this one, so a caller can refresh an existing object in place instead of
 * replacing the reference to it.
 */
using System;

namespace Draberix.Solus.Financeiro.ML
{
    /// <summary>
    /// Declared internal, so only code in the same assembly can create or read these records,
    /// unlike LANC_RATEIOS and the other public classes beside it.
    /// </summary>
    internal class LANC_FINANCEIRO
    {
        /// <summary>
        /// Every property passes straight through to its backing field below: setters accept any
        /// value, including negatives or null strings, and getters return it unchanged.
        /// </summary>
        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN = value; }
        }

        public int IDREF
        {
            get { return _IDREF; }
            set { _IDREF = value; }
        }

        /// <summary>
        /// Unlike the neighbouring ID properties this one is a string and starts as the empty
        /// string, so comparing it with the int IDs needs a conversion.
        /// </summary>
        public string IDLANCTELAS
        {
            get { return _IDLANCTELAS; }
            set { _IDLANCTELAS = value; }
        }
        public int IDLANCPREVISOES
        {
            get { return _IDLANCPREVISOES; }
            set { _IDLANCPREVISOES = value; }
        }

        public int IDLANCCONTAS
        {
            get { return _IDLANCCONTAS; }
            set { _IDLANCCONTAS = value; }
        }

        public int CODLOJA
        {
            get { return _CODLOJA; }
            set { _CODLOJA = value; }
        }

        public int CODFORN
        {
            get { return _CODFORN; }
            set { _CODFORN = value; }
        }

        public int CODVENDEDOR
        {
            get { return _CODVENDEDOR; }
            set { _CODVENDEDOR = value; }
        }

        public int CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI = value; }
        }

        public int CODOPERACAO
        {
            get { return _CODOPERACAO; }
            set { _CODOPERACAO = value; }
        }

        public int CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA = value; }
        }

        public int NRSEQPARC
        {
            get { return _NRSEQPARC; }
            set { _NRSEQPARC = value; }
        }

        public string NRTITULO
        {
            get { return _NRTITULO; }
            set { _NRTITULO = value; }
        }

        public string HISTORICO
        {
            get { return _HISTORICO; }
            set { _HISTORICO = value; }
        }

        public string TIPOTRANS
        {
            get { return _TIPOTRANS; }
            set { _TIPOTRANS = value; }
        }

        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        /// <summary>
        /// None of the date properties is nullable, so a record with no date set still carries the
        /// moment it was built, and that value looks the same as a date a caller set deliberately.
        /// </summary>
        public DateTime DTENTRADA
        {
            get { return _DTENTRADA; }
            set { _DTENTRADA = value; }
        }

        public DateTime DTEMISSAO
        {
            get { return _DTEMISSAO; }
            set { _DTEMISSAO = value; }
        }

        public DateTime DTVENC_INICIAL
        {
            get { return _DTVENC_INICIAL; }
            set { _DTVENC_INICIAL = value; }
        }

        public DateTime DTVENC
        {
            get { return _DTVENC; }
            set { _DTVENC = value; }
        }

        public DateTime DTPGTO
        {
            get { return _DTPGTO; }
            set { _DTPGTO = value; }
        }

        public DateTime DTCANCEL
        {
            get { return _DTCANCEL; }
            set { _DTCANCEL = value; }
        }

        /// <summary>
        /// No decimal amount or percentage is derived from another: setting VLRPAGO, for example,
        /// leaves VLRRESTANTE as it was, so a caller must set each value it wants changed.
        /// </summary>
        public decimal VLRTITULO
        {
            get { return _VLRTITULO; }
            set { _VLRTITULO = value; }
        }

        public decimal VLRINICIAL
        {
            get { return _VLRINICIAL; }
            set { _VLRINICIAL = value; }
        }

        public decimal VLRPAGO
        {
            get { return _VLRPAGO; }
            set { _VLRPAGO = value; }
        }

        public decimal VLRRESTANTE
        {
            get { return _VLRRESTANTE; }
            set { _VLRRESTANTE = value; }
        }

        public decimal PERJUROS
        {
            get { return _PERJUROS; }
            set { _PERJUROS = value; }
        }

        public decimal VLRJUROS
        {
            get { return _VLRJUROS; }
            set { _VLRJUROS = value; }
        }

        public int CODSIT_TITULO
        {
            get { return _CODSIT_TITULO; }
            set { _CODSIT_TITULO = value; }
        }

        public decimal PERCDESC
        {
            get { return _PERCDESC; }
            set { _PERCDESC = value; }
        }

        public decimal VLRDESC
        {
            get { return _VLRDESC; }
            set { _VLRDESC = value; }
        }

        public decimal PERCACRES
        {
            get { return _PERCACRES; }
            set { _PERCACRES = value; }
        }

        public decimal VLRACRES
        {
            get { return _VLRACRES; }
            set { _VLRACRES = value; }
        }

        /// <summary>
        /// DTALTER and HRALTER are both full DateTime values that default to the construction time,
        /// so each holds a date and a time of day; nothing here keeps only one part.
        /// </summary>
        public DateTime DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        public DateTime HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        public int IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        public int CODADMINISTRADORA
        {
            get { return _CODADMINISTRADORA; }
            set { _CODADMINISTRADORA = value; }
        }

        public int VINC_TIT_PAGAR
        {
            get { return _VINC_TIT_PAGAR; }
            set { _VINC_TIT_PAGAR = value; }
        }

        public string EMITIU_BOLETO
        {
            get { return _EMITIU_BOLETO; }
            set { _EMITIU_BOLETO = value; }
        }

        public int IDREF_FORMA
        {
            get { return _IDREF_FORMA; }
            set { _IDREF_FORMA = value; }
        }

        public decimal VLR_SEMTXADM
        {
            get { return _VLR_SEMTXADM; }
            set { _VLR_SEMTXADM = value; }
        }

        /// <summary>
        /// A new record never has null strings, because every string field starts empty; only a
        /// setter or Assign can put null into them.
        /// </summary>
        int _IDLANCFIN = 0;
        int _IDREF = 0;
        string _IDLANCTELAS = "";
        int _IDLANCPREVISOES = 0;
        int _IDLANCCONTAS = 0;
        int _CODLOJA = 0;
        int _CODFORN = 0;
        int _CODVENDEDOR = 0;
        int _CODCLI = 0;
        int _CODOPERACAO = 0;
        int _CODFORMA = 0;
        int _NRSEQPARC = 0;
        string _NRTITULO = "";
        string _HISTORICO = "";
        string _TIPOTRANS = "";
        string _STATUS = "";
        /// <summary>
        /// Each DateTime initializer reads DateTime.Now on its own, in declaration order and before
        /// the constructor body runs, so the dates on one instance can differ by a few ticks and
        /// are all in local time.
        /// </summary>
        DateTime _DTENTRADA = DateTime.Now;
        DateTime _DTEMISSAO = DateTime.Now;
        DateTime _DTVENC_INICIAL = DateTime.Now;
        DateTime _DTVENC = DateTime.Now;
        DateTime _DTPGTO = DateTime.Now;
        DateTime _DTCANCEL = DateTime.Now;
        decimal _VLRTITULO = 0;
        decimal _VLRINICIAL = 0;
        decimal _VLRPAGO = 0;
        decimal _VLRRESTANTE = 0;
        decimal _PERJUROS = 0;
        decimal _VLRJUROS = 0;
        int _CODSIT_TITULO = 0;
        decimal _PERCDESC = 0;
        decimal _VLRDESC = 0;
        decimal _PERCACRES = 0;
        decimal _VLRACRES = 0;
        DateTime _DTALTER = DateTime.Now;
        DateTime _HRALTER = DateTime.Now;
        int _IDSERVER = 0;
        string _ENVIADO = "";
        int _CODADMINISTRADORA = 0;
        int _VINC_TIT_PAGAR = 0;
        string _EMITIU_BOLETO = "";
        int _IDREF_FORMA = 0;
        decimal _VLR_SEMTXADM = 0;

        /// <summary>
        /// The body is empty; all starting values come from the field initializers above.
        /// </summary>
        public LANC_FINANCEIRO()
        {
        }

        /// <summary>
        /// Overwrites every property of this instance through its setter with the value from tb,
        /// leaving the object's identity unchanged, so existing references see the new values. A
        /// null tb throws NullReferenceException at the first read, before anything is copied.
        /// String values end up shared between the two objects, which is harmless because strings
        /// are immutable. A property added to the class needs its own line here, or Assign will
        /// silently keep this instance's old value for it.
        /// </summary>
        public void Assign(LANC_FINANCEIRO tb)
        {
            this.IDLANCFIN = tb.IDLANCFIN;
            this.IDREF = tb.IDREF;
            this.IDLANCTELAS = tb.IDLANCTELAS;
            this.IDLANCPREVISOES = tb.IDLANCPREVISOES;
            this.IDLANCCONTAS = tb.IDLANCCONTAS;
            this.CODLOJA = tb.CODLOJA;
            this.CODFORN = tb.CODFORN;
            this.CODVENDEDOR = tb.CODVENDEDOR;
            this.CODCLI = tb.CODCLI;
            this.CODOPERACAO = tb.CODOPERACAO;
            this.CODFORMA = tb.CODFORMA;
            this.NRSEQPARC = tb.NRSEQPARC;
            this.NRTITULO = tb.NRTITULO;
            this.HISTORICO = tb.HISTORICO;
            this.TIPOTRANS = tb.TIPOTRANS;
            this.STATUS = tb.STATUS;
            this.DTENTRADA = tb.DTENTRADA;
            this.DTEMISSAO = tb.DTEMISSAO;
            this.DTVENC_INICIAL = tb.DTVENC_INICIAL;
            this.DTVENC = tb.DTVENC;
            this.DTPGTO = tb.DTPGTO;
            this.DTCANCEL = tb.DTCANCEL;
            this.VLRTITULO = tb.VLRTITULO;
            this.VLRINICIAL = tb.VLRINICIAL;
            this.VLRPAGO = tb.VLRPAGO;
            this.VLRRESTANTE = tb.VLRRESTANTE;
            this.PERJUROS = tb.PERJUROS;
            this.VLRJUROS = tb.VLRJUROS;
            this.CODSIT_TITULO = tb.CODSIT_TITULO;
            this.PERCDESC = tb.PERCDESC;
            this.VLRDESC = tb.VLRDESC;
            this.PERCACRES = tb.PERCACRES;
            this.VLRACRES = tb.VLRACRES;
            this.DTALTER = tb.DTALTER;
            this.HRALTER = tb.HRALTER;
            this.IDSERVER = tb.IDSERVER;
            this.ENVIADO = tb.ENVIADO;
            this.CODADMINISTRADORA = tb.CODADMINISTRADORA;
            this.VINC_TIT_PAGAR = tb.VINC_TIT_PAGAR;
            this.EMITIU_BOLETO = tb.EMITIU_BOLETO;
            this.IDREF_FORMA = tb.IDREF_FORMA;
            this.VLR_SEMTXADM = tb.VLR_SEMTXADM;
        }
    }
}
