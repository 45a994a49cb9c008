/*
 * Holds one LANC_FIN record as plain get/set properties and copies a whole record from another
 * instance through Assign. No property checks its value or derives it from another, so amounts
 * such as VLRTITULO, VLRPAGO and VLRRESTANTE agree only if callers set them together. Strings
 * default to empty and numbers to zero. Every DateTime defaults to the construction time, so an
 * unset date is never DateTime.MinValue.
 */
using System;
using Draberix.Database;
using Draberix.Class;
using Draberix.Sql_Assistant;
using System.Windows.Forms;

namespace Draberix.Solus.Data
{
public class LANC_FIN
{
public LANC_FIN() {}

private int _IDLANCFIN = 0;
public int IDLANCFIN
{
	get { return _IDLANCFIN; }
	set { _IDLANCFIN = value; }
}
private int _IDREF = 0;
public int IDREF
{
	get { return _IDREF; }
	set { _IDREF = value; }
}
/// <summary>
/// IDLANCTELAS is a string, while the other ID fields are int, so it defaults to "" rather than 0
/// and is copied as text.
/// </summary>
private string _IDLANCTELAS = "";
public string IDLANCTELAS
{
	get { return _IDLANCTELAS; }
	set { _IDLANCTELAS = value; }
}
private int _IDLANCPREVISOES = 0;
public int IDLANCPREVISOES
{
	get { return _IDLANCPREVISOES; }
	set { _IDLANCPREVISOES = value; }
}
private int _IDLANCCONTAS = 0;
public int IDLANCCONTAS
{
	get { return _IDLANCCONTAS; }
	set { _IDLANCCONTAS = value; }
}
private int _CODLOJA = 0;
public int CODLOJA
{
	get { return _CODLOJA; }
	set { _CODLOJA = value; }
}
private int _CODFORN = 0;
public int CODFORN
{
	get { return _CODFORN; }
	set { _CODFORN = value; }
}
private int _CODVENDEDOR = 0;
public int CODVENDEDOR
{
	get { return _CODVENDEDOR; }
	set { _CODVENDEDOR = value; }
}
private int _CODCLI = 0;
public int CODCLI
{
	get { return _CODCLI; }
	set { _CODCLI = value; }
}
private int _CODOPERACAO = 0;
public int CODOPERACAO
{
	get { return _CODOPERACAO; }
	set { _CODOPERACAO = value; }
}
private int _CODFORMA = 0;
public int CODFORMA
{
	get { return _CODFORMA; }
	set { _CODFORMA = value; }
}
/// <summary>
/// NRSEQPARC, like the other integer fields here, starts at 0, and nothing in this class tells a
/// default 0 from a 0 set on purpose.
/// </summary>
private int _NRSEQPARC = 0;
public int NRSEQPARC
{
	get { return _NRSEQPARC; }
	set { _NRSEQPARC = value; }
}
private string _NRTITULO = "";
public string NRTITULO
{
	get { return _NRTITULO; }
	set { _NRTITULO = value; }
}
private string _CLIENTE = "";
public string CLIENTE
{
	get { return _CLIENTE; }
	set { _CLIENTE = value; }
}
private string _HISTORICO = "";
public string HISTORICO
{
	get { return _HISTORICO; }
	set { _HISTORICO = value; }
}
private string _TIPOTRANS = "";
public string TIPOTRANS
{
	get { return _TIPOTRANS; }
	set { _TIPOTRANS = value; }
}
private string _STATUS = "";
public string STATUS
{
	get { return _STATUS; }
	set { _STATUS = value; }
}
/// <summary>
/// Each DateTime field reads DateTime.Now separately during construction, so two of them on the
/// same new instance can differ by a few ticks, and each keeps that moment until it is set.
/// </summary>
private DateTime _DTENTRADA = DateTime.Now;
public DateTime DTENTRADA
{
	get { return _DTENTRADA; }
	set { _DTENTRADA = value; }
}
private DateTime _DTEMISSAO = DateTime.Now;
public DateTime DTEMISSAO
{
	get { return _DTEMISSAO; }
	set { _DTEMISSAO = value; }
}
private DateTime _DTVENC_INICIAL = DateTime.Now;
public DateTime DTVENC_INICIAL
{
	get { return _DTVENC_INICIAL; }
	set { _DTVENC_INICIAL = value; }
}
private DateTime _DTVENC = DateTime.Now;
public DateTime DTVENC
{
	get { return _DTVENC; }
	set { _DTVENC = value; }
}
private DateTime _DTPGTO = DateTime.Now;
public DateTime DTPGTO
{
	get { return _DTPGTO; }
	set { _DTPGTO = value; }
}
private DateTime _DTCANCEL = DateTime.Now;
public DateTime DTCANCEL
{
	get { return _DTCANCEL; }
	set { _DTCANCEL = value; }
}
/// <summary>
/// Decimal fields start at 0 and accept any value, negatives included; for example, setting VLRPAGO
/// to 40 on an instance with VLRTITULO 100 leaves VLRRESTANTE at whatever it held before, not 60.
/// </summary>
private decimal _VLRTITULO = 0;
public decimal VLRTITULO
{
	get { return _VLRTITULO; }
	set { _VLRTITULO = value; }
}
private decimal _VLRINICIAL = 0;
public decimal VLRINICIAL
{
	get { return _VLRINICIAL; }
	set { _VLRINICIAL = value; }
}
private decimal _VLRPAGO = 0;
public decimal VLRPAGO
{
	get { return _VLRPAGO; }
	set { _VLRPAGO = value; }
}
private decimal _VLRRESTANTE = 0;
public decimal VLRRESTANTE
{
	get { return _VLRRESTANTE; }
	set { _VLRRESTANTE = value; }
}
/// <summary>
/// The PERJUROS/VLRJUROS, PERCDESC/VLRDESC and PERCACRES/VLRACRES pairs are independent fields:
/// setting one member of a pair never changes the other.
/// </summary>
private decimal _PERJUROS = 0;
public decimal PERJUROS
{
	get { return _PERJUROS; }
	set { _PERJUROS = value; }
}
private decimal _VLRJUROS = 0;
public decimal VLRJUROS
{
	get { return _VLRJUROS; }
	set { _VLRJUROS = value; }
}
private int _CODSIT_TITULO = 0;
public int CODSIT_TITULO
{
	get { return _CODSIT_TITULO; }
	set { _CODSIT_TITULO = value; }
}
private decimal _PERCDESC = 0;
public decimal PERCDESC
{
	get { return _PERCDESC; }
	set { _PERCDESC = value; }
}
private decimal _VLRDESC = 0;
public decimal VLRDESC
{
	get { return _VLRDESC; }
	set { _VLRDESC = value; }
}
private decimal _PERCACRES = 0;
public decimal PERCACRES
{
	get { return _PERCACRES; }
	set { _PERCACRES = value; }
}
private decimal _VLRACRES = 0;
public decimal VLRACRES
{
	get { return _VLRACRES; }
	set { _VLRACRES = value; }
}
/// <summary>
/// DTALTER and HRALTER are separate DateTime values; both default to the construction time, and the
/// class does not keep their date or time parts in step.
/// </summary>
private DateTime _DTALTER = DateTime.Now;
public DateTime DTALTER
{
	get { return _DTALTER; }
	set { _DTALTER = value; }
}
private DateTime _HRALTER = DateTime.Now;
public DateTime HRALTER
{
	get { return _HRALTER; }
	set { _HRALTER = value; }
}
private int _IDSERVER = 0;
public int IDSERVER
{
	get { return _IDSERVER; }
	set { _IDSERVER = value; }
}
private string _ENVIADO = "";
public string ENVIADO
{
	get { return _ENVIADO; }
	set { _ENVIADO = value; }
}
private int _CODADMINISTRADORA = 0;
public int CODADMINISTRADORA
{
	get { return _CODADMINISTRADORA; }
	set { _CODADMINISTRADORA = value; }
}
private int _VINC_TIT_PAGAR = 0;
public int VINC_TIT_PAGAR
{
	get { return _VINC_TIT_PAGAR; }
	set { _VINC_TIT_PAGAR = value; }
}
private string _EMITIU_BOLETO = "";
public string EMITIU_BOLETO
{
	get { return _EMITIU_BOLETO; }
	set { _EMITIU_BOLETO = value; }
}
private int _CODUSER = 0;
public int CODUSER
{
	get { return _CODUSER; }
	set { _CODUSER = value; }
}
/// <summary>
/// Copies all 42 properties from tb in declaration order, the IDLANCFIN key included, so this
/// instance becomes a field-for-field duplicate. Because DateTime and decimal are values and
/// strings are immutable, later assignments on tb do not show here. A null tb throws
/// NullReferenceException.
/// </summary>
public void Assign(LANC_FIN tb)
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
	this.CLIENTE = tb.CLIENTE;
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
	// Any property added to the class must also be copied here, or Assign leaves it at its old
	// value without any error.
	this.CODUSER = tb.CODUSER;
}
}
}
