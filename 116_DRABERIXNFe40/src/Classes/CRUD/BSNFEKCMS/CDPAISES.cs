/*
 * Reads and writes CDPAISES rows, each holding a PAIS name and a CODBACEN text under IDPAIS.
 * bsCDPAISES fills its Tab from the row chosen in Open. Save writes Tab back through the SQL
 * helper, either as a new row or as an update of the row whose IDPAIS equals Tab.IDPAIS.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS
{
    public class CDPAISES
    {
        public CDPAISES() 
        {
            PAIS = "";
            CODBACEN = ""; 
        }

        public int IDPAIS { get; set; }
        public String PAIS { get; set; }
        public String CODBACEN { get; set; }
        public void Assign(CDPAISES tb) 
        {
            IDPAIS = tb.IDPAIS;
            PAIS = tb.PAIS;
            CODBACEN = tb.CODBACEN;
        }
    }

    public class bsCDPAISES : mdlCrud
    {
        public bsCDPAISES(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa){ Tab = new CDPAISES(); }
        public override void Open(int id)
        {
           DataSet ds = db.AsDataset(" Select * from CDPAISES where IDPAIS = " + id.ToString());
           // Only a non-empty first table fills Tab; otherwise Tab is left as it was.
           if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
           {
              Tab.IDPAIS = ConvertValue.ToInt("IDPAIS",ds);
              Tab.PAIS = ConvertValue.ToString("PAIS",ds);
              Tab.CODBACEN = ConvertValue.ToString("CODBACEN",ds);
           }
        }
        public CDPAISES Tab {get;set;}
        public void Assign(bsCDPAISES bs)
        {
            Tab.Assign(bs.Tab);                         
        }        
        public override Boolean Save(enmCrud tp)
        {                       
            sa.Clear();
            sa.Table = "CDPAISES";
            // IDPAIS is left out, because the insert returns it and the update uses it only in the
            // WHERE clause.
            sa.AddField("PAIS",Tab.PAIS);
            sa.AddField("CODBACEN",Tab.CODBACEN);
            if (tp == enmCrud.Insert)
            {
              int id;
              // Storing the returned key in Tab lets the same object be saved again as an update.
              var ok =  sa.Insert(out id, "IDPAIS");
              Tab.IDPAIS = id;              
              return ok;
            }
            else
            {
              return sa.Update(" where IDPAIS = " + Tab.IDPAIS.ToString());
            }
        }
    }
}
