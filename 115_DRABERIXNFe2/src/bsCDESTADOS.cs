/*
 * Holds one row of the CDESTADOS table in a CDESTADOS object. bsCDESTADOS loads, copies and saves
 * that row through the mdlCrud base's connection and SQL assistant: Open fills Tab by IDESTADO,
 * and Save inserts or updates from Tab.
 */
namespace DRABERIX.NFe2
{
    public class CDESTADOS
    {
        public CDESTADOS()
        {
            SIGLA = "";
            ESTADO = "";
            CODIBGE = "";
        }

        public int IDESTADO { get; set; }
        public int IDPAIS { get; set; }
        public string SIGLA { get; set; }
        public string ESTADO { get; set; }
        public string CODIBGE { get; set; }

        /// <summary>
        /// Copies every field, id included, so the copy saves over the same row when updated.
        /// </summary>
        public void Assign(CDESTADOS tb)
        {
            IDESTADO = tb.IDESTADO;
            IDPAIS = tb.IDPAIS;
            SIGLA = tb.SIGLA;
            ESTADO = tb.ESTADO;
            CODIBGE = tb.CODIBGE;
        }
    }

    public class bsCDESTADOS : Draberix.Sql_Assistant.mdlCrud
    {
        public bsCDESTADOS(Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new CDESTADOS();
        }

        public CDESTADOS Tab { get; set; }

        public override void Open(int id)
        {
            System.Data.DataSet rs = base.db.AsDataset(" Select * from CDESTADOS where IDESTADO = " + id.ToString());

            // When no row has the id, Tab keeps its previous values.
            if (rs.Tables.Count != 0 && (rs.Tables)[0].Rows.Count != 0)
            {
                Tab.IDESTADO = Draberix.Class.ConvertValue.ToInt("IDESTADO", rs);
                Tab.IDPAIS = Draberix.Class.ConvertValue.ToInt("IDPAIS", rs);
                Tab.SIGLA = Draberix.Class.ConvertValue.ToString("SIGLA", rs);
                Tab.ESTADO = Draberix.Class.ConvertValue.ToString("ESTADO", rs);
                Tab.CODIBGE = Draberix.Class.ConvertValue.ToString("CODIBGE", rs);
            }
        }

        public void Assign(bsCDESTADOS bs)
        {
            Tab.Assign(bs.Tab);
        }

        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            base.sa.Clear();
            base.sa.Table = "CDESTADOS";
            // IDESTADO is not written as a field; it is generated on insert and used only in the
            // WHERE clause on update.
            base.sa.AddField("IDPAIS", Tab.IDPAIS);
            base.sa.AddField("SIGLA", Tab.SIGLA);
            base.sa.AddField("ESTADO", Tab.ESTADO);
            base.sa.AddField("CODIBGE", Tab.CODIBGE);

            bool Ssim = false;

            // The enmCrud value zero inserts and stores the new key in Tab.IDESTADO; any other
            // value updates by Tab.IDESTADO.
            if (tp == 0)
            {
                int xId;
                Ssim = base.sa.Insert(out xId, "IDESTADO");
                Tab.IDESTADO = xId;
            }
            else
            {
                Ssim = base.sa.Update(" where IDESTADO = " + Tab.IDESTADO.ToString());
            }

            return Ssim;
        }

    }
}
