/*
 * Holds one CDCLIENTES table row as plain properties, each backed by a private field with a
 * starting value, and can copy all of them from another instance. bsCDCLIENTES owns one instance
 * of this class. Its Open fills every property from a query on CODCLI, and its Save turns every
 * property except CODCLI into fields for an insert or an update. No property checks or changes
 * what it is given, so the class keeps no rules of its own beyond its initial values.
 */
using System;

/// <summary>
/// Every public property passes straight through to a private field declared below. Getters return
/// the field as stored, and setters overwrite it with no validation, so null strings, negative
/// decimals or any DateTime are kept as given.
/// </summary>
public class CDCLIENTES
{
    /// <summary>
    /// Key of the row. Open in bsCDCLIENTES filters on it, and Save uses it only in the update
    /// where clause, never as a written field, so changing it before an update points that update
    /// at a different row.
    /// </summary>
    public int CODCLI { get => _CODCLI; set => _CODCLI = value; }
    /// <summary>
    /// Kept as int. bsCDCLIENTES reads it with ToInt and passes it to the assistant as a number,
    /// not as text.
    /// </summary>
    public int TIPOCLI { get => _TIPOCLI; set => _TIPOCLI = value; }
    public string TIPOJURFIS { get => _TIPOJURFIS; set => _TIPOJURFIS = value; }
    public string RAZAOSOCIAL { get => _RAZAOSOCIAL; set => _RAZAOSOCIAL = value; }
    public string FANTASIA { get => _FANTASIA; set => _FANTASIA = value; }
    public string CNPJ { get => _CNPJ; set => _CNPJ = value; }
    public string IE { get => _IE; set => _IE = value; }
    public string CPF { get => _CPF; set => _CPF = value; }
    public string RG { get => _RG; set => _RG = value; }
    public string ENDERECO { get => _ENDERECO; set => _ENDERECO = value; }
    public string COMPLEMENTO { get => _COMPLEMENTO; set => _COMPLEMENTO = value; }
    public string BAIRRO { get => _BAIRRO; set => _BAIRRO = value; }
    public string CEP { get => _CEP; set => _CEP = value; }
    public string CXPOSTAL { get => _CXPOSTAL; set => _CXPOSTAL = value; }
    public string CIDADE { get => _CIDADE; set => _CIDADE = value; }
    public string ESTADO { get => _ESTADO; set => _ESTADO = value; }
    public string EMAIL { get => _EMAIL; set => _EMAIL = value; }
    public string WEBSITE { get => _WEBSITE; set => _WEBSITE = value; }
    public string FONE { get => _FONE; set => _FONE = value; }
    public string FONE2 { get => _FONE2; set => _FONE2 = value; }
    public string CELULAR { get => _CELULAR; set => _CELULAR = value; }
    public string FAX { get => _FAX; set => _FAX = value; }
    public string OBS { get => _OBS; set => _OBS = value; }
    public string CONTATO { get => _CONTATO; set => _CONTATO = value; }
    public string ENDCOBR { get => _ENDCOBR; set => _ENDCOBR = value; }
    public string COMPLCOBR { get => _COMPLCOBR; set => _COMPLCOBR = value; }
    public string BAIRROCOBR { get => _BAIRROCOBR; set => _BAIRROCOBR = value; }
    public string CEPCOBR { get => _CEPCOBR; set => _CEPCOBR = value; }
    public string ESTADOCOBR { get => _ESTADOCOBR; set => _ESTADOCOBR = value; }
    public string CIDADECOBR { get => _CIDADECOBR; set => _CIDADECOBR = value; }
    public string ENDENTRG { get => _ENDENTRG; set => _ENDENTRG = value; }
    public string COMPLENTRG { get => _COMPLENTRG; set => _COMPLENTRG = value; }
    public string BAIRROENTRG { get => _BAIRROENTRG; set => _BAIRROENTRG = value; }
    public string CEPENTRG { get => _CEPENTRG; set => _CEPENTRG = value; }
    public string ESTADOENTRG { get => _ESTADOENTRG; set => _ESTADOENTRG = value; }
    public string CIDADEENTRG { get => _CIDADEENTRG; set => _CIDADEENTRG = value; }
    /// <summary>
    /// The five DateTime properties here and below start at the moment the object is built, not at
    /// a fixed value, so a fresh record saved without setting them writes its own construction time
    /// into those columns.
    /// </summary>
    public DateTime DTCADAST { get => _DTCADAST; set => _DTCADAST = value; }
    public DateTime DTALTERACAO { get => _DTALTERACAO; set => _DTALTERACAO = value; }
    public DateTime DTNASC { get => _DTNASC; set => _DTNASC = value; }
    /// <summary>
    /// The decimal properties hold exact base-10 values. Open reads them with ToDecimal and Save
    /// passes them unconverted, unlike the DateTime properties, which Save sends as text.
    /// </summary>
    public decimal RENDA { get => _RENDA; set => _RENDA = value; }
    public string CARGO { get => _CARGO; set => _CARGO = value; }
    public string EMPRESA { get => _EMPRESA; set => _EMPRESA = value; }
    public string FONEEMPR { get => _FONEEMPR; set => _FONEEMPR = value; }
    /// <summary>
    /// Several properties from here on are kept as strings rather than bool or enum values, and
    /// nothing in this class limits them to particular contents.
    /// </summary>
    public string PERMITEBARRAR { get => _PERMITEBARRAR; set => _PERMITEBARRAR = value; }
    /// <summary>
    /// Held as decimal rather than int, so a fractional value read by ToDecimal passes through
    /// Assign and Save unchanged.
    /// </summary>
    public decimal DIAVCTOFATCARD { get => _DIAVCTOFATCARD; set => _DIAVCTOFATCARD = value; }
    public string BLOQCARTAO { get => _BLOQCARTAO; set => _BLOQCARTAO = value; }
    public string MOTBLOQCARD { get => _MOTBLOQCARD; set => _MOTBLOQCARD = value; }
    public string BLOQCLI { get => _BLOQCLI; set => _BLOQCLI = value; }
    public string MOTBLOQCLI { get => _MOTBLOQCLI; set => _MOTBLOQCLI = value; }
    public string NRCARTAO { get => _NRCARTAO; set => _NRCARTAO = value; }
    public decimal LIMITECRED { get => _LIMITECRED; set => _LIMITECRED = value; }
    public decimal SALDO { get => _SALDO; set => _SALDO = value; }
    public string CENTROCUSTO { get => _CENTROCUSTO; set => _CENTROCUSTO = value; }
    public decimal CLIAUTORIZADO1 { get => _CLIAUTORIZADO1; set => _CLIAUTORIZADO1 = value; }
    public decimal CLIAUTORIZADO2 { get => _CLIAUTORIZADO2; set => _CLIAUTORIZADO2 = value; }
    public string INATIVO { get => _INATIVO; set => _INATIVO = value; }
    public DateTime DTALTER { get => _DTALTER; set => _DTALTER = value; }
    /// <summary>
    /// DTALTER and HRALTER are separate DateTime values; nothing in this class keeps them in step,
    /// and each is read, copied and written on its own.
    /// </summary>
    public DateTime HRALTER { get => _HRALTER; set => _HRALTER = value; }
    /// <summary>
    /// Unlike CODCLI, this int is written by Save as an ordinary field on both insert and update.
    /// </summary>
    public int IDSERVER { get => _IDSERVER; set => _IDSERVER = value; }
    public string ENVIADO { get => _ENVIADO; set => _ENVIADO = value; }
    public string DATAVALCARD { get => _DATAVALCARD; set => _DATAVALCARD = value; }
    /// <summary>
    /// Stored, copied and saved as the plain string it was given, like every other string property
    /// here.
    /// </summary>
    public string SENHA { get => _SENHA; set => _SENHA = value; }
    public string USAPDA { get => _USAPDA; set => _USAPDA = value; }
    /// <summary>
    /// Initial values are 0 for numbers and the empty string for text, so a record that was never
    /// opened holds no null string until a caller sets one.
    /// </summary>
    private int _CODCLI = 0;
    private int _TIPOCLI = 0;
    private string _TIPOJURFIS = "";
    private string _RAZAOSOCIAL = "";
    private string _FANTASIA = "";
    private string _CNPJ = "";
    private string _IE = "";
    private string _CPF = "";
    private string _RG = "";
    private string _ENDERECO = "";
    private string _COMPLEMENTO = "";
    private string _BAIRRO = "";
    private string _CEP = "";
    private string _CXPOSTAL = "";
    private string _CIDADE = "";
    private string _ESTADO = "";
    private string _EMAIL = "";
    private string _WEBSITE = "";
    private string _FONE = "";
    private string _FONE2 = "";
    private string _CELULAR = "";
    private string _FAX = "";
    private string _OBS = "";
    private string _CONTATO = "";
    private string _ENDCOBR = "";
    private string _COMPLCOBR = "";
    private string _BAIRROCOBR = "";
    private string _CEPCOBR = "";
    private string _ESTADOCOBR = "";
    private string _CIDADECOBR = "";
    private string _ENDENTRG = "";
    private string _COMPLENTRG = "";
    private string _BAIRROENTRG = "";
    private string _CEPENTRG = "";
    private string _ESTADOENTRG = "";
    private string _CIDADEENTRG = "";
    /// <summary>
    /// DateTime.Now is evaluated separately for each of these initializers when an instance is
    /// constructed, so the five values are local time and can differ from one another by a few
    /// ticks.
    /// </summary>
    private DateTime _DTCADAST = DateTime.Now;
    private DateTime _DTALTERACAO = DateTime.Now;
    private DateTime _DTNASC = DateTime.Now;
    private decimal _RENDA = 0;
    private string _CARGO = "";
    private string _EMPRESA = "";
    private string _FONEEMPR = "";
    private string _PERMITEBARRAR = "";
    private decimal _DIAVCTOFATCARD = 0;
    private string _BLOQCARTAO = "";
    private string _MOTBLOQCARD = "";
    private string _BLOQCLI = "";
    private string _MOTBLOQCLI = "";
    private string _NRCARTAO = "";
    private decimal _LIMITECRED = 0;
    private decimal _SALDO = 0;
    private string _CENTROCUSTO = "";
    private decimal _CLIAUTORIZADO1 = 0;
    private decimal _CLIAUTORIZADO2 = 0;
    private string _INATIVO = "";
    private DateTime _DTALTER = DateTime.Now;
    private DateTime _HRALTER = DateTime.Now;
    private int _IDSERVER = 0;
    private string _ENVIADO = "";
    private string _DATAVALCARD = "";
    private string _SENHA = "";
    private string _USAPDA = "";
    /// <summary>
    /// Copies all 63 properties from tb onto this instance through the setters, CODCLI included.
    /// Strings end up shared by reference, which is harmless because strings are immutable, while
    /// numbers and DateTime values are value types and are copied. The two objects stay distinct,
    /// so later changes to one do not reach the other. A null tb throws NullReferenceException at
    /// the first read.
    /// </summary>
    public void Assign(CDCLIENTES tb)
    {
        // Copying the key means a later Save in update mode on this record targets the same row as
        // the source record.
        this.CODCLI = tb.CODCLI;
        this.TIPOCLI = tb.TIPOCLI;
        this.TIPOJURFIS = tb.TIPOJURFIS;
        this.RAZAOSOCIAL = tb.RAZAOSOCIAL;
        this.FANTASIA = tb.FANTASIA;
        this.CNPJ = tb.CNPJ;
        this.IE = tb.IE;
        this.CPF = tb.CPF;
        this.RG = tb.RG;
        this.ENDERECO = tb.ENDERECO;
        this.COMPLEMENTO = tb.COMPLEMENTO;
        this.BAIRRO = tb.BAIRRO;
        this.CEP = tb.CEP;
        this.CXPOSTAL = tb.CXPOSTAL;
        this.CIDADE = tb.CIDADE;
        this.ESTADO = tb.ESTADO;
        this.EMAIL = tb.EMAIL;
        this.WEBSITE = tb.WEBSITE;
        this.FONE = tb.FONE;
        this.FONE2 = tb.FONE2;
        this.CELULAR = tb.CELULAR;
        this.FAX = tb.FAX;
        this.OBS = tb.OBS;
        this.CONTATO = tb.CONTATO;
        this.ENDCOBR = tb.ENDCOBR;
        this.COMPLCOBR = tb.COMPLCOBR;
        this.BAIRROCOBR = tb.BAIRROCOBR;
        this.CEPCOBR = tb.CEPCOBR;
        this.ESTADOCOBR = tb.ESTADOCOBR;
        this.CIDADECOBR = tb.CIDADECOBR;
        this.ENDENTRG = tb.ENDENTRG;
        this.COMPLENTRG = tb.COMPLENTRG;
        this.BAIRROENTRG = tb.BAIRROENTRG;
        this.CEPENTRG = tb.CEPENTRG;
        this.ESTADOENTRG = tb.ESTADOENTRG;
        this.CIDADEENTRG = tb.CIDADEENTRG;
        this.DTCADAST = tb.DTCADAST;
        this.DTALTERACAO = tb.DTALTERACAO;
        this.DTNASC = tb.DTNASC;
        this.RENDA = tb.RENDA;
        this.CARGO = tb.CARGO;
        this.EMPRESA = tb.EMPRESA;
        this.FONEEMPR = tb.FONEEMPR;
        this.PERMITEBARRAR = tb.PERMITEBARRAR;
        this.DIAVCTOFATCARD = tb.DIAVCTOFATCARD;
        this.BLOQCARTAO = tb.BLOQCARTAO;
        this.MOTBLOQCARD = tb.MOTBLOQCARD;
        this.BLOQCLI = tb.BLOQCLI;
        this.MOTBLOQCLI = tb.MOTBLOQCLI;
        this.NRCARTAO = tb.NRCARTAO;
        this.LIMITECRED = tb.LIMITECRED;
        this.SALDO = tb.SALDO;
        this.CENTROCUSTO = tb.CENTROCUSTO;
        this.CLIAUTORIZADO1 = tb.CLIAUTORIZADO1;
        this.CLIAUTORIZADO2 = tb.CLIAUTORIZADO2;
        this.INATIVO = tb.INATIVO;
        this.DTALTER = tb.DTALTER;
        this.HRALTER = tb.HRALTER;
        this.IDSERVER = tb.IDSERVER;
        this.ENVIADO = tb.ENVIADO;
        this.DATAVALCARD = tb.DATAVALCARD;
        this.SENHA = tb.SENHA;
        this.USAPDA = tb.USAPDA;
    }
}
