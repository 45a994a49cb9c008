/*
 * Holds one CMTCOMANDAS row in memory and moves it to and from the database. bsCMTCOMANDAS keeps
 * the row in _Tab. Open fills it from the row whose CODCOMANDA matches. Save writes HABILITADO and
 * STATUS back through the inherited SQL assistant, either inserting or updating according to the
 * enmCrud value passed in.
 */
using Draberix.Sql_Assistant;
using Draberix.Database;
using System.Data;
using Draberix.Class;

public class CMTCOMANDAS
{
    public int CODCOMANDA
    {
        get { return _CODCOMANDA; }
        set { _CODCOMANDA = value; }
    }
    public string HABILITADO
    {
        get { return _HABILITADO; }
        set { _HABILITADO = value; }
    }
    public int STATUS
    {
        get { return _STATUS; }
        set { _STATUS = value; }
    }
    /// <summary>
    /// Copies the three values one at a time, so this object stays separate from tb and later
    /// changes to one do not reach the other.
    /// </summary>
    public void Assign(CMTCOMANDAS tb)
    {
        CODCOMANDA = tb.CODCOMANDA;
        HABILITADO = tb.HABILITADO;
        STATUS = tb.STATUS;
    }

    //VARIÁVEIS PRIVADAS 
    private int _CODCOMANDA = 0;
    private string _HABILITADO = "";
    private int _STATUS = 0;

}

public class bsCMTCOMANDAS : mdlCrud
{
    private CMTCOMANDAS _Tab = new CMTCOMANDAS();

    public bsCMTCOMANDAS(DatabaseConnection adb, SqlAssistant asa)
        : base(adb, asa) { }

    public CMTCOMANDAS Tab
    {
        get { return _Tab; }
        set { _Tab = value; }
    }

    public override void Open(int id)
    {
        DataSet ds = base.db.AsDataset(" Select * from CMTCOMANDAS where CODCOMANDA = " + id.ToString());
        // The fields change only when a row comes back, so an unknown code leaves the values
        // already held in _Tab.
        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            _Tab.CODCOMANDA = ConvertValue.ToInt("CODCOMANDA",ds);
            _Tab.HABILITADO = ConvertValue.ToString("HABILITADO",ds);
            _Tab.STATUS = ConvertValue.ToInt("STATUS",ds);
        }
    }

    public void Assign(bsCMTCOMANDAS bs)
    {
        _Tab.Assign(bs.Tab);
   }

    public override bool Save(enmCrud tp)
    {
        // Clearing first drops fields queued by an earlier save on the shared assistant.
        // CODCOMANDA is never added as a field; it serves only as the update key.
        sa.Clear();

        sa.Table = "CMTCOMANDAS";

        sa.AddField("HABILITADO", _Tab.HABILITADO);
        sa.AddField("STATUS", _Tab.STATUS);

        if (tp == enmCrud.Insert)
        {
            return sa.Insert("CODCOMANDA");
        }
        else
        {
            return sa.Update(" where CODCOMANDA = " + _Tab.CODCOMANDA.ToString());
        }
    }

}
