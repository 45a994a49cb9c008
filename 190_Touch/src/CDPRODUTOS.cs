/*
 * Holds one record of 91 values (strings, integers, decimals and DateTime stamps) in private
 * fields, each exposed through a get/set property that does nothing but read or write its field. A
 * new instance starts with its strings empty, its numbers zero and its DateTime values set to the
 * moment their initializers ran. Assign overwrites each property of this instance with the
 * matching value from another instance, so callers can refresh an existing object in place and
 * keep its reference. After Assign, the two objects share only string references, and strings
 * cannot be changed in place.
 */
using System;

/// <summary>
/// Fields and properties pair one to one, and Assign holds one line per pair. A property added to
/// this class is left untouched by Assign until its own copy line is added there too.
/// </summary>
public class CDPRODUTOS
{
    /// <summary>
    /// String fields start as "", so a fresh object gives readers an empty string rather than null.
    /// A setter given null stores null, so that guarantee lasts only until the first assignment of
    /// each property.
    /// </summary>
    private string _CODBARRA = "";
    /// <summary>
    /// DateTime.Now is read separately for each DateTime field while the object is built. The
    /// starting values of DTCADAST, DTALTER and the other stamps may therefore differ by a few
    /// ticks, so comparing them for equality does not show whether a record is untouched.
    /// </summary>
    private DateTime _DTCADAST = DateTime.Now;
    private DateTime _DTALTER = DateTime.Now;
    private string _DESCRICAO = "";
    private string _DESCRNF = "";
    private string _UNIDADE = "";
    private string _UNDCOMPRA = "";
    /// <summary>
    /// Decimal fields have no initializer and take the type default 0m. This matches the int fields
    /// that have no "= 0" (_IDSERVER, _CODIMP_REMOTA, _GARANTIA_QTDE), which start at 0 exactly
    /// like those written with it.
    /// </summary>
    private decimal _QTDEMBAL;
    private decimal _QTDEMBALCPR;
    private string _CODFABRIC = "";
    private string _REFERENCIA = "";
    /// <summary>
    /// Int fields accept any Int32, zero and negatives included. Nothing in the class tells a 0
    /// left from construction apart from a 0 that was set on purpose.
    /// </summary>
    private int _CODGENERO = 0;
    private int _CODGRUPO = 0;
    private int _CODSUBGRUPO = 0;
    private int _CODFAMILIA = 0;
    private decimal _ESTOATU;
    private decimal _ESTOMIN;
    private decimal _PRECOENTR;
    private decimal _PRECOCUSTO;
    private decimal _PRECOMED;
    private decimal _PRECOVEND;
    private int _CODTRIB = 0;
    private int _CODALIQ = 0;
    private int _CODALIQNF = 0;
    private int _CODCLASIPI = 0;
    private decimal _PERCICMSCR;
    private decimal _PERC_CREDICMS;
    private decimal _PERCREDUC;
    private string _OBS = "";
    private decimal _MARGBRUT;
    private decimal _MARGPARAM;
    private string _CORREDOR = "";
    private int _CODSETOR = 0;
    private string _INFOBAL = "";
    private string _DESCRBAL = "";
    /// <summary>
    /// Although this value sits among string fields that have related names, it is an int, so it
    /// holds a number only and never text or an empty string.
    /// </summary>
    private int _VALBALANCA = 0;
    private decimal _COMISSAO;
    private int _CODRECEITA = 0;
    private string _PESAVEL = "";
    private string _APLICAPIS = "";
    private string _APLICCOFINS = "";
    private string _PROMOCAO = "";
    private string _EMBALAGEM = "";
    private string _COMPOSICAO = "";
    private string _PEGAR_PESO = "";
    private string _ISS = "";
    private string _COMBUSTIVEL = "";
    /// <summary>
    /// Values taken from DateTime.Now carry DateTimeKind.Local. A value assigned later keeps
    /// whatever Kind it arrived with, and Assign copies that Kind unchanged.
    /// </summary>
    private DateTime _DTALTERPRECO = DateTime.Now;
    private DateTime _DTVALIDPRECO = DateTime.Now;
    private int _TERMINAL = 0;
    private string _IMPRIME = "";
    private string _INATIVO = "";
    private int _CODPROD = 0;
    private DateTime _HRALTER = DateTime.Now;
    private int _IDSERVER;
    private string _ENVIADO = "";
    /// <summary>
    /// Only the declared type limits this value; nothing here stops it from being negative.
    /// </summary>
    private int _QTDEETIQ = 0;
    private decimal _ESTOIDEAL;
    private int _CODIMP_REMOTA;
    private decimal _LIMITECRED;
    private string _CHECALIMITE = "";
    private string _PRODAUX = "";
    private string _PRODGERAAUX = "";
    private DateTime _HRALTERPRECO = DateTime.Now;
    private int _GARANTIA_QTDE;
    private string _GARANTIA_PERIODO = "";
    private decimal _PESO_LIQUIDO;
    private decimal _PESO_BRUTO;
    private decimal _DIMENSAO_LARGURA;
    private decimal _DIMENSAO_ALTURA;
    private decimal _DIMENSAO_PROFUND;
    private string _DIMENSAO_TIPOMEDIDA = "";
    private string _DESCRICAO_TECNICA = "";
    private string _CELULAR = "";
    private string _RECEITA = "";
    /// <summary>
    /// Code values like this are stored as given, with no check that they match any known entry.
    /// </summary>
    private int _CODTIPOPRODUTO = 0;
    private decimal _PERCTAXA_SERV;
    private string _USAPDA = "";
    private string _PUBLICAWEB = "";
    private string _DESTAQUEVITRINE = "";
    private decimal _VALORWEB;
    private int _IDCDTIPOCOFINS = 0;
    private int _IDCDTIPOPIS = 0;
    private decimal _MARGBRUTWEB;
    private string _CODLOJA = "";
    private string _GRADE = "";
    private int _CODCFOP = 0;
    private int _CODSIMILAR = 0;
    /// <summary>
    /// Unlike the int code fields above, this one is a string, so leading zeros and non-digit
    /// characters are kept exactly as set.
    /// </summary>
    private string _CODGRUPOFISCAL = "";
    private decimal _PERCALIQSUBTRIB;
    private string _TIPOSUBTRIB = "";

