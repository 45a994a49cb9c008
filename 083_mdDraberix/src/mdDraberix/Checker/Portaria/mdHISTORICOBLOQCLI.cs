/*
 * Carries one record of an id, a client code, two untyped date values, a text and a type as
 * read-write properties over private fields.
 */
using System;


namespace mdDraberix.Checker.Portaria {
  public class mdHISTORICOBLOQCLI {
    public int IDHISTORICOBLOQCLI { get { return _IDHISTORICOBLOQCLI; } set { _IDHISTORICOBLOQCLI = value; } }
    public int CODCLI { get { return _CODCLI; } set { _CODCLI = value; } }
    /// <summary>
    /// DTBLOQUEIO and DTDESBLOQUEIO are typed object and start null, so they can hold null or a
    /// value of any type. Callers must test and cast them before use.
    /// </summary>
    public System.Object DTBLOQUEIO { get { return _DTBLOQUEIO; } set { _DTBLOQUEIO = value; } }
    public System.Object DTDESBLOQUEIO { get { return _DTDESBLOQUEIO; } set { _DTDESBLOQUEIO = value; } }
    public string MOTIVOBLOQUEIO { get { return _MOTIVOBLOQUEIO; } set { _MOTIVOBLOQUEIO = value; } }
    public int TIPOBLOQUEIO { get { return _TIPOBLOQUEIO; } set { _TIPOBLOQUEIO = value; } }

    private int _IDHISTORICOBLOQCLI = 0;
    private int _CODCLI = 0;
    private System.Object _DTBLOQUEIO = null;
    private System.Object _DTDESBLOQUEIO = null;
    private string _MOTIVOBLOQUEIO = "";
    private int _TIPOBLOQUEIO = 0;
  }
  }
