/*
 * Loads and saves one CDCFOP row through the mdlCrud base, whose db and sa run the query and the
 * write. Tab holds the current record: Open fills it by id, Save writes it, and Assign copies
 * another instance's record into it.
 */
using System.Data;
using Draberix.Sql_Assistant;
using Draberix.Database; 

namespace DRABERIX.NFe31
{
    public class bsCDCFOP : mdlCrud
    {
        public CDCFOP Tab { get; set; }

        public bsCDCFOP(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
            Tab = new CDCFOP();
        }

        /// <summary>
        /// If no row has this CODCFOP, Tab keeps whatever it held before, so a miss is not
        /// signalled and earlier values remain.
        /// </summary>
        public override void Open(int id)
        {
            DataSet dsT = db.AsDataset(" Select * from CDCFOP where CODCFOP = " + id.ToString());
            if( (dsT.Tables.Count != 0) && (dsT.Tables[0].Rows.Count != 0))
            {
                Tab.CODCFOP = Draberix.Class.ConvertValue.ToInt("CODCFOP", dsT);
				Tab.DESCRICAO = Draberix.Class.ConvertValue.ToString("DESCRICAO", dsT);
				Tab.OBS = Draberix.Class.ConvertValue.ToString("OBS", dsT);
            }
        }

        public void Assign(bsCDCFOP bs)
        {
            Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// sa is cleared first so fields from an earlier save are not sent again; only DESCRICAO
        /// and OBS are written, never the key. Any enmCrud value other than Insert takes the update
        /// path keyed on Tab.CODCFOP.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "CDCFOP";
            sa.AddField("DESCRICAO", Tab.DESCRICAO);
			sa.AddField("OBS", Tab.OBS);
            bool result = false;
            if( tp == enmCrud.Insert)
            {
                int newID;
                // The database assigns CODCFOP and Insert reports it through newID, which is
                // copied into Tab so a later Update targets the new row.
                result = sa.Insert(out newID, "CODCFOP");
                Tab.CODCFOP = newID;
            }
            else
            {
                result = sa.Update(" where CODCFOP = " + Tab.CODCFOP.ToString());
            }
            return result;
        }
    }
}
