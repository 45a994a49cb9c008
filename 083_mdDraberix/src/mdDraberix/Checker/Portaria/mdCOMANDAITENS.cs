/*
 * Carries one item line of a tab as read-write properties over private fields, with no logic
 * between them. VLRTOTAL is stored as given and is not computed from QTDE and PRECOVENDA.
 */
using System;

namespace mdDraberix.Checker.Portaria {
  public class mdCOMANDAITENS {
    /// <summary>
    /// ID is a string while the other codes are ints, so an unset ID reads as "" rather than 0.
    /// </summary>
    public string ID {get { return _ID; } set {_ID =value;}}
    public int CODCOMANDA {get { return _CODCOMANDA; } set {_CODCOMANDA =value;}}
    public string CODBARRA {get { return _CODBARRA; } set {_CODBARRA =value;}}
    public string Descricao {get { return _Descricao; } set {_Descricao =value;}}
    public int CODVENDEDOR {get { return _CODVENDEDOR; } set {_CODVENDEDOR =value;}}
    public DateTime DATA {get { return _DATA; } set {_DATA =value;}}
    public int TERMINAL {get { return _TERMINAL; } set {_TERMINAL =value;}}
    public int STATUS {get { return _STATUS; } set {_STATUS =value;}}
    public decimal QTDE {get { return _QTDE; } set {_QTDE =value;}}
    public decimal VLRTOTAL {get { return _VLRTOTAL; } set {_VLRTOTAL =value;}}
    public DateTime HORA {get { return _HORA; } set {_HORA =value;}}
    public decimal PRECOVENDA {get { return _PRECOVENDA; } set {_PRECOVENDA =value;}}
    public int LUGARMESA {get { return _LUGARMESA; } set {_LUGARMESA =value;}}
    public DateTime DTMVTO {get { return _DTMVTO; } set {_DTMVTO =value;}}

    private string _ID = "";
    private int _CODCOMANDA = 0;
    private string _CODBARRA = "";
    private string _Descricao = "";
    private int _CODVENDEDOR = 0;
    /// <summary>
    /// Dates start as new DateTime(), which equals DateTime.MinValue (midnight, 1 January of year
    /// 1). An unset DATA, HORA or DTMVTO therefore reads as that value, unlike the client record,
    /// whose dates start at its creation time.
    /// </summary>
    private DateTime _DATA = new DateTime();
    private int _TERMINAL = 0;
    private int _STATUS = 0;
    private decimal _QTDE = 0;
    private decimal _VLRTOTAL = 0;
    private DateTime _HORA = new DateTime();
    private decimal _PRECOVENDA = 0;
    private int _LUGARMESA = 0;
    private DateTime _DTMVTO = new DateTime();
  }
}