    /// <summary>
    /// Each property below reads or writes its backing field directly, with no validation,
    /// trimming, rounding, change notification or locking. Two threads writing to the same instance
    /// are not coordinated by anything in this class.
    /// </summary>
    public string CODBARRA
    {
        get { return _CODBARRA; }
        set { _CODBARRA = value; }
    }

    public DateTime DTCADAST
    {
        get { return _DTCADAST; }
        set { _DTCADAST = value; }
    }

    public DateTime DTALTER
    {
        get { return _DTALTER; }
        set { _DTALTER = value; }
    }

    public string DESCRICAO
    {
        get { return _DESCRICAO; }
        set { _DESCRICAO = value; }
    }

    public string DESCRNF
    {
        get { return _DESCRNF; }
        set { _DESCRNF = value; }
    }

    public string UNIDADE
    {
        get { return _UNIDADE; }
        set { _UNIDADE = value; }
    }

    public string UNDCOMPRA
    {
        get { return _UNDCOMPRA; }
        set { _UNDCOMPRA = value; }
    }

    /// <summary>
    /// A decimal keeps its scale when it is stored and copied, so 1.50m set here reads back as
    /// 1.50m and not 1.5m. Formatting done later may show that difference.
    /// </summary>
    public decimal QTDEMBAL
    {
        get { return _QTDEMBAL; }
        set { _QTDEMBAL = value; }
    }

    public decimal QTDEMBALCPR
    {
        get { return _QTDEMBALCPR; }
        set { _QTDEMBALCPR = value; }
    }

    public string CODFABRIC
    {
        get { return _CODFABRIC; }
        set { _CODFABRIC = value; }
    }

    public string REFERENCIA
    {
        get { return _REFERENCIA; }
        set { _REFERENCIA = value; }
    }

    public int CODGENERO
    {
        get { return _CODGENERO; }
        set { _CODGENERO = value; }
    }

    public int CODGRUPO
    {
        get { return _CODGRUPO; }
        set { _CODGRUPO = value; }
    }

    public int CODSUBGRUPO
    {
        get { return _CODSUBGRUPO; }
        set { _CODSUBGRUPO = value; }
    }

    public int CODFAMILIA
    {
        get { return _CODFAMILIA; }
        set { _CODFAMILIA = value; }
    }

    /// <summary>
    /// Nothing here rejects negative or fractional amounts; a value of -3.5m is stored and returned
    /// as is.
    /// </summary>
    public decimal ESTOATU
    {
        get { return _ESTOATU; }
        set { _ESTOATU = value; }
    }

