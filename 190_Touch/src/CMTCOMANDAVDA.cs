/*
 * Holds one CMTCOMANDAVDA item row in memory and loads, saves and deletes rows through the SQL
 * assistant inherited from mdlCrud. bsCMTCOMANDAVDA keeps the row in _Tab. Open reads it by ID.
 * Save sends every column except ID and, on insert, stores the ID the assistant hands back. Delete
 * removes several rows at once from a list of IDs given as text. The NUMPESSOAS property maps to
 * the column NRPESSOAS in both directions.
 */
using System;
using System.Collections.Generic;
using Draberix.Sql_Assistant;
using Draberix.Database;
using System.Data;
using Draberix.Class;


public class CMTCOMANDAVDA
{
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }
    public int CODCOMANDA
    {
        get { return _CODCOMANDA; }
        set { _CODCOMANDA = value; }
    }
    public string CODBARRA
    {
        get { return _CODBARRA; }
        set { _CODBARRA = value; }
    }
    public int CODVENDEDOR
    {
        get { return _CODVENDEDOR; }
        set { _CODVENDEDOR = value; }
    }
    public DateTime DATA
    {
        get { return _DATA; }
        set { _DATA = value; }
    }
    public int TERMINAL
    {
        get { return _TERMINAL; }
        set { _TERMINAL = value; }
    }
    public int STATUS
    {
        get { return _STATUS; }
        set { _STATUS = value; }
    }
    public decimal QTDE
    {
        get { return _QTDE; }
        set { _QTDE = value; }
    }
    public decimal VLRTOTAL
    {
        get { return _VLRTOTAL; }
        set { _VLRTOTAL = value; }
    }
    public DateTime HORA
    {
        get { return _HORA; }
        set { _HORA = value; }
    }
    public decimal PRECOVENDA
    {
        get { return _PRECOVENDA; }
        set { _PRECOVENDA = value; }
    }
    public int LUGARMESA
    {
        get { return _LUGARMESA; }
        set { _LUGARMESA = value; }
    }
    public DateTime DTMOVTO
    {
        get { return _DTMOVTO; }
        set { _DTMOVTO = value; }
    }
    public int CODMESA
    {
        get { return _CODMESA; }
        set { _CODMESA = value; }
    }
    public int NUMPESSOAS
    {
        get { return _NumPessoas; }
        set { _NumPessoas = value; }
    }
    public void Assign(CMTCOMANDAVDA tb)
    {
        ID = tb.ID;
        CODCOMANDA = tb.CODCOMANDA;
        CODBARRA = tb.CODBARRA;
        CODVENDEDOR = tb.CODVENDEDOR;
        DATA = tb.DATA;
        TERMINAL = tb.TERMINAL;
        STATUS = tb.STATUS;
        QTDE = tb.QTDE;
        VLRTOTAL = tb.VLRTOTAL;
        HORA = tb.HORA;
        PRECOVENDA = tb.PRECOVENDA;
        LUGARMESA = tb.LUGARMESA;
        DTMOVTO = tb.DTMOVTO;
        CODMESA = tb.CODMESA;
        // Writes the backing field directly, which has the same effect as going through the
        // NUMPESSOAS setter.
        _NumPessoas = tb.NUMPESSOAS;
    }

    //VARIÁVEIS PRIVADAS 
    private int _ID = 0;
    private int _CODCOMANDA = 0;
    private int _CODMESA = 0;
    private string _CODBARRA = "";
    private int _CODVENDEDOR = 0;
    /// <summary>
    /// The three date fields default to the moment the object is built, so an item saved without
    /// setting them carries its creation time.
    /// </summary>
    private DateTime _DATA = DateTime.Now; 
    private int _TERMINAL = 0;
    private int _STATUS = 0;
    private decimal _QTDE = 0;
    private decimal _VLRTOTAL = 0;
    private DateTime _HORA = DateTime.Now; 
    private decimal _PRECOVENDA = 0;
    private int _LUGARMESA = 0;
    private DateTime _DTMOVTO = DateTime.Now; 
    /// <summary>
    /// Starts at one person rather than zero for an item created without a count.
    /// </summary>
    private int _NumPessoas = 1;
}

public class bsCMTCOMANDAVDA : mdlCrud
{
    private CMTCOMANDAVDA _Tab = new CMTCOMANDAVDA();

    public bsCMTCOMANDAVDA(DatabaseConnection adb, SqlAssistant asa)
        : base(adb, asa) { }

    public CMTCOMANDAVDA Tab
    {
        get { return _Tab; }
        set { _Tab = value; }
    }

