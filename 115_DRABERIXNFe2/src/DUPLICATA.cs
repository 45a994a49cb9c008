using System;
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// One instalment of the invoice's bill.
    /// </summary>
    [Serializable]
    public class DUPLICATA
    {
        public int IDDUPLICATA { get; set; }
        public int IDNOTA { get; set; }
        public string NRDUPLICATA { get; set; }
        public System.DateTime DTVENCIMENTO { get; set; }
        public decimal VLRDUPLICATA { get; set; }

        public void Assign(DUPLICATA tb)
        {
            IDDUPLICATA = tb.IDDUPLICATA;
            IDNOTA = tb.IDNOTA;
            NRDUPLICATA = tb.NRDUPLICATA;
            DTVENCIMENTO = tb.DTVENCIMENTO;
            VLRDUPLICATA = tb.VLRDUPLICATA;
        }
    }

    /// <summary>
    /// Business object for the DUPLICATA table (opened by IDDUPLICATA).
    /// </summary>
    public class bsDUPLICATA : mdlCrud
    {
        public bsDUPLICATA(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new DUPLICATA();
        }

        public DUPLICATA Tab { get; set; }

        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(" Select * from DUPLICATA where IDDUPLICATA = " + id.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDDUPLICATA = ConvertValue.ToInt("IDDUPLICATA", ds);
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.NRDUPLICATA = ConvertValue.ToString("NRDUPLICATA", ds);
                Tab.DTVENCIMENTO = ConvertValue.ToDateTime("DTVENCIMENTO", ds);
                Tab.VLRDUPLICATA = ConvertValue.ToDecimal("VLRDUPLICATA", ds);
            }
        }

        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "DUPLICATA";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("NRDUPLICATA", Tab.NRDUPLICATA);
            sa.AddField("DTVENCIMENTO", enmTypeDateField.Date, Tab.DTVENCIMENTO);
            sa.AddField("VLRDUPLICATA", Tab.VLRDUPLICATA);

            bool st = false;
            if (tp == enmCrud.Insert)
            {
                int id;
                st = sa.Insert(out id, "IDDUPLICATA");
                Tab.IDDUPLICATA = id;
            }
            else
            {
                st = sa.Update(" where IDDUPLICATA = " + Tab.IDDUPLICATA.ToString());
            }
            return st;
        }
    }
}
