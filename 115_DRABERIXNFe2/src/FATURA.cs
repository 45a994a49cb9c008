using System;
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// The invoice's bill (fatura).
    /// </summary>
    [Serializable]
    public class FATURA
    {
        public int IDNOTA { get; set; }
        public string NRFATURA { get; set; }
        public decimal VLRORIGINAL { get; set; }
        public decimal VLRDESCONTO { get; set; }
        public decimal VLRLIQUIDO { get; set; }

        public void Assign(FATURA tb)
        {
            IDNOTA = tb.IDNOTA;
            NRFATURA = tb.NRFATURA;
            VLRORIGINAL = tb.VLRORIGINAL;
            VLRDESCONTO = tb.VLRDESCONTO;
            VLRLIQUIDO = tb.VLRLIQUIDO;
        }
    }

    /// <summary>
    /// Business object for the FATURA table (opened by IDNOTA).
    /// </summary>
    public class bsFATURA : mdlCrud
    {
        public bsFATURA(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new FATURA();
        }

        public FATURA Tab { get; set; }

        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(" Select * from FATURA where IDNOTA = " + id.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.NRFATURA = ConvertValue.ToString("NRFATURA", ds);
                Tab.VLRORIGINAL = ConvertValue.ToDecimal("VLRORIGINAL", ds);
                Tab.VLRDESCONTO = ConvertValue.ToDecimal("VLRDESCONTO", ds);
                Tab.VLRLIQUIDO = ConvertValue.ToDecimal("VLRLIQUIDO", ds);
            }
        }

        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "FATURA";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("NRFATURA", Tab.NRFATURA);
            sa.AddField("VLRORIGINAL", Tab.VLRORIGINAL);
            sa.AddField("VLRDESCONTO", Tab.VLRDESCONTO);
            sa.AddField("VLRLIQUIDO", Tab.VLRLIQUIDO);

            bool st = false;
            if (tp == enmCrud.Insert)
            {
                st = sa.Insert();
            }
            else
            {
                st = sa.Update(" where IDNOTA = " + Tab.IDNOTA.ToString());
            }
            return st;
        }
    }
}
