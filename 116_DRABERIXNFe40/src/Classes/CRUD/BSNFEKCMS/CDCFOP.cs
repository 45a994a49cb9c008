/*
 * Maps one row of the CDCFOP table to a plain object and back. CDCFOP carries the three column
 * values, and bsCDCFOP, built on mdlCrud with a database connection and an SQL helper, fills its
 * Tab from the row chosen in Open. Save then writes Tab back, either as a new row or as an update
 * of the row whose CODCFOP equals Tab.CODCFOP, so Open or an insert must set that key before an
 * update.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS
{
    public class CDCFOP
    {
        public CDCFOP() 
        {
            DESCRICAO = "";
            OBS = ""; 
        }

        public int CODCFOP { get; set; }
        public String DESCRICAO { get; set; }
        public String OBS { get; set; }
        /// <summary>
        /// Copies the key too, so after the call this object names the same row as tb.
        /// </summary>
        public void Assign(CDCFOP tb) 
        {
            CODCFOP = tb.CODCFOP;
            DESCRICAO = tb.DESCRICAO;
            OBS = tb.OBS;
        }
    }

    public class bsCDCFOP : mdlCrud
    {
        public bsCDCFOP(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa){ Tab = new CDCFOP(); }
        public override void Open(int id)
        {
           DataSet ds = db.AsDataset(" Select * from CDCFOP where CODCFOP = " + id.ToString());
           // When no row matches, Tab keeps whatever values it held before, so a missing id is not
           // reported.
           if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
           {
              Tab.CODCFOP = ConvertValue.ToInt("CODCFOP",ds);
              Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO",ds);
              Tab.OBS = ConvertValue.ToString("OBS",ds);
           }
        }
        public CDCFOP Tab {get;set;}
        public void Assign(bsCDCFOP bs)
        {
            Tab.Assign(bs.Tab);                         
        }        
        public override Boolean Save(enmCrud tp)
        {                       
            // Clear empties fields left in the helper by any earlier statement before this one is
            // built.
            sa.Clear();
            sa.Table = "CDCFOP";
            sa.AddField("DESCRICAO",Tab.DESCRICAO);
            sa.AddField("OBS",Tab.OBS);
            if (tp == enmCrud.Insert)
            {
              int id;
              // The key comes back through id and is stored in Tab, so a later Save with an update
              // targets the newly inserted row.
              var ok =  sa.Insert(out id, "CODCFOP");
              Tab.CODCFOP = id;              
              return ok;
            }
            else
            {
              return sa.Update(" where CODCFOP = " + Tab.CODCFOP.ToString());
            }
        }
    }
}