    public override void Open(int id)
    {
        // Reads by ID. When no row matches, _Tab keeps its earlier values, including the defaults
        // set at construction.
        DataSet ds = base.db.AsDataset(" Select * from CMTCOMANDAVDA where ID = " + id.ToString());
        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            _Tab.ID = ConvertValue.ToInt("ID",ds);
            _Tab.CODCOMANDA = ConvertValue.ToInt("CODCOMANDA",ds);
            _Tab.CODBARRA = ConvertValue.ToString("CODBARRA",ds);
            _Tab.CODVENDEDOR = ConvertValue.ToInt("CODVENDEDOR",ds);
            _Tab.DATA = ConvertValue.ToDateTime("DATA",ds);
            _Tab.TERMINAL = ConvertValue.ToInt("TERMINAL",ds);
            _Tab.STATUS = ConvertValue.ToInt("STATUS",ds);
            _Tab.QTDE = ConvertValue.ToDecimal("QTDE",ds);
            _Tab.VLRTOTAL = ConvertValue.ToDecimal("VLRTOTAL",ds);
            _Tab.HORA = ConvertValue.ToDateTime("HORA",ds);
            _Tab.PRECOVENDA = ConvertValue.ToDecimal("PRECOVENDA",ds);
            _Tab.LUGARMESA = ConvertValue.ToInt("LUGARMESA",ds);
            _Tab.DTMOVTO = ConvertValue.ToDateTime("DTMOVTO",ds);
            // The property is NUMPESSOAS but the column read is NRPESSOAS, the same name that Save
            // writes.
            _Tab.NUMPESSOAS = ConvertValue.ToInt("NRPESSOAS",ds);
        }
    }

    public void Assign(bsCMTCOMANDAVDA bs)
    {
        _Tab.Assign(bs.Tab);
    }

    public override bool Save(enmCrud tp)
    {
        sa.Clear();

        sa.Table = "CMTCOMANDAVDA";

        sa.AddField("CODCOMANDA", _Tab.CODCOMANDA);
        sa.AddField("CODBARRA", _Tab.CODBARRA);
        sa.AddField("CODVENDEDOR", _Tab.CODVENDEDOR);
        // DATA and DTMOVTO are passed with enmTypeDateField.Date and HORA with
        // enmTypeDateField.Time, so each column receives its DateTime with the kind named for it.
        sa.AddField("DATA", enmTypeDateField.Date ,_Tab.DATA);
        sa.AddField("TERMINAL", _Tab.TERMINAL);
        sa.AddField("STATUS", _Tab.STATUS);
        sa.AddField("QTDE", _Tab.QTDE);
        sa.AddField("VLRTOTAL", _Tab.VLRTOTAL);
        sa.AddField("HORA", enmTypeDateField.Time, _Tab.HORA);
        sa.AddField("PRECOVENDA", _Tab.PRECOVENDA);
        sa.AddField("LUGARMESA", _Tab.LUGARMESA);
        sa.AddField("DTMOVTO", enmTypeDateField.Date, _Tab.DTMOVTO);
        // IDMONTAGEM is written as 0 on every insert and update, because the item holds no value
        // for it.
        sa.AddField("IDMONTAGEM", 0);
        sa.AddField("NRPESSOAS", _Tab.NUMPESSOAS);

        if (tp == enmCrud.Insert)
        {
            int vID = 0;
            // _Tab.ID is replaced only when the insert succeeds. On failure it keeps its previous
            // value and false is returned.
            if (sa.Insert(out vID, "ID"))
            {
                _Tab.ID = vID;
                return true;
            }
            else
                return false;
        }
        else
        {
            // The row updated is the one whose ID _Tab holds at this moment. With the default 0,
            // the where clause targets ID 0.
            return sa.Update(" where ID = " + _Tab.ID.ToString());
        }
    }

    public void Delete(List<String> ids)
    {
        // Any exception, including a null list reaching FindAll, is caught and ignored, so the
        // caller gets no sign that the delete failed.
        try
        {
            sa.Clear();

            sa.Table = "CMTCOMANDAVDA";

            // Entries that int.TryParse rejects are dropped, so only whole numbers reach the SQL
            // text. For example, "3", "x", "7" becomes WHERE ID IN(3,7).
            List<String> idsValidos = ids.FindAll(delegate(String idItem) { int n; return int.TryParse(idItem, out n); });

            sa.Delete("WHERE ID IN(" + String.Join(",", idsValidos) + ")");

            // Clears the assistant again so the next user does not inherit this table name and
            // condition.
            sa.Clear();
        }
        catch { }
    }
}
