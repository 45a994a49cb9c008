/*
 * Holds one REFNF record of a note: IDNOTA plus nine text values. It maps the record to the REFNF
 * table through bsREFNF. IDNOTA is never generated. The caller sets it, Save inserts it as a plain
 * column, and Open and Update use it as the key. So a note has at most one row reachable through
 * this class, the one its id selects. Assign copies values from one record or loader into another.
 */
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Summary description for REFNF
    /// </summary>
    /// 
    public class REFNF
    {
        public REFNF()
        {}

        //---------------------------------
        // Propriedades
        //---------------------------------
        public int IDNOTA { get; set; }
        public string UF { get; set; }
        public string AAMM { get; set; }
        public string MODELO { get; set; }
        public string SERIE { get; set; }
        public string NRNOTA { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string CHAVEACESSO { get; set; }

        /// <summary>
        /// Copies all ten values field by field, so the target keeps its own object and only shares
        /// the immutable strings.
        /// </summary>
        public void Assign(REFNF tb)
        {
            IDNOTA      = tb.IDNOTA;
            UF          = tb.UF;
            AAMM        = tb.AAMM;
            MODELO      = tb.MODELO;
            SERIE       = tb.SERIE;
            NRNOTA      = tb.NRNOTA;
            CNPJ        = tb.CNPJ;
            CPF         = tb.CPF;
            IE          = tb.IE;
            CHAVEACESSO = tb.CHAVEACESSO;
        }
    }

    public class bsREFNF : mdlCrud
    {
        public bsREFNF(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            // Tab starts with IDNOTA 0 and null strings until Open or a caller fills it.
            Tab = new REFNF();
        }

        //---------------------------------
        // Propriedades
        //---------------------------------
        public REFNF Tab { get; set; }
       
        //----------------------
        // ABRIR REGISTRO
        //----------------------      
        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(
                " Select * from REFNF where IDNOTA = " + id.ToString());
            
            // Every column is read as text except IDNOTA. With no matching row Tab keeps its
            // previous values, so a caller reusing the object can tell no row was found only by
            // checking the values itself.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDNOTA      = ConvertValue.ToInt("IDNOTA", ds);
                Tab.UF          = ConvertValue.ToString("UF", ds);
                Tab.AAMM        = ConvertValue.ToString("AAMM", ds);
                Tab.MODELO      = ConvertValue.ToString("MODELO", ds);
                Tab.SERIE       = ConvertValue.ToString("SERIE", ds);
                Tab.NRNOTA      = ConvertValue.ToString("NRNOTA", ds);
                Tab.CNPJ        = ConvertValue.ToString("CNPJ", ds);
                Tab.CPF         = ConvertValue.ToString("CPF", ds);
                Tab.IE          = ConvertValue.ToString("IE", ds);
                Tab.CHAVEACESSO = ConvertValue.ToString("CHAVEACESSO", ds);
            }
        }
        
        /// <summary>
        /// Copies the other loader's record into this loader's Tab.
        /// </summary>
        public void Assign(bsREFNF bs)
        {
            Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// IDNOTA must be set before Save, because it is inserted as given and is also the
        /// where-clause key on update, where it is written back unchanged. Null strings are passed
        /// to the helper as they are.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "REFNF";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("UF", Tab.UF);
            sa.AddField("AAMM", Tab.AAMM);
            sa.AddField("MODELO", Tab.MODELO);
            sa.AddField("SERIE", Tab.SERIE);
            sa.AddField("NRNOTA", Tab.NRNOTA);
            sa.AddField("CNPJ", Tab.CNPJ);
            sa.AddField("CPF", Tab.CPF);
            sa.AddField("IE", Tab.IE);
            sa.AddField("CHAVEACESSO", Tab.CHAVEACESSO);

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
