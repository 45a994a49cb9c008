/*
 * Loads a TIPO_TRANSACAO row by CODTPTRANSACAO into Tab and writes Tab back. DESCRICAO is the only
 * column sent, and the key is never part of the field list.
 */
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;

namespace DRABERIX.NFe2
{
    public class bsTIPO_TRANSACAO : mdlCrud
    {
        private TIPO_TRANSACAO _Tab = new TIPO_TRANSACAO();
        public bsTIPO_TRANSACAO(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
        }

        public DRABERIX.NFe2.TIPO_TRANSACAO Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }

        public override void Open(int id)
        {
            System.Data.DataSet vDs = this.db.AsDataset(" Select * from TIPO_TRANSACAO where CODTPTRANSACAO = " + id.ToString());
            if ((vDs.Tables.Count != 0) && (vDs.Tables[0].Rows.Count != 0))
            {
                this._Tab.CODTPTRANSACAO = Draberix.Class.ConvertValue.ToInt("CODTPTRANSACAO", vDs);
this._Tab.DESCRICAO = Draberix.Class.ConvertValue.ToString("DESCRICAO", vDs);}
        }

        public void Assign(bsTIPO_TRANSACAO bs)
        {
            this._Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            this.sa.Clear();
			this.sa.Table = "TIPO_TRANSACAO";

			this.sa.AddField("DESCRICAO", this._Tab.DESCRICAO);
			
			bool vOK = false;

            if (tp == enmCrud.Insert)
            {

				// This call returns only success, so Tab.CODTPTRANSACAO keeps its previous value
				// after an insert and must be set before a later Update.
				vOK = this.sa.Insert("CODTPTRANSACAO");

            }
            else
            {
                // Only DESCRICAO changes, and the row is chosen by the key Tab currently holds.
                vOK = this.sa.Update(" where CODTPTRANSACAO = " + this._Tab.CODTPTRANSACAO.ToString());
            }

            return vOK;
        }
    }
}
