/*
 * Loads and stores one LANC_FIN_RATEIOS row. Open fills the Tab object from a query by key, and
 * Save writes Tab's fields back through the SqlAssistant inherited from mdlCrud. Assign copies
 * another instance's values into this one. Tab is the only state, so callers load or fill it
 * before calling Save.
 */
using System.Data;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.Data
{
    public class bsLANC_FIN_RATEIOS : mdlCrud
    {
        LANC_FIN_RATEIOS _Tab = new LANC_FIN_RATEIOS();

        public bsLANC_FIN_RATEIOS(DatabaseConnection adb, SqlAssistant asa): base(adb, asa)
        {
        }

        public LANC_FIN_RATEIOS Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
      
        public override void Open(int id) 
        {
            // The id is concatenated as an integer, so the query text holds only digits and an
            // optional minus sign.
            DataSet ds = db.AsDataset(" Select * from LANC_FIN_RATEIOS where IDLANCRATEIOS = "+id.ToString());
            // With no table or no matching row, Tab keeps whatever values it already had, and the
            // failed lookup is not signalled to the caller.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {                 
                _Tab.IDLANCRATEIOS = ConvertValue.ToInt("IDLANCRATEIOS", ds);
                _Tab.IDLANCFIN = ConvertValue.ToInt("IDLANCFIN", ds);
                _Tab.IDCUSTO = ConvertValue.ToInt("IDCUSTO", ds);
                _Tab.IDPLANOCONTAS = ConvertValue.ToInt("IDPLANOCONTAS", ds);
                _Tab.VLRRATEIO = ConvertValue.ToDecimal("VLRRATEIO", ds);
                _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                _Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                _Tab.IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
                _Tab.ENVIADO = ConvertValue.ToString("ENVIADO", ds);
            }
        }
            
        public void Assign(bsLANC_FIN_RATEIOS bs)
        {
            _Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "LANC_FIN_RATEIOS";
            sa.AddField("IDLANCFIN", _Tab.IDLANCFIN);
            sa.AddField("IDCUSTO", _Tab.IDCUSTO);
            sa.AddField("IDPLANOCONTAS", _Tab.IDPLANOCONTAS);
            sa.AddField("VLRRATEIO", _Tab.VLRRATEIO);
            sa.AddField("DTALTER", enmTypeDateField.Date, _Tab.DTALTER);
            sa.AddField("HRALTER", enmTypeDateField.Time, _Tab.HRALTER);
            sa.AddField("IDSERVER", _Tab.IDSERVER);
            sa.AddField("ENVIADO", _Tab.ENVIADO);

            if (tp == enmCrud.Insert)
            {
              // The key column is named rather than sent as a field. The new key is not copied
              // back, so Tab.IDLANCRATEIOS keeps its earlier value after an insert.
              return sa.Insert("IDLANCRATEIOS");
            }
            else
            {
              // Update needs Tab.IDLANCRATEIOS to be set. For example, after Open(12) the
              // condition is where IDLANCRATEIOS = 12.
              return sa.Update(" where IDLANCRATEIOS = " + _Tab.IDLANCRATEIOS.ToString());    
            }
        }
   
    }   
}
