/*
 * Reads and writes one RETORNO_TRANSACAO row through the RETORNO_TRANSACAO object held in Tab.
 * Open selects the row by CODTRANSACAO and copies its columns into Tab. Save rebuilds the field
 * list on the sa assistant from Tab, then does one of two things: it inserts a row and stores the
 * generated CODTRANSACAO back into Tab, or it updates the row whose key Tab already holds. Tab
 * must be filled, by Open or by the caller, before Save is called.
 */
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;

namespace DRABERIX.NFe2
{
    public class bsRETORNO_TRANSACAO : mdlCrud
    {
        private RETORNO_TRANSACAO _Tab = new RETORNO_TRANSACAO();
        public bsRETORNO_TRANSACAO(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
        }

        public DRABERIX.NFe2.RETORNO_TRANSACAO Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }

        public override void Open(int id)
        {
            System.Data.DataSet vDs = this.db.AsDataset(" Select * from RETORNO_TRANSACAO where CODTRANSACAO = " + id.ToString());
            // If the query returns no table or no row, Tab keeps whatever values it had before the
            // call.
            if ((vDs.Tables.Count != 0) && (vDs.Tables[0].Rows.Count != 0))
            {
                this._Tab.CODTRANSACAO = Draberix.Class.ConvertValue.ToInt("CODTRANSACAO", vDs);
this._Tab.CODTPTRANSACAO = Draberix.Class.ConvertValue.ToInt("CODTPTRANSACAO", vDs);
this._Tab.CODMOTIVO = Draberix.Class.ConvertValue.ToInt("CODMOTIVO", vDs);
this._Tab.MOTIVO = Draberix.Class.ConvertValue.ToString("MOTIVO", vDs);
this._Tab.DTTRANSACAO = Draberix.Class.ConvertValue.ToDateTime("DTTRANSACAO", vDs);
this._Tab.IDNOTA = Draberix.Class.ConvertValue.ToInt("IDNOTA", vDs);}
        }

        public void Assign(bsRETORNO_TRANSACAO bs)
        {
            this._Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            // Clear drops any table and fields left on the assistant by an earlier call, so only
            // this row's columns are sent.
            this.sa.Clear();
			this.sa.Table = "RETORNO_TRANSACAO";

			this.sa.AddField("CODTPTRANSACAO", this._Tab.CODTPTRANSACAO);
			
			this.sa.AddField("CODMOTIVO", this._Tab.CODMOTIVO);
			
			this.sa.AddField("MOTIVO", this._Tab.MOTIVO);
			
			this.sa.AddField("DTTRANSACAO", enmTypeDateField.DateTime, this.Tab.DTTRANSACAO);
			
			// An IDNOTA of 0 or less is left out of the field list, so an insert omits that column
			// and an update leaves the stored IDNOTA unchanged.
			if (Tab.IDNOTA>0)
			{
				this.sa.AddField("IDNOTA", this.Tab.IDNOTA);
			}
			
            int newId = 0;
            bool vOK = false;

            if (tp == enmCrud.Insert)
            {

				// Naming the key column makes the assistant return the new CODTRANSACAO in newId.
				// Copying it into Tab lets a later Update target the inserted row instead of the
				// old key.
				vOK = this.sa.Insert(out newId , "CODTRANSACAO");
                this._Tab.CODTRANSACAO = newId;

            }
            else
            {
                vOK = this.sa.Update(" where CODTRANSACAO = " + this._Tab.CODTRANSACAO.ToString());
            }

            return vOK;
        }
    }
}
