/*
 * Loads and saves CDMUNICIPIOS rows, each tying a MUNICIPIO name and a CODIBGE text to an
 * IDESTADO. bsCDMUNICIPIOS holds one row in Tab. Open fills Tab by IDMUNICIPIO, and Save pushes
 * IDESTADO, MUNICIPIO and CODIBGE through the SQL helper, either as an insert or as an update
 * keyed on Tab.IDMUNICIPIO.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS
{
    public class CDMUNICIPIOS
    {
        public CDMUNICIPIOS() 
        {
            MUNICIPIO = "";
            CODIBGE = ""; 
        }

        public int IDMUNICIPIO { get; set; }
        public int IDESTADO { get; set; }
        public String MUNICIPIO { get; set; }
        public String CODIBGE { get; set; }
        /// <summary>
        /// Strings are immutable, so after this copy, editing either object's fields does not
        /// change the other.
        /// </summary>
        public void Assign(CDMUNICIPIOS tb) 
        {
            IDMUNICIPIO = tb.IDMUNICIPIO;
            IDESTADO = tb.IDESTADO;
            MUNICIPIO = tb.MUNICIPIO;
            CODIBGE = tb.CODIBGE;
        }
    }

    public class bsCDMUNICIPIOS : mdlCrud
    {
        public bsCDMUNICIPIOS(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa){ Tab = new CDMUNICIPIOS(); }
        public override void Open(int id)
        {
           DataSet ds = db.AsDataset(" Select * from CDMUNICIPIOS where IDMUNICIPIO = " + id.ToString());
           // With no match Tab keeps its earlier values, so Tab alone cannot show whether the
           // lookup found a row.
           if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
           {
              Tab.IDMUNICIPIO = ConvertValue.ToInt("IDMUNICIPIO",ds);
              Tab.IDESTADO = ConvertValue.ToInt("IDESTADO",ds);
              Tab.MUNICIPIO = ConvertValue.ToString("MUNICIPIO",ds);
              Tab.CODIBGE = ConvertValue.ToString("CODIBGE",ds);
           }
        }
        public CDMUNICIPIOS Tab {get;set;}
        public void Assign(bsCDMUNICIPIOS bs)
        {
            Tab.Assign(bs.Tab);                         
        }        
        public override Boolean Save(enmCrud tp)
        {                       
            sa.Clear();
            sa.Table = "CDMUNICIPIOS";
            sa.AddField("IDESTADO",Tab.IDESTADO);
            sa.AddField("MUNICIPIO",Tab.MUNICIPIO);
            sa.AddField("CODIBGE",Tab.CODIBGE);
            // Any enmCrud value other than Insert takes the update branch.
            if (tp == enmCrud.Insert)
            {
              int id;
              var ok =  sa.Insert(out id, "IDMUNICIPIO");
              Tab.IDMUNICIPIO = id;              
              return ok;
            }
            else
            {
              // Update relies on Tab.IDMUNICIPIO having been set by Open or by an earlier insert;
              // a new Tab still holds 0 here.
              return sa.Update(" where IDMUNICIPIO = " + Tab.IDMUNICIPIO.ToString());
            }
        }
    }
}
