/*
 * Reads and writes single CDESTADOS rows, each with an IDPAIS, a SIGLA, an ESTADO name and a
 * CODIBGE text. bsCDESTADOS keeps one CDESTADOS in Tab. Open fills Tab from the row whose IDESTADO
 * matches. Save sends the four non-key columns through the SQL helper, either as an insert or as
 * an update keyed on Tab.IDESTADO.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS
{
    public class CDESTADOS
    {
        public CDESTADOS() 
        {
            // Strings start empty rather than null, so Save passes empty text for any field never
            // set.
            SIGLA = "";
            ESTADO = "";
            CODIBGE = ""; 
        }

        public int IDESTADO { get; set; }
        public int IDPAIS { get; set; }
        public String SIGLA { get; set; }
        public String ESTADO { get; set; }
        public String CODIBGE { get; set; }
        public void Assign(CDESTADOS tb) 
        {
            IDESTADO = tb.IDESTADO;
            IDPAIS = tb.IDPAIS;
            SIGLA = tb.SIGLA;
            ESTADO = tb.ESTADO;
            CODIBGE = tb.CODIBGE;
        }
    }

    public class bsCDESTADOS : mdlCrud
    {
        public bsCDESTADOS(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa){ Tab = new CDESTADOS(); }
        public override void Open(int id)
        {
           DataSet ds = db.AsDataset(" Select * from CDESTADOS where IDESTADO = " + id.ToString());
           // An unmatched id leaves Tab unchanged, including the IDESTADO it held before.
           if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
           {
              Tab.IDESTADO = ConvertValue.ToInt("IDESTADO",ds);
              Tab.IDPAIS = ConvertValue.ToInt("IDPAIS",ds);
              Tab.SIGLA = ConvertValue.ToString("SIGLA",ds);
              Tab.ESTADO = ConvertValue.ToString("ESTADO",ds);
              Tab.CODIBGE = ConvertValue.ToString("CODIBGE",ds);
           }
        }
        public CDESTADOS Tab {get;set;}
        public void Assign(bsCDESTADOS bs)
        {
            Tab.Assign(bs.Tab);                         
        }        
        public override Boolean Save(enmCrud tp)
        {                       
            sa.Clear();
            sa.Table = "CDESTADOS";
            // IDESTADO is not in the field list: on insert its value comes back from the helper,
            // and on update it only forms the WHERE clause.
            sa.AddField("IDPAIS",Tab.IDPAIS);
            sa.AddField("SIGLA",Tab.SIGLA);
            sa.AddField("ESTADO",Tab.ESTADO);
            sa.AddField("CODIBGE",Tab.CODIBGE);
            if (tp == enmCrud.Insert)
            {
              int id;
              // Tab.IDESTADO takes the value returned through id whatever ok turns out to be.
              var ok =  sa.Insert(out id, "IDESTADO");
              Tab.IDESTADO = id;              
              return ok;
            }
            else
            {
              return sa.Update(" where IDESTADO = " + Tab.IDESTADO.ToString());
            }
        }
    }
}
