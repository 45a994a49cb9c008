/*
 * Holds one CDPAISES row, the country name and CODBACEN, in a CDPAISES object; bsCDPAISES loads it
 * by IDPAIS, copies it and saves it through the mdlCrud base.
 */
namespace DRABERIX.NFe2
{
    public class CDPAISES
    {
        public CDPAISES()
        {
            PAIS = "";
            CODBACEN = "";
        }

        public int IDPAIS { get; set; }
        public string PAIS { get; set; }
        public string CODBACEN { get; set; }

        public void Assign(CDPAISES tb)
        {
            IDPAIS = tb.IDPAIS;
            PAIS = tb.PAIS;
            CODBACEN = tb.CODBACEN;
        }
    }

    public class bsCDPAISES : Draberix.Sql_Assistant.mdlCrud
    {
        public bsCDPAISES(Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new CDPAISES();
        }

        public CDPAISES Tab { get; set; }

        public override void Open(int id)
        {
            System.Data.DataSet rs = base.db.AsDataset(" Select * from CDPAISES where IDPAIS = " + id.ToString());

            // With no match, Tab is left as it was.
            if (rs.Tables.Count != 0 && (rs.Tables)[0].Rows.Count != 0)
            {
                Tab.IDPAIS = Draberix.Class.ConvertValue.ToInt("IDPAIS", rs);
                Tab.PAIS = Draberix.Class.ConvertValue.ToString("PAIS", rs);
                Tab.CODBACEN = Draberix.Class.ConvertValue.ToString("CODBACEN", rs);
            }
        }

        /// <summary>
        /// Copies the Tab data only, not the connection or assistant.
        /// </summary>
        public void Assign(bsCDPAISES bs)
        {
            Tab.Assign(bs.Tab);
        }

        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            base.sa.Clear();
            base.sa.Table = "CDPAISES";
            // IDPAIS is not among the written fields; on insert it comes back from the assistant
            // into Tab, and on update it selects the row.
            base.sa.AddField("PAIS", Tab.PAIS);
            base.sa.AddField("CODBACEN", Tab.CODBACEN);

            bool Ssim = false;

            // The enmCrud value zero means insert; anything else is an update by Tab.IDPAIS.
            if (tp == 0)
            {
                int xId;
                Ssim = base.sa.Insert(out xId, "IDPAIS");
                Tab.IDPAIS = xId;
            }
            else
            {
                Ssim = base.sa.Update(" where IDPAIS = " + Tab.IDPAIS.ToString());
            }

            return Ssim;
        }

    }
}
