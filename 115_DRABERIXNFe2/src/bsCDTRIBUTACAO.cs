/*
 * Holds one CDTRIBUTACAO row, with ORIGEM, CST and a description, in a CDTRIBUTACAO object.
 * bsCDTRIBUTACAO loads, copies and saves it through the mdlCrud base, and ORIGEM serves as the
 * row's key throughout.
 */
namespace DRABERIX.NFe2
{
    public class CDTRIBUTACAO
    {
        public CDTRIBUTACAO()
        {
            DESCRICAO = "";
        }

        public int ORIGEM { get; set; }
        public int CST { get; set; }
        public string DESCRICAO { get; set; }

        public void Assign(CDTRIBUTACAO tb)
        {
            ORIGEM = tb.ORIGEM;
            CST = tb.CST;
            DESCRICAO = tb.DESCRICAO;
        }
    }

    public class bsCDTRIBUTACAO : Draberix.Sql_Assistant.mdlCrud
    {
        public bsCDTRIBUTACAO(Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new CDTRIBUTACAO();
        }

        public CDTRIBUTACAO Tab { get; set; }

        public override void Open(int id)
        {
            // Open's id is matched against ORIGEM, so callers pass an ORIGEM value here; with no
            // match, Tab is unchanged.
            System.Data.DataSet rs = base.db.AsDataset(" Select * from CDTRIBUTACAO where ORIGEM = " + id.ToString());

            if (rs.Tables.Count != 0 && (rs.Tables)[0].Rows.Count != 0)
            {
                Tab.ORIGEM = Draberix.Class.ConvertValue.ToInt("ORIGEM", rs);
                Tab.CST = Draberix.Class.ConvertValue.ToInt("CST", rs);
                Tab.DESCRICAO = Draberix.Class.ConvertValue.ToString("DESCRICAO", rs);
            }
        }

        public void Assign(bsCDTRIBUTACAO bs)
        {
            Tab.Assign(bs.Tab);
        }

        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            base.sa.Clear();
            base.sa.Table = "CDTRIBUTACAO";
            // ORIGEM is left out of the fields: an insert takes it back as the generated key, and
            // an update uses it only to pick the row.
            base.sa.AddField("CST", Tab.CST);
            base.sa.AddField("DESCRICAO", Tab.DESCRICAO);

            bool Ssim = false;

            // The enmCrud value zero inserts; any other value updates where ORIGEM equals
            // Tab.ORIGEM.
            if (tp == 0)
            {
                int xId;
                Ssim = base.sa.Insert(out xId, "ORIGEM");
                Tab.ORIGEM = xId;
            }
            else
            {
                Ssim = base.sa.Update(" where ORIGEM = " + Tab.ORIGEM.ToString());
            }

            return Ssim;
        }

    }
}
