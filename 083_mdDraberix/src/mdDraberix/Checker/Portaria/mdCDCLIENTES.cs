/*
 * Carries one client record as a flat set of read-write properties, each backed by a private field
 * with a preset default. Nothing is computed, checked or linked between properties: a setter
 * stores exactly what it is given, and the getter hands it back unchanged. Defaults come from
 * field initializers that run when an instance is created. An object made with new and then only
 * partly assigned therefore keeps zeros, empty strings or its creation time in every property left
 * untouched.
 */
using System;


namespace mdDraberix.Checker.Portaria {
  /// <summary>
  /// No constructor is declared, so the implicit parameterless one runs the field initializers
  /// below. Callers can use object-initializer syntax or assign properties one at a time, in any
  /// order.
  /// </summary>
  public class mdCDCLIENTES {
   /// <summary>
   /// Each property is a plain pass-through to the field of the same name with a leading
   /// underscore, so replacing one with an auto-property keeps behaviour only if the default is
   /// carried over too.
   /// </summary>
   public int CODCLI {get { return _CODCLI; } set {_CODCLI =value;}}
   public int TIPOCLI {get { return _TIPOCLI; } set {_TIPOCLI =value;}}
  public string TIPOJURFIS {get { return _TIPOJURFIS; } set {_TIPOJURFIS =value;}}
  public string RAZAOSOCIAL {get { return _RAZAOSOCIAL; } set {_RAZAOSOCIAL =value;}}
  public string FANTASIA {get { return _FANTASIA; } set {_FANTASIA =value;}}
  public string CNPJ {get { return _CNPJ; } set {_CNPJ =value;}}
  public string IE {get { return _IE; } set {_IE =value;}}
  public string CPF {get { return _CPF; } set {_CPF =value;}}
  public string RG {get { return _RG; } set {_RG =value;}}
  public string DOCESTRANGEIRO {get { return _DOCESTRANGEIRO; } set {_DOCESTRANGEIRO =value;}}
  public string ENDERECO {get { return _ENDERECO; } set {_ENDERECO =value;}}
  public string COMPLEMENTO {get { return _COMPLEMENTO; } set {_COMPLEMENTO =value;}}
  public string BAIRRO {get { return _BAIRRO; } set {_BAIRRO =value;}}
  public string CEP {get { return _CEP; } set {_CEP =value;}}
  public string CXPOSTAL {get { return _CXPOSTAL; } set {_CXPOSTAL =value;}}
  public string CIDADE {get { return _CIDADE; } set {_CIDADE =value;}}
  public string ESTADO {get { return _ESTADO; } set {_ESTADO =value;}}
  public string EMAIL {get { return _EMAIL; } set {_EMAIL =value;}}
  public string WEBSITE {get { return _WEBSITE; } set {_WEBSITE =value;}}
  public string FONE {get { return _FONE; } set {_FONE =value;}}
  public string FONE2 {get { return _FONE2; } set {_FONE2 =value;}}
  public string CELULAR {get { return _CELULAR; } set {_CELULAR =value;}}
  public string FAX {get { return _FAX; } set {_FAX =value;}}
  public string OBS {get { return _OBS; } set {_OBS =value;}}
  public string CONTATO {get { return _CONTATO; } set {_CONTATO =value;}}
  public string ENDCOBR {get { return _ENDCOBR; } set {_ENDCOBR =value;}}
  public string COMPLCOBR {get { return _COMPLCOBR; } set {_COMPLCOBR =value;}}
  public string BAIRROCOBR {get { return _BAIRROCOBR; } set {_BAIRROCOBR =value;}}
  public string CEPCOBR {get { return _CEPCOBR; } set {_CEPCOBR =value;}}
  public string ESTADOCOBR {get { return _ESTADOCOBR; } set {_ESTADOCOBR =value;}}
  public string CIDADECOBR {get { return _CIDADECOBR; } set {_CIDADECOBR =value;}}
  public string ENDENTRG {get { return _ENDENTRG; } set {_ENDENTRG =value;}}
  public string COMPLENTRG {get { return _COMPLENTRG; } set {_COMPLENTRG =value;}}
  public string BAIRROENTRG {get { return _BAIRROENTRG; } set {_BAIRROENTRG =value;}}
  public string CEPENTRG {get { return _CEPENTRG; } set {_CEPENTRG =value;}}
  public string ESTADOENTRG {get { return _ESTADOENTRG; } set {_ESTADOENTRG =value;}}
  public string CIDADEENTRG {get { return _CIDADEENTRG; } set {_CIDADEENTRG =value;}}
  /// <summary>
  /// DTCADAST, DTNASC, DTALTER and HRALTER are non-nullable DateTime values, so a record can never
  /// show one of them as absent. Unless set, each holds the moment the instance was built.
  /// </summary>
  public DateTime DTCADAST {get { return _DTCADAST; } set {_DTCADAST =value;}}
  public DateTime DTNASC {get { return _DTNASC; } set {_DTNASC =value;}}
  /// <summary>
  /// Decimal properties such as RENDA, DIAVCTOFATCARD, LIMITECRED, SALDO, CLIAUTORIZADO1 and
  /// CLIAUTORIZADO2 default to 0 and are not range-checked. A negative or fractional value, for
  /// example -12.5, is stored as given.
  /// </summary>
  public decimal RENDA {get { return _RENDA; } set {_RENDA =value;}}
  public string CARGO {get { return _CARGO; } set {_CARGO =value;}}
  public string EMPRESA {get { return _EMPRESA; } set {_EMPRESA =value;}}
  public string FONEEMPR {get { return _FONEEMPR; } set {_FONEEMPR =value;}}
  /// <summary>
  /// PERMITEBARRAR, BLOQCARTAO, BLOQCLI and the other short text properties are plain strings. No
  /// set of allowed values is enforced here, so any text, including null, is kept exactly as
  /// assigned.
  /// </summary>
  public string PERMITEBARRAR {get { return _PERMITEBARRAR; } set {_PERMITEBARRAR =value;}}
  public decimal DIAVCTOFATCARD {get { return _DIAVCTOFATCARD; } set {_DIAVCTOFATCARD =value;}}
  public string BLOQCARTAO {get { return _BLOQCARTAO; } set {_BLOQCARTAO =value;}}
  public string MOTBLOQCARD {get { return _MOTBLOQCARD; } set {_MOTBLOQCARD =value;}}
  public string BLOQCLI {get { return _BLOQCLI; } set {_BLOQCLI =value;}}
  public string MOTBLOQCLI {get { return _MOTBLOQCLI; } set {_MOTBLOQCLI =value;}}
  public string NRCARTAO {get { return _NRCARTAO; } set {_NRCARTAO =value;}}
  public decimal LIMITECRED {get { return _LIMITECRED; } set {_LIMITECRED =value;}}
  /// <summary>
  /// Nothing here relates SALDO to LIMITECRED. A SALDO of 500 with a LIMITECRED of 100 is accepted
  /// and stored without complaint.
  /// </summary>
  public decimal SALDO {get { return _SALDO; } set {_SALDO =value;}}
  public string CENTROCUSTO {get { return _CENTROCUSTO; } set {_CENTROCUSTO =value;}}
  public decimal CLIAUTORIZADO1 {get { return _CLIAUTORIZADO1; } set {_CLIAUTORIZADO1 =value;}}
  public decimal CLIAUTORIZADO2 {get { return _CLIAUTORIZADO2; } set {_CLIAUTORIZADO2 =value;}}
  public string INATIVO {get { return _INATIVO; } set {_INATIVO =value;}}
  public DateTime DTALTER {get { return _DTALTER; } set {_DTALTER =value;}}
  public DateTime HRALTER {get { return _HRALTER; } set {_HRALTER =value;}}
  public int IDSERVER {get { return _IDSERVER; } set {_IDSERVER =value;}}
  public string ENVIADO {get { return _ENVIADO; } set {_ENVIADO =value;}}
  public string DATAVALCARD {get { return _DATAVALCARD; } set {_DATAVALCARD =value;}}
  public string SENHA {get { return _SENHA; } set {_SENHA =value;}}
  public string USAPDA {get { return _USAPDA; } set {_USAPDA =value;}}
  public string IE_PRODUTOR {get { return _IE_PRODUTOR; } set {_IE_PRODUTOR =value;}}
  public int CODZONA {get { return _CODZONA; } set {_CODZONA =value;}}
  public string REFERENCIAENDERECO {get { return _REFERENCIAENDERECO; } set {_REFERENCIAENDERECO =value;}}
  /// <summary>
  /// CODPESSOA, NRCASA and CODCOMANDA are ints that default to 0, the same value a caller would get
  /// after explicitly assigning 0. Code reading the object cannot tell "unset" from "zero".
  /// </summary>
  public int CODPESSOA {get { return _CODPESSOA; } set {_CODPESSOA =value;}}
  public int NRCASA {get { return _NRCASA; } set {_NRCASA =value;}}
  public int CODCOMANDA {get { return _CODCOMANDA; } set {_CODCOMANDA =value;}}
  public string SEXO {get { return _SEXO; } set {_SEXO =value;}}
 
  /// <summary>
  /// Backing fields, one per property. Ints and decimals start at 0 and strings at the empty
  /// string, so a getter returns "" rather than null unless a setter has stored null.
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
   private string _DOCESTRANGEIRO = "";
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
   /// DateTime.Now is read in local time while field initializers run, so these defaults depend on
   /// the machine clock and time zone and differ from one instance to the next.
   /// </summary>
   private DateTime _DTCADAST = DateTime.Now;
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
   /// <summary>
   /// DTALTER and HRALTER each read DateTime.Now separately, so on a fresh instance the two can
   /// differ by a few ticks rather than being identical.
   /// </summary>
   private DateTime _DTALTER = DateTime.Now;
   private DateTime _HRALTER = DateTime.Now;
   private int _IDSERVER = 0;
   private string _ENVIADO = "";
   private string _DATAVALCARD = "";
   private string _SENHA = "";
   private string _USAPDA = "";
   private string _IE_PRODUTOR = "";
   private int _CODZONA = 0;
   private string _REFERENCIAENDERECO = "";
   private int _CODPESSOA = 0;
   private int _NRCASA = 0;
   private int _CODCOMANDA = 0;
   private string _SEXO = "";
  }
}