    public decimal ESTOMIN
    {
        get { return _ESTOMIN; }
        set { _ESTOMIN = value; }
    }

    public decimal PRECOENTR
    {
        get { return _PRECOENTR; }
        set { _PRECOENTR = value; }
    }

    public decimal PRECOCUSTO
    {
        get { return _PRECOCUSTO; }
        set { _PRECOCUSTO = value; }
    }

    public decimal PRECOMED
    {
        get { return _PRECOMED; }
        set { _PRECOMED = value; }
    }

    public decimal PRECOVEND
    {
        get { return _PRECOVEND; }
        set { _PRECOVEND = value; }
    }

    public int CODTRIB
    {
        get { return _CODTRIB; }
        set { _CODTRIB = value; }
    }

    public int CODALIQ
    {
        get { return _CODALIQ; }
        set { _CODALIQ = value; }
    }

    public int CODALIQNF
    {
        get { return _CODALIQNF; }
        set { _CODALIQNF = value; }
    }

    public int CODCLASIPI
    {
        get { return _CODCLASIPI; }
        set { _CODCLASIPI = value; }
    }

    public decimal PERCICMSCR
    {
        get { return _PERCICMSCR; }
        set { _PERCICMSCR = value; }
    }

    public decimal PERC_CREDICMS
    {
        get { return _PERC_CREDICMS; }
        set { _PERC_CREDICMS = value; }
    }

    public decimal PERCREDUC
    {
        get { return _PERCREDUC; }
        set { _PERCREDUC = value; }
    }

    public string OBS
    {
        get { return _OBS; }
        set { _OBS = value; }
    }

    public decimal MARGBRUT
    {
        get { return _MARGBRUT; }
        set { _MARGBRUT = value; }
    }

    public decimal MARGPARAM
    {
        get { return _MARGPARAM; }
        set { _MARGPARAM = value; }
    }

    public string CORREDOR
    {
        get { return _CORREDOR; }
        set { _CORREDOR = value; }
    }

    public int CODSETOR
    {
        get { return _CODSETOR; }
        set { _CODSETOR = value; }
    }

    public string INFOBAL
    {
        get { return _INFOBAL; }
        set { _INFOBAL = value; }
    }

    public string DESCRBAL
    {
        get { return _DESCRBAL; }
        set { _DESCRBAL = value; }
    }

    public int VALBALANCA
    {
        get { return _VALBALANCA; }
        set { _VALBALANCA = value; }
    }

    public decimal COMISSAO
    {
        get { return _COMISSAO; }
        set { _COMISSAO = value; }
    }

    public int CODRECEITA
    {
        get { return _CODRECEITA; }
        set { _CODRECEITA = value; }
    }

    public string PESAVEL
    {
        get { return _PESAVEL; }
        set { _PESAVEL = value; }
    }

    public string APLICAPIS
    {
        get { return _APLICAPIS; }
        set { _APLICAPIS = value; }
    }

    public string APLICCOFINS
    {
        get { return _APLICCOFINS; }
        set { _APLICCOFINS = value; }
    }

    public string PROMOCAO
    {
        get { return _PROMOCAO; }
        set { _PROMOCAO = value; }
    }

    public string EMBALAGEM
    {
        get { return _EMBALAGEM; }
        set { _EMBALAGEM = value; }
    }

    public string COMPOSICAO
    {
        get { return _COMPOSICAO; }
        set { _COMPOSICAO = value; }
    }

    public string PEGAR_PESO
    {
        get { return _PEGAR_PESO; }
        set { _PEGAR_PESO = value; }
    }

    public string ISS
    {
        get { return _ISS; }
        set { _ISS = value; }
    }

    public string COMBUSTIVEL
    {
        get { return _COMBUSTIVEL; }
        set { _COMBUSTIVEL = value; }
    }

    /// <summary>
    /// DateTime is an immutable value type, so reading this property cannot change the stored
    /// stamp; only the setter replaces it.
    /// </summary>
    public DateTime DTALTERPRECO
    {
        get { return _DTALTERPRECO; }
        set { _DTALTERPRECO = value; }
    }

    public DateTime DTVALIDPRECO
    {
        get { return _DTVALIDPRECO; }
        set { _DTVALIDPRECO = value; }
    }

    public int TERMINAL
    {
        get { return _TERMINAL; }
        set { _TERMINAL = value; }
    }

