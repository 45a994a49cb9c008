/*
 * Holds one product record as a flat set of private fields, each exposed by a property whose
 * getter returns the field and whose setter stores the value as given. No setter validates,
 * rounds, converts or updates another field. Keeping related values consistent, such as a numeric
 * code beside a text code or a date beside its time of day, is up to whatever code fills the
 * object. Apart from CODPROD, every value-typed field is nullable, so a new instance starts with
 * every value null except CODPROD at 0. Clone produces a shallow copy that can be changed without
 * touching the source.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// No constructor is declared, so the implicit parameterless one leaves every field at its
    /// default and callers fill the object through the setters, for example with an object
    /// initializer.
    /// </summary>
    public class CDPRODUTOS : ICloneable
    {
        /// <summary>
        /// Stored as text rather than a number, so a value such as "0012" keeps its leading zeros;
        /// nothing trims it or checks its length on the way in or out.
        /// </summary>
        private string _CODBARRA;
        /// <summary>
        /// Nullable so a record can carry no date at all; without the ?, an unset field would read
        /// as DateTime.MinValue instead of null.
        /// </summary>
        private DateTime? _DTCADAST;
        private DateTime? _DTALTER;
        private string _DESCRICAO;
        private string _DESCRNF;
        private string _UNIDADE;
        private string _UNDCOMPRA;
        /// <summary>
        /// decimal keeps fractional quantities exact: 0.1 added ten times gives exactly 1.0, which
        /// double would not guarantee.
        /// </summary>
        private decimal? _QTDEMBAL;
        private decimal? _QTDEMBALCPR;
        private string _CODFABRIC;
        private string _REFERENCIA;
        /// <summary>
        /// The code fields from here down are int?, so an unassigned code reads as null rather than
        /// 0, and a missing value stays distinct from a real code of 0.
        /// </summary>
        private int? _CODGENERO;
        private int? _CODGRUPO;
        private int? _CODSUBGRUPO;
        private int? _CODFAMILIA;
        /// <summary>
        /// _ESTOATU, _ESTOMIN and the later _ESTOIDEAL accept negative values and null alike;
        /// nothing here clamps them to a range or orders them against each other.
        /// </summary>
        private decimal? _ESTOATU;
        private decimal? _ESTOMIN;
        /// <summary>
        /// The four price fields are independent: assigning one never recalculates another, and
        /// _MARGBRUT below is not derived from them either.
        /// </summary>
        private decimal? _PRECOENTR;
        private decimal? _PRECOCUSTO;
        private decimal? _PRECOMED;
        private decimal? _PRECOVEND;
        private int? _CODTRIB;
        private int? _CODALIQ;
        private int? _CODALIQNF;
        private int? _CODCLASIPI;
        private decimal? _PERCICMSCR;
        private decimal? _PERC_CREDICMS;
        private decimal? _PERCREDUC;
        private string _OBS;
        private decimal? _MARGBRUT;
        private decimal? _MARGPARAM;
        private string _CORREDOR;
        private int? _CODSETOR;
        private string _INFOBAL;
        private string _DESCRBAL;
        private int? _VALBALANCA;
        private decimal? _COMISSAO;
        private int? _CODRECEITA;
        private string _PESAVEL;
        /// <summary>
        /// Several fields from here on, such as _PESAVEL and _PROMOCAO, are strings rather than
        /// bool, so the class accepts any text, including null or empty, and imposes no fixed set
        /// of values.
        /// </summary>
        private string _PROMOCAO;
        private string _EMBALAGEM;
        private string _COMPOSICAO;
        private string _PEGAR_PESO;
        private string _ISS;
        private string _COMBUSTIVEL;
        private DateTime? _DTALTERPRECO;
        private DateTime? _DTVALIDPRECO;
        private int? _TERMINAL;
        private string _IMPRIME;
        private int? _CODSETORIMP;
        private string _INATIVO;
        /// <summary>
        /// The only non-nullable int field in the class: a new instance holds 0 here, and 0 cannot
        /// be told apart from a value that was never assigned.
        /// </summary>
        private int _CODPROD;
        /// <summary>
        /// A time of day kept apart from _DTALTER; either can be null on its own, and combining
        /// them is left to callers, e.g. a date at 00:00 plus a TimeSpan of 14:30:00 gives 14:30 on
        /// that date.
        /// </summary>
        private TimeSpan? _HRALTER;
        private int? _IDSERVER;
        private string _ENVIADO;
        private int? _QTDEETIQ;
        private decimal? _ESTOIDEAL;
        private int? _CODIMP_REMOTA;
        private decimal? _LIMITECRED;
        private string _CHECALIMITE;
        private string _PRODAUX;
        private string _PRODGERAAUX;
        /// <summary>
        /// The three _TMP_ values sit beside the price and margin fields but are stored separately;
        /// no code here copies between them.
        /// </summary>
        private decimal? _TMP_CUSTO;
        private decimal? _TMP_MARGEM;
        private decimal? _TMP_VENDA;
        /// <summary>
        /// Paired with _DTALTERPRECO the same way _HRALTER is paired with _DTALTER; the two
        /// nullable halves are set and read independently.
        /// </summary>
        private TimeSpan? _HRALTERPRECO;
        private int? _GARANTIA_QTDE;
        private string _GARANTIA_PERIODO;
        private decimal? _PESO_LIQUIDO;
        private decimal? _PESO_BRUTO;
        private decimal? _DIMENSAO_LARGURA;
        private decimal? _DIMENSAO_ALTURA;
        private decimal? _DIMENSAO_PROFUND;
        private string _DIMENSAO_TIPOMEDIDA;
        private string _DESCRICAO_TECNICA;
        private string _CELULAR;
        private string _RECEITA;
        private int? _CODTIPOPRODUTO;
        private decimal? _PERCTAXA_SERV;
        private string _USAPDA;
        private string _PUBLICAWEB;
        private string _DESTAQUEVITRINE;
        private decimal? _VALORWEB;
        private int? _IDCDTIPOCOFINS;
        private int? _IDCDTIPOPIS;
        private decimal? _MARGBRUTWEB;
        private string _CODLOJA;
        private string _GRADE;
        private int? _CODCFOP;
        private int? _CODSIMILAR;
        private string _CODGRUPOFISCAL;
        private decimal? _PERCALIQSUBTRIB;
        private string _TIPOSUBTRIB;
        private string _PEDE_NRSERIE;
        private string _PEDE_RECEITA;
        private int? _CODALIQECF;
        /// <summary>
        /// _CODNCM and _IDNCM here and the string _NCM further down are three separate fields;
        /// setting any one leaves the other two as they were.
        /// </summary>
        private int? _CODNCM;
        private decimal? _PERCALIQSUBTRIBNF;
        private string _EXIGE_IDENTIFICACAOCLI;
        /// <summary>
        /// Lower-case names such as _esto2212 and _descrtemp are exposed through properties with
        /// the same lower-case spelling. C# matches member names case-sensitively, so anything that
        /// binds by name must use this exact case.
        /// </summary>
        private decimal? _esto2212;
        private int? _IDNCM;
        private string _CODTESTE;
        private int? _CODTESTE1;
        private string _SEPARA_UNIDADES;
        private string _INFORMA_QTDE_FEC_CEGO;
        private string _descrtemp;
        private int? _IDTIPOFECHAMENTO;
        private int? _PONTOS;
        private int? _CODPROMO;
        private int? _CODTRIBSN;
        /// <summary>
        /// The int? fields _CODCSTPIS and _CODCSTCOFINS, with their _ENTRADA forms, sit beside the
        /// string fields _CST_PIS_SAIDA, _CST_COFINS_SAIDA and their _ENTRADA forms. Nothing
        /// converts between the int and string forms, so each must be set on its own.
        /// </summary>
        private int? _CODCSTPIS;
        private int? _CODCSTCOFINS;
        private string _COD_NAT_BC_CRED_COFINS;
        private string _COD_NAT_BC_CRED_PIS;
        private string _COD_TIPO_CREDITO_COFINS;
        private string _COD_TIPO_CREDITO_PIS;
        private string _EX_IPI;
        /// <summary>
        /// _NAT_RECEITA_COFINS and _NAT_RECEITA_PIS are distinct from _NAT_REC_COFINS and
        /// _NAT_REC_PIS at the end of the list; all four are plain strings with separate
        /// properties.
        /// </summary>
        private string _NAT_RECEITA_COFINS;
        private string _NAT_RECEITA_PIS;
        private decimal? _PERCCOFINS;
        private decimal? _PERCPIS;
        private int? _CODCFOP_ENTRADA;
        private int? _CODCSTPIS_ENTRADA;
        private int? _CODCSTCOFINS_ENTRADA;
        private decimal? _PERCICMS;
        private string _NCM;
        private string _PERMFRACIONAR;
        private decimal? _PERCPIS_ENTRADA;
        private decimal? _PERCCOFINS_ENTRADA;
        private string _GRUPO;
        private string _SITTRIB;
        private string _SITTRIBSN;
        private string _CODPLANOCONTAS;
        private string _NAT_REC_COFINS;
        private string _NAT_REC_PIS;
        private string _CST_PIS_ENTRADA;
        private string _CST_PIS_SAIDA;
        private string _CST_COFINS_ENTRADA;
        private string _CST_COFINS_SAIDA;

        /// <summary>
        /// Every property follows this pattern: the getter returns the backing field and the setter
        /// overwrites it with no side effect, so reading right after writing returns exactly the
        /// value written, null included.
        /// </summary>
        public string CODBARRA
        {
            get { return this._CODBARRA; }
            set { this._CODBARRA = value; }
        }
        public DateTime? DTCADAST
        {
            get { return this._DTCADAST; }
            set { this._DTCADAST = value; }
        }
        public DateTime? DTALTER
        {
            get { return this._DTALTER; }
            set { this._DTALTER = value; }
        }
        public string DESCRICAO
        {
            get { return this._DESCRICAO; }
            set { this._DESCRICAO = value; }
        }
        public string DESCRNF
        {
            get { return this._DESCRNF; }
            set { this._DESCRNF = value; }
        }
        public string UNIDADE
        {
            get { return this._UNIDADE; }
            set { this._UNIDADE = value; }
        }
        public string UNDCOMPRA
        {
            get { return this._UNDCOMPRA; }
            set { this._UNDCOMPRA = value; }
        }
        /// <summary>
        /// Not guarded against 0 or null, so code that divides by this value must check both
        /// itself: decimal division by zero throws DivideByZeroException, and a null operand makes
        /// lifted arithmetic return null.
        /// </summary>
        public decimal? QTDEMBAL
        {
            get { return this._QTDEMBAL; }
            set { this._QTDEMBAL = value; }
        }
        public decimal? QTDEMBALCPR
        {
            get { return this._QTDEMBALCPR; }
            set { this._QTDEMBALCPR = value; }
        }
        public string CODFABRIC
        {
            get { return this._CODFABRIC; }
            set { this._CODFABRIC = value; }
        }
        public string REFERENCIA
        {
            get { return this._REFERENCIA; }
            set { this._REFERENCIA = value; }
        }
        public int? CODGENERO
        {
            get { return this._CODGENERO; }
            set { this._CODGENERO = value; }
        }
        public int? CODGRUPO
        {
            get { return this._CODGRUPO; }
            set { this._CODGRUPO = value; }
        }
        public int? CODSUBGRUPO
        {
            get { return this._CODSUBGRUPO; }
            set { this._CODSUBGRUPO = value; }
        }
        public int? CODFAMILIA
        {
            get { return this._CODFAMILIA; }
            set { this._CODFAMILIA = value; }
        }
        /// <summary>
        /// Reading .Value when the field is null throws InvalidOperationException;
        /// GetValueOrDefault() returns 0 instead, treating a missing value as zero.
        /// </summary>
        public decimal? ESTOATU
        {
            get { return this._ESTOATU; }
            set { this._ESTOATU = value; }
        }
        public decimal? ESTOMIN
        {
            get { return this._ESTOMIN; }
            set { this._ESTOMIN = value; }
        }
        public decimal? PRECOENTR
        {
            get { return this._PRECOENTR; }
            set { this._PRECOENTR = value; }
        }
        public decimal? PRECOCUSTO
        {
            get { return this._PRECOCUSTO; }
            set { this._PRECOCUSTO = value; }
        }
        public decimal? PRECOMED
        {
            get { return this._PRECOMED; }
            set { this._PRECOMED = value; }
        }
        /// <summary>
        /// Assigning here leaves MARGBRUT, PRECOCUSTO, DTALTERPRECO and HRALTERPRECO unchanged;
        /// none of them is recomputed from this value.
        /// </summary>
        public decimal? PRECOVEND
        {
            get { return this._PRECOVEND; }
            set { this._PRECOVEND = value; }
        }
        public int? CODTRIB
        {
            get { return this._CODTRIB; }
            set { this._CODTRIB = value; }
        }
        public int? CODALIQ
        {
            get { return this._CODALIQ; }
            set { this._CODALIQ = value; }
        }
        public int? CODALIQNF
        {
            get { return this._CODALIQNF; }
            set { this._CODALIQNF = value; }
        }
        public int? CODCLASIPI
        {
            get { return this._CODCLASIPI; }
            set { this._CODCLASIPI = value; }
        }
        public decimal? PERCICMSCR
        {
            get { return this._PERCICMSCR; }
            set { this._PERCICMSCR = value; }
        }
        public decimal? PERC_CREDICMS
        {
            get { return this._PERC_CREDICMS; }
            set { this._PERC_CREDICMS = value; }
        }
        public decimal? PERCREDUC
        {
            get { return this._PERCREDUC; }
            set { this._PERCREDUC = value; }
        }
        public string OBS
        {
            get { return this._OBS; }
            set { this._OBS = value; }
        }
        /// <summary>
        /// Returns only what was last stored; it is never computed from the price properties when
        /// read.
        /// </summary>
        public decimal? MARGBRUT
        {
            get { return this._MARGBRUT; }
            set { this._MARGBRUT = value; }
        }
        public decimal? MARGPARAM
        {
            get { return this._MARGPARAM; }
            set { this._MARGPARAM = value; }
        }
        public string CORREDOR
        {
            get { return this._CORREDOR; }
            set { this._CORREDOR = value; }
        }
        public int? CODSETOR
        {
            get { return this._CODSETOR; }
            set { this._CODSETOR = value; }
        }
        public string INFOBAL
        {
            get { return this._INFOBAL; }
            set { this._INFOBAL = value; }
        }
        public string DESCRBAL
        {
            get { return this._DESCRBAL; }
            set { this._DESCRBAL = value; }
        }
        public int? VALBALANCA
        {
            get { return this._VALBALANCA; }
            set { this._VALBALANCA = value; }
        }
        public decimal? COMISSAO
        {
            get { return this._COMISSAO; }
            set { this._COMISSAO = value; }
        }
        public int? CODRECEITA
        {
            get { return this._CODRECEITA; }
            set { this._CODRECEITA = value; }
        }
        /// <summary>
        /// Any string is accepted, including null and empty, and the default string equality
        /// callers use to test it is case-sensitive, so "S" and "s" compare as different.
        /// </summary>
        public string PESAVEL
        {
            get { return this._PESAVEL; }
            set { this._PESAVEL = value; }
        }
        public string PROMOCAO
        {
            get { return this._PROMOCAO; }
            set { this._PROMOCAO = value; }
        }
        public string EMBALAGEM
        {
            get { return this._EMBALAGEM; }
            set { this._EMBALAGEM = value; }
        }
        public string COMPOSICAO
        {
            get { return this._COMPOSICAO; }
            set { this._COMPOSICAO = value; }
        }
        public string PEGAR_PESO
        {
            get { return this._PEGAR_PESO; }
            set { this._PEGAR_PESO = value; }
        }
        public string ISS
        {
            get { return this._ISS; }
            set { this._ISS = value; }
        }
        public string COMBUSTIVEL
        {
            get { return this._COMBUSTIVEL; }
            set { this._COMBUSTIVEL = value; }
        }
        public DateTime? DTALTERPRECO
        {
            get { return this._DTALTERPRECO; }
            set { this._DTALTERPRECO = value; }
        }
        public DateTime? DTVALIDPRECO
        {
            get { return this._DTVALIDPRECO; }
            set { this._DTVALIDPRECO = value; }
        }
        public int? TERMINAL
        {
            get { return this._TERMINAL; }
            set { this._TERMINAL = value; }
        }
        public string IMPRIME
        {
            get { return this._IMPRIME; }
            set { this._IMPRIME = value; }
        }
        public int? CODSETORIMP
        {
            get { return this._CODSETORIMP; }
            set { this._CODSETORIMP = value; }
        }
        /// <summary>
        /// A string rather than bool: null and an empty string are different values to ==, so each
        /// caller testing this property decides how both are treated.
        /// </summary>
        public string INATIVO
        {
            get { return this._INATIVO; }
            set { this._INATIVO = value; }
        }
        /// <summary>
        /// Because this is int rather than int?, it takes an int directly, but a nullable source
        /// needs .Value or a cast, which throws if that source is null.
        /// </summary>
        public int CODPROD
        {
            get { return this._CODPROD; }
            set { this._CODPROD = value; }
        }
        /// <summary>
        /// No check keeps this within one day, so a span of 24 hours or more, or a negative span,
        /// is stored and returned as given.
        /// </summary>
        public TimeSpan? HRALTER
        {
            get { return this._HRALTER; }
            set { this._HRALTER = value; }
        }
        public int? IDSERVER
        {
            get { return this._IDSERVER; }
            set { this._IDSERVER = value; }
        }
        public string ENVIADO
        {
            get { return this._ENVIADO; }
            set { this._ENVIADO = value; }
        }
        public int? QTDEETIQ
        {
            get { return this._QTDEETIQ; }
            set { this._QTDEETIQ = value; }
        }
        public decimal? ESTOIDEAL
        {
            get { return this._ESTOIDEAL; }
            set { this._ESTOIDEAL = value; }
        }
        public int? CODIMP_REMOTA
        {
            get { return this._CODIMP_REMOTA; }
            set { this._CODIMP_REMOTA = value; }
        }
        public decimal? LIMITECRED
        {
            get { return this._LIMITECRED; }
            set { this._LIMITECRED = value; }
        }
        public string CHECALIMITE
        {
            get { return this._CHECALIMITE; }
            set { this._CHECALIMITE = value; }
        }
        public string PRODAUX
        {
            get { return this._PRODAUX; }
            set { this._PRODAUX = value; }
        }
        public string PRODGERAAUX
        {
            get { return this._PRODGERAAUX; }
            set { this._PRODGERAAUX = value; }
        }
        public decimal? TMP_CUSTO
        {
            get { return this._TMP_CUSTO; }
            set { this._TMP_CUSTO = value; }
        }
        public decimal? TMP_MARGEM
        {
            get { return this._TMP_MARGEM; }
            set { this._TMP_MARGEM = value; }
        }
        public decimal? TMP_VENDA
        {
            get { return this._TMP_VENDA; }
            set { this._TMP_VENDA = value; }
        }
        public TimeSpan? HRALTERPRECO
        {
            get { return this._HRALTERPRECO; }
            set { this._HRALTERPRECO = value; }
        }
        /// <summary>
        /// A count kept apart from GARANTIA_PERIODO, which is a string; nothing here validates or
        /// combines the two.
        /// </summary>
        public int? GARANTIA_QTDE
        {
            get { return this._GARANTIA_QTDE; }
            set { this._GARANTIA_QTDE = value; }
        }
        public string GARANTIA_PERIODO
        {
            get { return this._GARANTIA_PERIODO; }
            set { this._GARANTIA_PERIODO = value; }
        }
        public decimal? PESO_LIQUIDO
        {
            get { return this._PESO_LIQUIDO; }
            set { this._PESO_LIQUIDO = value; }
        }
        public decimal? PESO_BRUTO
        {
            get { return this._PESO_BRUTO; }
            set { this._PESO_BRUTO = value; }
        }
        /// <summary>
        /// The three DIMENSAO_ decimal? values are independent and unvalidated. A missing one stays
        /// null rather than 0, so multiplying them, for example for a volume, yields null if any
        /// one is null.
        /// </summary>
        public decimal? DIMENSAO_LARGURA
        {
            get { return this._DIMENSAO_LARGURA; }
            set { this._DIMENSAO_LARGURA = value; }
        }
        public decimal? DIMENSAO_ALTURA
        {
            get { return this._DIMENSAO_ALTURA; }
            set { this._DIMENSAO_ALTURA = value; }
        }
        public decimal? DIMENSAO_PROFUND
        {
            get { return this._DIMENSAO_PROFUND; }
            set { this._DIMENSAO_PROFUND = value; }
        }
        public string DIMENSAO_TIPOMEDIDA
        {
            get { return this._DIMENSAO_TIPOMEDIDA; }
            set { this._DIMENSAO_TIPOMEDIDA = value; }
        }
        public string DESCRICAO_TECNICA
        {
            get { return this._DESCRICAO_TECNICA; }
            set { this._DESCRICAO_TECNICA = value; }
        }
        public string CELULAR
        {
            get { return this._CELULAR; }
            set { this._CELULAR = value; }
        }
        public string RECEITA
        {
            get { return this._RECEITA; }
            set { this._RECEITA = value; }
        }
        public int? CODTIPOPRODUTO
        {
            get { return this._CODTIPOPRODUTO; }
            set { this._CODTIPOPRODUTO = value; }
        }
        public decimal? PERCTAXA_SERV
        {
            get { return this._PERCTAXA_SERV; }
            set { this._PERCTAXA_SERV = value; }
        }
        public string USAPDA
        {
            get { return this._USAPDA; }
            set { this._USAPDA = value; }
        }
        public string PUBLICAWEB
        {
            get { return this._PUBLICAWEB; }
            set { this._PUBLICAWEB = value; }
        }
        public string DESTAQUEVITRINE
        {
            get { return this._DESTAQUEVITRINE; }
            set { this._DESTAQUEVITRINE = value; }
        }
        public decimal? VALORWEB
        {
            get { return this._VALORWEB; }
            set { this._VALORWEB = value; }
        }
        public int? IDCDTIPOCOFINS
        {
            get { return this._IDCDTIPOCOFINS; }
            set { this._IDCDTIPOCOFINS = value; }
        }
        public int? IDCDTIPOPIS
        {
            get { return this._IDCDTIPOPIS; }
            set { this._IDCDTIPOPIS = value; }
        }
        public decimal? MARGBRUTWEB
        {
            get { return this._MARGBRUTWEB; }
            set { this._MARGBRUTWEB = value; }
        }
        public string CODLOJA
        {
            get { return this._CODLOJA; }
            set { this._CODLOJA = value; }
        }
        public string GRADE
        {
            get { return this._GRADE; }
            set { this._GRADE = value; }
        }
        /// <summary>
        /// Separate from CODCFOP_ENTRADA further down; each stays null until assigned, and setting
        /// one does not fill the other.
        /// </summary>
        public int? CODCFOP
        {
            get { return this._CODCFOP; }
            set { this._CODCFOP = value; }
        }
        public int? CODSIMILAR
        {
            get { return this._CODSIMILAR; }
            set { this._CODSIMILAR = value; }
        }
        public string CODGRUPOFISCAL
        {
            get { return this._CODGRUPOFISCAL; }
            set { this._CODGRUPOFISCAL = value; }
        }
        /// <summary>
        /// The PERC properties store any decimal, so whether a rate is held as 18 or as 0.18 is
        /// fixed only by the code that writes and reads it; no conversion happens here.
        /// </summary>
        public decimal? PERCALIQSUBTRIB
        {
            get { return this._PERCALIQSUBTRIB; }
            set { this._PERCALIQSUBTRIB = value; }
        }
        public string TIPOSUBTRIB
        {
            get { return this._TIPOSUBTRIB; }
            set { this._TIPOSUBTRIB = value; }
        }
        public string PEDE_NRSERIE
        {
            get { return this._PEDE_NRSERIE; }
            set { this._PEDE_NRSERIE = value; }
        }
        public string PEDE_RECEITA
        {
            get { return this._PEDE_RECEITA; }
            set { this._PEDE_RECEITA = value; }
        }
        public int? CODALIQECF
        {
            get { return this._CODALIQECF; }
            set { this._CODALIQECF = value; }
        }
        public int? CODNCM
        {
            get { return this._CODNCM; }
            set { this._CODNCM = value; }
        }
        public decimal? PERCALIQSUBTRIBNF
        {
            get { return this._PERCALIQSUBTRIBNF; }
            set { this._PERCALIQSUBTRIBNF = value; }
        }
        public string EXIGE_IDENTIFICACAOCLI
        {
            get { return this._EXIGE_IDENTIFICACAOCLI; }
            set { this._EXIGE_IDENTIFICACAOCLI = value; }
        }
        public decimal? esto2212
        {
            get { return this._esto2212; }
            set { this._esto2212 = value; }
        }
        public int? IDNCM
        {
            get { return this._IDNCM; }
            set { this._IDNCM = value; }
        }
        public string CODTESTE
        {
            get { return this._CODTESTE; }
            set { this._CODTESTE = value; }
        }
        public int? CODTESTE1
        {
            get { return this._CODTESTE1; }
            set { this._CODTESTE1 = value; }
        }
        public string SEPARA_UNIDADES
        {
            get { return this._SEPARA_UNIDADES; }
            set { this._SEPARA_UNIDADES = value; }
        }
        public string INFORMA_QTDE_FEC_CEGO
        {
            get { return this._INFORMA_QTDE_FEC_CEGO; }
            set { this._INFORMA_QTDE_FEC_CEGO = value; }
        }
        public string descrtemp
        {
            get { return this._descrtemp; }
            set { this._descrtemp = value; }
        }
        public int? IDTIPOFECHAMENTO
        {
            get { return this._IDTIPOFECHAMENTO; }
            set { this._IDTIPOFECHAMENTO = value; }
        }
        public int? PONTOS
        {
            get { return this._PONTOS; }
            set { this._PONTOS = value; }
        }
        public int? CODPROMO
        {
            get { return this._CODPROMO; }
            set { this._CODPROMO = value; }
        }
        public int? CODTRIBSN
        {
            get { return this._CODTRIBSN; }
            set { this._CODTRIBSN = value; }
        }
        public int? CODCSTPIS
        {
            get { return this._CODCSTPIS; }
            set { this._CODCSTPIS = value; }
        }
        public int? CODCSTCOFINS
        {
            get { return this._CODCSTCOFINS; }
            set { this._CODCSTCOFINS = value; }
        }
        public string COD_NAT_BC_CRED_COFINS
        {
            get { return this._COD_NAT_BC_CRED_COFINS; }
            set { this._COD_NAT_BC_CRED_COFINS = value; }
        }
        public string COD_NAT_BC_CRED_PIS
        {
            get { return this._COD_NAT_BC_CRED_PIS; }
            set { this._COD_NAT_BC_CRED_PIS = value; }
        }
        public string COD_TIPO_CREDITO_COFINS
        {
            get { return this._COD_TIPO_CREDITO_COFINS; }
            set { this._COD_TIPO_CREDITO_COFINS = value; }
        }
        public string COD_TIPO_CREDITO_PIS
        {
            get { return this._COD_TIPO_CREDITO_PIS; }
            set { this._COD_TIPO_CREDITO_PIS = value; }
        }
        public string EX_IPI
        {
            get { return this._EX_IPI; }
            set { this._EX_IPI = value; }
        }
        public string NAT_RECEITA_COFINS
        {
            get { return this._NAT_RECEITA_COFINS; }
            set { this._NAT_RECEITA_COFINS = value; }
        }
        public string NAT_RECEITA_PIS
        {
            get { return this._NAT_RECEITA_PIS; }
            set { this._NAT_RECEITA_PIS = value; }
        }
        public decimal? PERCCOFINS
        {
            get { return this._PERCCOFINS; }
            set { this._PERCCOFINS = value; }
        }
        public decimal? PERCPIS
        {
            get { return this._PERCPIS; }
            set { this._PERCPIS = value; }
        }
        public int? CODCFOP_ENTRADA
        {
            get { return this._CODCFOP_ENTRADA; }
            set { this._CODCFOP_ENTRADA = value; }
        }
        public int? CODCSTPIS_ENTRADA
        {
            get { return this._CODCSTPIS_ENTRADA; }
            set { this._CODCSTPIS_ENTRADA = value; }
        }
        public int? CODCSTCOFINS_ENTRADA
        {
            get { return this._CODCSTCOFINS_ENTRADA; }
            set { this._CODCSTCOFINS_ENTRADA = value; }
        }
        public decimal? PERCICMS
        {
            get { return this._PERCICMS; }
            set { this._PERCICMS = value; }
        }
        /// <summary>
        /// Text form kept apart from the int? CODNCM and IDNCM; a value such as "0123" keeps its
        /// leading zero here, which an int would drop.
        /// </summary>
        public string NCM
        {
            get { return this._NCM; }
            set { this._NCM = value; }
        }
        public string PERMFRACIONAR
        {
            get { return this._PERMFRACIONAR; }
            set { this._PERMFRACIONAR = value; }
        }
        public decimal? PERCPIS_ENTRADA
        {
            get { return this._PERCPIS_ENTRADA; }
            set { this._PERCPIS_ENTRADA = value; }
        }
        public decimal? PERCCOFINS_ENTRADA
        {
            get { return this._PERCCOFINS_ENTRADA; }
            set { this._PERCCOFINS_ENTRADA = value; }
        }
        public string GRUPO
        {
            get { return this._GRUPO; }
            set { this._GRUPO = value; }
        }
        public string SITTRIB
        {
            get { return this._SITTRIB; }
            set { this._SITTRIB = value; }
        }
        public string SITTRIBSN
        {
            get { return this._SITTRIBSN; }
            set { this._SITTRIBSN = value; }
        }
        public string CODPLANOCONTAS
        {
            get { return this._CODPLANOCONTAS; }
            set { this._CODPLANOCONTAS = value; }
        }

        /// <summary>
        /// MemberwiseClone copies every field. The nullable value-type fields get their own copies,
        /// and the strings are shared but cannot be changed in place, so setting a property on the
        /// clone never changes the original. For example, setting clone.PRECOVEND = 10 leaves the
        /// source's PRECOVEND as it was. The result is typed object, so callers cast it, as in
        /// (CDPRODUTOS)p.Clone(). A field of a mutable reference type would be shared by both
        /// copies.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Separate from NAT_RECEITA_COFINS above; the two properties read and write different
        /// fields.
        /// </summary>
        public string NAT_REC_COFINS
        {
            get { return this._NAT_REC_COFINS; }
            set { this._NAT_REC_COFINS = value; }
        }

        public string NAT_REC_PIS
        {
            get { return this._NAT_REC_PIS; }
            set { this._NAT_REC_PIS = value; }
        }

        /// <summary>
        /// Text code kept beside the int? CODCSTPIS_ENTRADA. Storing "01" here keeps the leading
        /// zero while the int form would hold 1, so compare the two only after converting one into
        /// the other's form.
        /// </summary>
        public string CST_PIS_ENTRADA
        {
            get { return this._CST_PIS_ENTRADA; }
            set { this._CST_PIS_ENTRADA = value; }
        }

        /// <summary>
        /// Paired the same way with the int? CODCSTPIS; neither setter updates the other.
        /// </summary>
        public string CST_PIS_SAIDA
        {
            get { return this._CST_PIS_SAIDA; }
            set { this._CST_PIS_SAIDA = value; }
        }

        /// <summary>
        /// Same arrangement for COFINS: this string and the int? CODCSTCOFINS_ENTRADA are stored
        /// and set independently.
        /// </summary>
        public string CST_COFINS_ENTRADA
        {
            get { return this._CST_COFINS_ENTRADA; }
            set { this._CST_COFINS_ENTRADA = value; }
        }

        /// <summary>
        /// Kept apart from the int? CODCSTCOFINS in the same way; a caller changing one must set
        /// the other itself.
        /// </summary>
        public string CST_COFINS_SAIDA
        {
            get { return this._CST_COFINS_SAIDA; }
            set { this._CST_COFINS_SAIDA = value; }
        }
    }
}
