/*
 * Holds one CDMUNICIPIOS row in a CDMUNICIPIOS object; bsCDMUNICIPIOS loads it by IDMUNICIPIO,
 * copies it and saves it through the mdlCrud base's connection and SQL assistant.
 */
namespace DRABERIX.NFe2
{
    public class CDMUNICIPIOS
    {
        public CDMUNICIPIOS()
        {
            MUNICIPIO = "";
            CODIBGE = "";
        }

        public int IDMUNICIPIO { get; set; }
        public int IDESTADO { get; set; }
        public string MUNICIPIO { get; set; }
        public string CODIBGE { get; set; }

        /// <summary>
        /// Copies all four fields, id and state id included, so both objects then refer to the same
        /// row.
        /// </summary>
        public void Assign(CDMUNICIPIOS tb)
        {
            IDMUNICIPIO = tb.IDMUNICIPIO;
            IDESTADO = tb.IDESTADO;
            MUNICIPIO = tb.MUNICIPIO;
            CODIBGE = tb.CODIBGE;
        }
    }

    public class bsCDMUNICIPIOS : Draberix.Sql_Assistant.mdlCrud
    {
        public bsCDMUNICIPIOS(Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new CDMUNICIPIOS();
        }

        public CDMUNICIPIOS Tab { get; set; }

        public override void Open(int id)
        {
            System.Data.DataSet rs = base.db.AsDataset(" Select * from CDMUNICIPIOS where IDMUNICIPIO = " + id.ToString());

            // No matching row leaves Tab unchanged.
            if (rs.Tables.Count != 0 && (rs.Tables)[0].Rows.Count != 0)
            {
                Tab.IDMUNICIPIO = Draberix.Class.ConvertValue.ToInt("IDMUNICIPIO", rs);
                Tab.IDESTADO = Draberix.Class.ConvertValue.ToInt("IDESTADO", rs);
                Tab.MUNICIPIO = Draberix.Class.ConvertValue.ToString("MUNICIPIO", rs);
                Tab.CODIBGE = Draberix.Class.ConvertValue.ToString("CODIBGE", rs);
            }
        }

        /// <summary>
        /// Copies only the Tab data; the connection and assistant stay those of this object.
        /// </summary>
        public void Assign(bsCDMUNICIPIOS bs)
        {
            Tab.Assign(bs.Tab);
        }

        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            base.sa.Clear();
            base.sa.Table = "CDMUNICIPIOS";
            // IDESTADO links the municipality to its state; IDMUNICIPIO itself is generated on
            // insert and appears only in the update's WHERE clause.
            base.sa.AddField("IDESTADO", Tab.IDESTADO);
            base.sa.AddField("MUNICIPIO", Tab.MUNICIPIO);
            base.sa.AddField("CODIBGE", Tab.CODIBGE);

            bool Ssim = false;

            // The enmCrud value zero inserts and copies the generated id into Tab; other values
            // update the row that Tab.IDMUNICIPIO names.
            if (tp == 0)
            {
                int xId;
                Ssim = base.sa.Insert(out xId, "IDMUNICIPIO");
                Tab.IDMUNICIPIO = xId;
            }
            else
            {
                Ssim = base.sa.Update(" where IDMUNICIPIO = " + Tab.IDMUNICIPIO.ToString());
            }

            return Ssim;
        }

    }
}
