/*
 * Holds one LANC_CHEQUES record as plain get/set properties with no checks, and copies a whole
 * record from another instance through Assign. Strings start empty, integers at zero, and both
 * DateTime fields start at the moment the object is built; bsLANC_CHEQUES fills it from a query
 * and writes it back.
 */
using System;
using Draberix.Database;
using Draberix.Class;
using Draberix.Sql_Assistant;
using System.Windows.Forms;

namespace Draberix.Solus.Data
{
public class LANC_CHEQUES
{
public LANC_CHEQUES() {}

private int _IDLANCCHEQUES = 0;
public int IDLANCCHEQUES
{
	get { return _IDLANCCHEQUES; }
	set { _IDLANCCHEQUES = value; }
}
private int _IDLANCFIN = 0;
public int IDLANCFIN
{
	get { return _IDLANCFIN; }
	set { _IDLANCFIN = value; }
}
private string _CODBANCO = "";
public string CODBANCO
{
	get { return _CODBANCO; }
	set { _CODBANCO = value; }
}
private string _AGENCIA = "";
public string AGENCIA
{
	get { return _AGENCIA; }
	set { _AGENCIA = value; }
}
private string _CTACORRENTE = "";
public string CTACORRENTE
{
	get { return _CTACORRENTE; }
	set { _CTACORRENTE = value; }
}
private string _NRCHEQUE = "";
public string NRCHEQUE
{
	get { return _NRCHEQUE; }
	set { _NRCHEQUE = value; }
}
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
/// <summary>
/// Copies every property of tb, the IDLANCCHEQUES key included, so both objects then hold the same
/// values; a null tb throws NullReferenceException, and any property added to the class must also
/// be copied here.
/// </summary>
public void Assign(LANC_CHEQUES tb)
{
	this.IDLANCCHEQUES = tb.IDLANCCHEQUES;
	this.IDLANCFIN = tb.IDLANCFIN;
	this.CODBANCO = tb.CODBANCO;
	this.AGENCIA = tb.AGENCIA;
	this.CTACORRENTE = tb.CTACORRENTE;
	this.NRCHEQUE = tb.NRCHEQUE;
	this.DTALTER = tb.DTALTER;
	this.HRALTER = tb.HRALTER;
	this.IDSERVER = tb.IDSERVER;
	this.ENVIADO = tb.ENVIADO;
}
}
}
