/*
 * Reads and writes CDCFOP rows through Tab. Open fills Tab from the row with a given code, and
 * Save sends the description and notes as an insert or an update.
 */
using System.Data;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;
using Draberix.Functions;

namespace DRABERIX.NFe2
{
    public class bsCDCFOP : mdlCrud
    {
        public bsCDCFOP(DatabaseConnection adb, SqlAssistant asa) :
            base(adb, asa)
        {
            Tab = new CDCFOP();
        }

        public CDCFOP Tab { get; set; }

        public override void Open(int id)
        {
            DataSet ds = db.AsDataset(" Select * from CDCFOP where CODCFOP = " + id.ToString());
            // When no row matches, Tab is left unchanged, not cleared.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                Tab.CODCFOP = ConvertValue.ToInt("CODCFOP", ds);
                Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO", ds);
                Tab.OBS = ConvertValue.ToString("OBS",ds);
            }
        }
        public void Assign(bsCDCFOP bs)
        {
            Tab.Assign(bs.Tab);
        }
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "CDCFOP";
            sa.AddField("DESCRICAO", Tab.DESCRICAO);
            sa.AddField("OBS", Tab.OBS);

            bool resp = false;
            if (tp == enmCrud.Insert)
            {
                int id;
                // CODCFOP is not sent as a field. The insert returns the new key, which is written
                // back so that a later Save with Update targets the same row.
                resp = sa.Insert(out id, "CODCFOP");
                Tab.CODCFOP = id;
            }
            else resp = sa.Update(" where CODCFOP = " + Tab.CODCFOP.ToString());
            return resp;
        }
    }
}