    public string IMPRIME
    {
        get { return _IMPRIME; }
        set { _IMPRIME = value; }
    }

    /// <summary>
    /// Like the other string properties, this value is kept exactly as given, including case,
    /// surrounding spaces and null, so any comparison against it depends on how the caller writes
    /// the text.
    /// </summary>
    public string INATIVO
    {
        get { return _INATIVO; }
        set { _INATIVO = value; }
    }

    public int CODPROD
    {
        get { return _CODPROD; }
        set { _CODPROD = value; }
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

    public int QTDEETIQ
    {
        get { return _QTDEETIQ; }
        set { _QTDEETIQ = value; }
    }

    public decimal ESTOIDEAL
    {
        get { return _ESTOIDEAL; }
        set { _ESTOIDEAL = value; }
    }

    public int CODIMP_REMOTA
    {
        get { return _CODIMP_REMOTA; }
        set { _CODIMP_REMOTA = value; }
    }

    public decimal LIMITECRED
    {
        get { return _LIMITECRED; }
        set { _LIMITECRED = value; }
    }

    public string CHECALIMITE
    {
        get { return _CHECALIMITE; }
        set { _CHECALIMITE = value; }
    }

    public string PRODAUX
    {
        get { return _PRODAUX; }
        set { _PRODAUX = value; }
    }

    public string PRODGERAAUX
    {
        get { return _PRODGERAAUX; }
        set { _PRODGERAAUX = value; }
    }

    /// <summary>
    /// This stamp is independent of DTALTERPRECO; setting one property does not update the other.
    /// </summary>
    public DateTime HRALTERPRECO
    {
        get { return _HRALTERPRECO; }
        set { _HRALTERPRECO = value; }
    }

    public int GARANTIA_QTDE
    {
        get { return _GARANTIA_QTDE; }
        set { _GARANTIA_QTDE = value; }
    }

    public string GARANTIA_PERIODO
    {
        get { return _GARANTIA_PERIODO; }
        set { _GARANTIA_PERIODO = value; }
    }

    public decimal PESO_LIQUIDO
    {
        get { return _PESO_LIQUIDO; }
        set { _PESO_LIQUIDO = value; }
    }

    public decimal PESO_BRUTO
    {
        get { return _PESO_BRUTO; }
        set { _PESO_BRUTO = value; }
    }

    public decimal DIMENSAO_LARGURA
    {
        get { return _DIMENSAO_LARGURA; }
        set { _DIMENSAO_LARGURA = value; }
    }

    public decimal DIMENSAO_ALTURA
    {
        get { return _DIMENSAO_ALTURA; }
        set { _DIMENSAO_ALTURA = value; }
    }

    public decimal DIMENSAO_PROFUND
    {
        get { return _DIMENSAO_PROFUND; }
        set { _DIMENSAO_PROFUND = value; }
    }

    public string DIMENSAO_TIPOMEDIDA
    {
        get { return _DIMENSAO_TIPOMEDIDA; }
        set { _DIMENSAO_TIPOMEDIDA = value; }
    }

    public string DESCRICAO_TECNICA
    {
        get { return _DESCRICAO_TECNICA; }
        set { _DESCRICAO_TECNICA = value; }
    }

    public string CELULAR
    {
        get { return _CELULAR; }
        set { _CELULAR = value; }
    }

    public string RECEITA
    {
        get { return _RECEITA; }
        set { _RECEITA = value; }
    }

    public int CODTIPOPRODUTO
    {
        get { return _CODTIPOPRODUTO; }
        set { _CODTIPOPRODUTO = value; }
    }

    /// <summary>
    /// Percent-like decimals are stored as raw numbers, with no scaling. Setting 10m stores 10m,
    /// not 0.10m.
    /// </summary>
    public decimal PERCTAXA_SERV
    {
        get { return _PERCTAXA_SERV; }
        set { _PERCTAXA_SERV = value; }
    }

    public string USAPDA
    {
        get { return _USAPDA; }
        set { _USAPDA = value; }
    }

    public string PUBLICAWEB
    {
        get { return _PUBLICAWEB; }
        set { _PUBLICAWEB = value; }
    }

    public string DESTAQUEVITRINE
    {
        get { return _DESTAQUEVITRINE; }
        set { _DESTAQUEVITRINE = value; }
    }

    public decimal VALORWEB
    {
        get { return _VALORWEB; }
        set { _VALORWEB = value; }
    }

    public int IDCDTIPOCOFINS
    {
        get { return _IDCDTIPOCOFINS; }
        set { _IDCDTIPOCOFINS = value; }
    }

    public int IDCDTIPOPIS
    {
        get { return _IDCDTIPOPIS; }
        set { _IDCDTIPOPIS = value; }
    }

    public decimal MARGBRUTWEB
    {
        get { return _MARGBRUTWEB; }
        set { _MARGBRUTWEB = value; }
    }

    /// <summary>
    /// This string is separate from every int code property; nothing links or converts the two
    /// kinds.
    /// </summary>
    public string CODLOJA
    {
        get { return _CODLOJA; }
        set { _CODLOJA = value; }
    }

    public string GRADE
    {
        get { return _GRADE; }
        set { _GRADE = value; }
    }

    public int CODCFOP
    {
        get { return _CODCFOP; }
        set { _CODCFOP = value; }
    }

    public int CODSIMILAR
    {
        get { return _CODSIMILAR; }
        set { _CODSIMILAR = value; }
    }

    public string CODGRUPOFISCAL
    {
        get { return _CODGRUPOFISCAL; }
        set { _CODGRUPOFISCAL = value; }
    }

    /// <summary>
    /// Decimal precision means a value such as 17.999m round-trips exactly, with none of the binary
    /// rounding a double would add.
    /// </summary>
    public decimal PERCALIQSUBTRIB
    {
        get { return _PERCALIQSUBTRIB; }
        set { _PERCALIQSUBTRIB = value; }
    }

    public string TIPOSUBTRIB
    {
        get { return _TIPOSUBTRIB; }
        set { _TIPOSUBTRIB = value; }
    }

    /// <summary>
    /// Copies each of the 91 properties from tb onto this instance through the public setters, in
    /// declaration order. Each right-hand side is read before its assignment, so a null tb throws
    /// NullReferenceException on the first line, before any field of this object has changed.
    /// Passing the object itself rewrites each field with its own value and leaves it as it was. tb
    /// is only read, never modified.
    /// </summary>
    public void Assign(CDPRODUTOS tb)
    {
        // Strings are immutable, so sharing a reference with tb acts like a deep copy: a later
        // setter call on either object replaces that object's reference and leaves the other
        // object unaffected.
        this.CODBARRA = tb.CODBARRA;
        // DateTime, decimal and int values are copied by value. For example, after a.Assign(b),
        // setting b.PRECOVEND = 10m leaves a.PRECOVEND at the value it was given during the copy.
        this.DTCADAST = tb.DTCADAST;
        this.DTALTER = tb.DTALTER;
        this.DESCRICAO = tb.DESCRICAO;
        this.DESCRNF = tb.DESCRNF;
        this.UNIDADE = tb.UNIDADE;
        this.UNDCOMPRA = tb.UNDCOMPRA;
        this.QTDEMBAL = tb.QTDEMBAL;
        this.QTDEMBALCPR = tb.QTDEMBALCPR;
        this.CODFABRIC = tb.CODFABRIC;
        this.REFERENCIA = tb.REFERENCIA;
        this.CODGENERO = tb.CODGENERO;
        this.CODGRUPO = tb.CODGRUPO;
        this.CODSUBGRUPO = tb.CODSUBGRUPO;
        this.CODFAMILIA = tb.CODFAMILIA;
        // Amounts are copied as they stand, with no recalculation from other properties, so any
        // related values in tb arrive here exactly as tb held them.
        this.ESTOATU = tb.ESTOATU;
        this.ESTOMIN = tb.ESTOMIN;
        this.PRECOENTR = tb.PRECOENTR;
        this.PRECOCUSTO = tb.PRECOCUSTO;
        this.PRECOMED = tb.PRECOMED;
        this.PRECOVEND = tb.PRECOVEND;
        this.CODTRIB = tb.CODTRIB;
        this.CODALIQ = tb.CODALIQ;
        this.CODALIQNF = tb.CODALIQNF;
        this.CODCLASIPI = tb.CODCLASIPI;
        this.PERCICMSCR = tb.PERCICMSCR;
        this.PERC_CREDICMS = tb.PERC_CREDICMS;
        this.PERCREDUC = tb.PERCREDUC;
        this.OBS = tb.OBS;
        this.MARGBRUT = tb.MARGBRUT;
        this.MARGPARAM = tb.MARGPARAM;
        this.CORREDOR = tb.CORREDOR;
        this.CODSETOR = tb.CODSETOR;
        this.INFOBAL = tb.INFOBAL;
        this.DESCRBAL = tb.DESCRBAL;
        this.VALBALANCA = tb.VALBALANCA;
        this.COMISSAO = tb.COMISSAO;
        this.CODRECEITA = tb.CODRECEITA;
        this.PESAVEL = tb.PESAVEL;
        this.APLICAPIS = tb.APLICAPIS;
        this.APLICCOFINS = tb.APLICCOFINS;
        this.PROMOCAO = tb.PROMOCAO;
        this.EMBALAGEM = tb.EMBALAGEM;
        this.COMPOSICAO = tb.COMPOSICAO;
        this.PEGAR_PESO = tb.PEGAR_PESO;
        this.ISS = tb.ISS;
        this.COMBUSTIVEL = tb.COMBUSTIVEL;
        // DateTime stamps are taken from tb, not refreshed. After Assign the object reports tb's
        // timestamps rather than the moment of the copy.
        this.DTALTERPRECO = tb.DTALTERPRECO;
        this.DTVALIDPRECO = tb.DTVALIDPRECO;
        this.TERMINAL = tb.TERMINAL;
        this.IMPRIME = tb.IMPRIME;
        this.INATIVO = tb.INATIVO;
        // Integer values such as CODPROD and IDSERVER are overwritten like all the others. Assign
        // keeps no property as a fixed key, so the target ends up holding every one of tb's
        // values.
        this.CODPROD = tb.CODPROD;
        this.HRALTER = tb.HRALTER;
        this.IDSERVER = tb.IDSERVER;
        this.ENVIADO = tb.ENVIADO;
        this.QTDEETIQ = tb.QTDEETIQ;
        this.ESTOIDEAL = tb.ESTOIDEAL;
        this.CODIMP_REMOTA = tb.CODIMP_REMOTA;
        this.LIMITECRED = tb.LIMITECRED;
        this.CHECALIMITE = tb.CHECALIMITE;
        this.PRODAUX = tb.PRODAUX;
        this.PRODGERAAUX = tb.PRODGERAAUX;
        this.HRALTERPRECO = tb.HRALTERPRECO;
        this.GARANTIA_QTDE = tb.GARANTIA_QTDE;
        this.GARANTIA_PERIODO = tb.GARANTIA_PERIODO;
        this.PESO_LIQUIDO = tb.PESO_LIQUIDO;
        this.PESO_BRUTO = tb.PESO_BRUTO;
        this.DIMENSAO_LARGURA = tb.DIMENSAO_LARGURA;
        this.DIMENSAO_ALTURA = tb.DIMENSAO_ALTURA;
        this.DIMENSAO_PROFUND = tb.DIMENSAO_PROFUND;
        this.DIMENSAO_TIPOMEDIDA = tb.DIMENSAO_TIPOMEDIDA;
        this.DESCRICAO_TECNICA = tb.DESCRICAO_TECNICA;
        this.CELULAR = tb.CELULAR;
        // Null strings in tb are copied as null, so the "" default of this object is lost for any
        // property that tb left null.
        this.RECEITA = tb.RECEITA;
        this.CODTIPOPRODUTO = tb.CODTIPOPRODUTO;
        this.PERCTAXA_SERV = tb.PERCTAXA_SERV;
        this.USAPDA = tb.USAPDA;
        this.PUBLICAWEB = tb.PUBLICAWEB;
        this.DESTAQUEVITRINE = tb.DESTAQUEVITRINE;
        this.VALORWEB = tb.VALORWEB;
        this.IDCDTIPOCOFINS = tb.IDCDTIPOCOFINS;
        this.IDCDTIPOPIS = tb.IDCDTIPOPIS;
        this.MARGBRUTWEB = tb.MARGBRUTWEB;
        this.CODLOJA = tb.CODLOJA;
        this.GRADE = tb.GRADE;
        this.CODCFOP = tb.CODCFOP;
        this.CODSIMILAR = tb.CODSIMILAR;
        this.CODGRUPOFISCAL = tb.CODGRUPOFISCAL;
        this.PERCALIQSUBTRIB = tb.PERCALIQSUBTRIB;
        // The setters have no side effects, so the order of these lines does not change the
        // result. Once the first line succeeds, none of the remaining reads or writes can throw,
        // so Assign either changes nothing or copies every value.
        this.TIPOSUBTRIB = tb.TIPOSUBTRIB;
    }
}
