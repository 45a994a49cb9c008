/*
 * Carries one tab's settings as read-write properties over private fields. VLRDESCONTO and
 * PERCDESCONTO sit side by side, and nothing here combines them, applies them or checks
 * VLRCONSUMACAO against VLRLIMITE.
 */
namespace mdDraberix.Checker.Portaria {
  /// <summary>
  /// One tab (CMTCOMANDAS): its code, whether it is enabled (S/N), status, discount, limit and consumption.
  /// </summary>
  public class mdCOMANDAS {
    public int CODCOMANDA {get { return _CODCOMANDA; } set {_CODCOMANDA =value;}}
    public string HABILITADO {get { return _HABILITADO; } set {_HABILITADO =value;}}
    public int STATUS {get { return _STATUS; } set {_STATUS =value;}}
    public decimal VLRDESCONTO {get { return _VLRDESCONTO; } set {_VLRDESCONTO =value;}}
    public decimal PERCDESCONTO {get { return _PERCDESCONTO; } set {_PERCDESCONTO =value;}}
    public decimal VLRLIMITE {get { return _VLRLIMITE; } set {_VLRLIMITE =value;}}
    public decimal VLRCONSUMACAO {get { return _VLRCONSUMACAO; } set {_VLRCONSUMACAO =value;}}

    private int _CODCOMANDA = 0;
    /// <summary>
    /// HABILITADO starts as the empty string, so a fresh instance holds neither S nor N until it is
    /// set. The setter accepts any other text as well.
    /// </summary>
    private string _HABILITADO = "";
    private int _STATUS = 0;
    private decimal _VLRDESCONTO = 0;
    private decimal _PERCDESCONTO = 0;
    private decimal _VLRLIMITE = 0;
    private decimal _VLRCONSUMACAO = 0;
  }
}
