/*
 * Loads and stores one row of the LANC_CONTAS table through a single held LANC_CONTAS model
 * instance. Open queries the row by IDLANCCONTAS and copies each column into that model, and Save
 * writes the model's fields back through the inherited SQL assistant, either as an insert or as an
 * update keyed on the same id. Callers fill or edit Tab between the two calls.
 */
using System;
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;
using System.Data;

namespace Draberix.Solus.Financeiro.DAL
{
    public  class bsLANC_CONTAS : mdlCrud
    {
        /// <summary>
        /// The one model instance that Open, Save and Assign all work on; replacing it through Tab
        /// changes what Save writes.
        /// </summary>
        private Draberix.Solus.Financeiro.ML.LANC_CONTAS _Tab = new Draberix.Solus.Financeiro.ML.LANC_CONTAS();

        public bsLANC_CONTAS(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {

        }

        public Draberix.Solus.Financeiro.ML.LANC_CONTAS Tab
        {
            get{return _Tab;}
            set{_Tab = value;}
        }
        
        public override void Open(int ID)
        {
            DataSet ds = db.AsDataset(" Select * from LANC_CONTAS where IDLANCCONTAS = " + ID.ToString());
            
            // When no row matches, the method returns without touching _Tab, so earlier values
            // stay in place and the caller gets no sign that the id was not found.
            if (ds.Tables.Count ==0 || ds.Tables[0].Rows.Count ==0)
                  return;
            
            _Tab.IDLANCCONTAS = ConvertValue.ToInt("IDLANCCONTAS", ds);
            _Tab.CODCONTA = ConvertValue.ToInt("CODCONTA", ds);
            _Tab.CODFORMA = ConvertValue.ToInt("CODFORMA", ds);
            _Tab.DTMOVTO = ConvertValue.ToDateTime("DTMOVTO", ds);
            _Tab.TIPOTRANS = ConvertValue.ToString("TIPOTRANS", ds);
            _Tab.NRCHEQUE = ConvertValue.ToString("NRCHEQUE", ds);
            _Tab.BAIXADO = ConvertValue.ToString("BAIXADO", ds);
            _Tab.HISTORICO = ConvertValue.ToString("HISTORICO", ds);
            _Tab.VLRTOTAL = ConvertValue.ToDecimal("VLRTOTAL", ds);
            _Tab.ESTORNOS = ConvertValue.ToString("ESTORNOS", ds);
            _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
            _Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
            _Tab.IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
            _Tab.ENVIADO = ConvertValue.ToString("ENVIADO", ds);
            _Tab.IDHISTORICOCONTAS = ConvertValue.ToInt("IDHISTORICOCONTAS", ds);
        }
        public void Assign(bsLANC_CONTAS bs)
        {
          // Fills this object's model from the other object's Tab, and _Tab stays the same
          // instance.
          _Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
             
             // Clearing first keeps fields added by an earlier Save on the same assistant from
             // being carried into this statement.
             sa.Clear();
             sa.Table = "LANC_CONTAS";
             sa.AddField("IDLANCCONTAS", _Tab.IDLANCCONTAS);
             sa.AddField("CODCONTA", _Tab.CODCONTA);
             sa.AddField("CODFORMA", _Tab.CODFORMA);
             // DTMOVTO is written with full date and time, while the change stamp is split into a
             // date-only DTALTER and a time-only HRALTER.
             sa.AddField("DTMOVTO", enmTypeDateField.DateTime, _Tab.DTMOVTO);
             sa.AddField("TIPOTRANS", _Tab.TIPOTRANS);
             sa.AddField("NRCHEQUE", _Tab.NRCHEQUE);
             sa.AddField("BAIXADO", _Tab.BAIXADO);
             sa.AddField("HISTORICO", _Tab.HISTORICO);
             sa.AddField("VLRTOTAL", _Tab.VLRTOTAL);
             sa.AddField("ESTORNOS", _Tab.ESTORNOS);
             sa.AddField("DTALTER", enmTypeDateField.Date, _Tab.DTALTER);
             sa.AddField("HRALTER", enmTypeDateField.Time, _Tab.HRALTER);
             sa.AddField("IDSERVER", _Tab.IDSERVER);
             sa.AddField("ENVIADO", _Tab.ENVIADO);
             sa.AddField("IDHISTORICOCONTAS", _Tab.IDHISTORICOCONTAS);
            
            // Every value other than Insert leads to the update branch.
            if (tp == enmCrud.Insert)
            {
              return sa.Insert("IDLANCCONTAS");
            }
            else
            {
               // The update targets the row whose id equals the model's current IDLANCCONTAS, so
               // the model must already hold that id, either from Open or set by the caller.
               return sa.Update(" where IDLANCCONTAS = " + _Tab.IDLANCCONTAS.ToString());
            }    
        }
    }
}
