/*
 * Holds one REFECF record of a note, with IDNOTA as its key and three text values, and maps it to
 * the REFECF table through bsREFECF. IDNOTA is supplied by the caller and written as an ordinary
 * column on insert, and the same value selects the row for Open and Update.
 */
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Summary description for REFECF
    /// </summary>
    /// 
    public class REFECF
    {
        public REFECF()
        {}

        //---------------------------------
        // Propriedades
        //---------------------------------
        public int IDNOTA { get; set; }
        public string MODELO { get; set; }
        public string NRECF { get; set; }
        public string NRCOO { get; set; }

        /// <summary>
        /// Copies all four values. The strings are shared, which is harmless because .NET strings
        /// are immutable.
        /// </summary>
        public void Assign(REFECF tb)
        {
            IDNOTA      = tb.IDNOTA;
            MODELO      = tb.MODELO;
            NRECF       = tb.NRECF;
            NRCOO       = tb.NRCOO;
        }
    }

    public class bsREFECF : mdlCrud
    {
        public bsREFECF(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            // Tab starts with IDNOTA 0 and null strings until Open or a caller fills it.
            Tab = new REFECF();
        }

        //---------------------------------
        // Propriedades
        //---------------------------------
        public REFECF Tab { get; set; }
       
        //----------------------
        // ABRIR REGISTRO
        //----------------------      
        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(
                " Select * from REFECF where IDNOTA = " + id.ToString());
            
            // With no matching row Tab is left as it was.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.MODELO = ConvertValue.ToString("MODELO", ds);
                Tab.NRECF = ConvertValue.ToString("NRECF", ds);
                Tab.NRCOO = ConvertValue.ToString("NRCOO", ds);
            }
        }
        
        public void Assign(bsREFECF bs)
        {
            Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// IDNOTA must be set before Save. It is inserted as given and, on update, both picks the
        /// row and is written back with the same value. The helper's result is returned unchanged.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "REFECF";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("MODELO", Tab.MODELO);
            sa.AddField("NRECF", Tab.NRECF);
            sa.AddField("NRCOO", Tab.NRCOO);

            bool st = false;

            if (tp == enmCrud.Insert)
            {
                st = sa.Insert();
            }
            else
            {
                st = sa.Update(
                    " where IDNOTA = " + Tab.IDNOTA.ToString());
            }
            return st;
        }
    }
}
