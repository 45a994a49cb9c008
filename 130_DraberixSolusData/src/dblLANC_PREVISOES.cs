/*
 * Pairs a row holder for LANC_PREVISOES with a class that reads and writes that row. The holder's
 * dates default to the moment of construction, and Assign copies all seven fields. The CRUD class
 * fills its Tab from a query in Open and writes Tab back in Save. Save stores each DT column's
 * date part and each HR column's time part separately. After a successful insert, Save puts the
 * generated key into Tab, so a later update on the same object targets the new row.
 */
using System;
using System.Data;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.Data
{
    public class LANC_PREVISOES
    {
        int _IDLANCPREVISOES = 0;
        /// <summary>
        /// Each DateTime field starts at the time the object is created, so a new unsaved record
        /// already carries current date and time values.
        /// </summary>
        DateTime _DTLANCPREV = DateTime.Now;
        DateTime _HRLANCPREV = DateTime.Now;
        DateTime _DTALTER = DateTime.Now;
        DateTime _HRALTER = DateTime.Now;
        int _IDSERVER = 0;
        string _ENVIADO = "";

        public int IDLANCPREVISOES
        {
            get { return _IDLANCPREVISOES; }
            set { _IDLANCPREVISOES = value; }
        }
        public DateTime DTLANCPREV
        {
            get { return _DTLANCPREV; }
            set { _DTLANCPREV = value; }
        }
        public DateTime HRLANCPREV
        {
            get { return _HRLANCPREV; }
            set { _HRLANCPREV = value; }
        }
        public DateTime DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }
        public DateTime HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }
        public int IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }
        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        /// <summary>
        /// Copies every field including the key, so after the call both objects hold the same
        /// IDLANCPREVISOES.
        /// </summary>
        public void Assign(LANC_PREVISOES tb)
        {
            IDLANCPREVISOES=tb.IDLANCPREVISOES;
            DTLANCPREV=tb.DTLANCPREV;
            HRLANCPREV=tb.HRLANCPREV;
            DTALTER=tb.DTALTER;
            HRALTER=tb.HRALTER;
            IDSERVER=tb.IDSERVER;
            ENVIADO=tb.ENVIADO;
        }
    }

    public class bsLANC_PREVISOES : mdlCrud
    {
        LANC_PREVISOES _Tab = new LANC_PREVISOES();

        public bsLANC_PREVISOES(DatabaseConnection adb, SqlAssistant asa): base(adb, asa)
        {
        }

        public LANC_PREVISOES Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
      
        public override void Open(int id) 
        {
            DataSet ds = db.AsDataset(" Select * from LANC_PREVISOES where IDLANCPREVISOES = "+id.ToString());
            // When no row matches, Tab is left untouched and no error is raised.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {                 
                _Tab.IDLANCPREVISOES = ConvertValue.ToInt("IDLANCPREVISOES", ds);
                _Tab.DTLANCPREV = ConvertValue.ToDateTime("DTLANCPREV", ds);
                _Tab.HRLANCPREV = ConvertValue.ToDateTime("HRLANCPREV", ds);
                _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                _Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                _Tab.IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
                _Tab.ENVIADO = ConvertValue.ToString("ENVIADO", ds);
            }
        }
            
        /// <summary>
        /// Copies the other object's Tab values into this object's own Tab instance; the two
        /// objects do not end up sharing one instance.
        /// </summary>
        public void Assign(bsLANC_PREVISOES bs)
        {
            _Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "LANC_PREVISOES";
            // The key is left out of the field list. Insert receives only its column name, and
            // Update uses the key in the where clause.
            sa.AddField("DTLANCPREV", enmTypeDateField.Date, _Tab.DTLANCPREV);
            sa.AddField("HRLANCPREV", enmTypeDateField.Time, _Tab.HRLANCPREV);
            sa.AddField("DTALTER", enmTypeDateField.Date, _Tab.DTALTER);
            sa.AddField("HRALTER", enmTypeDateField.Time, _Tab.HRALTER);
            sa.AddField("IDSERVER", _Tab.IDSERVER);
            sa.AddField("ENVIADO", _Tab.ENVIADO);


            if (tp == enmCrud.Insert)
            {
                int val = 0;
                // On success val holds the new key, say 41. That key goes into Tab, so a following
                // Save(enmCrud.Update) writes where IDLANCPREVISOES = 41.
                if (sa.Insert(out val, "IDLANCPREVISOES"))
                {
                    Tab.IDLANCPREVISOES = val;
                    return true;
                }
                else
                {
                    // A failed insert resets the key to 0, so a later update would target
                    // IDLANCPREVISOES = 0 rather than whatever row Tab held before.
                    Tab.IDLANCPREVISOES = 0;
                    return false;
                }

            }
            else
            {
              return sa.Update(" where IDLANCPREVISOES = " + _Tab.IDLANCPREVISOES.ToString());    
            }
        }
   
    }   
}
