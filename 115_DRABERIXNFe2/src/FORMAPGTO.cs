/*
 * Holds one payment entry of an invoice as plain data and moves it between that object and the
 * FORMAPGTO table. bsFORMAPGTO.Open fills Tab from the row with the given IDFORMAPGTO. Save writes
 * Tab back: an insert stores the generated key in Tab.IDFORMAPGTO, and an update targets the key
 * Tab already holds. An update therefore needs an earlier Open or Insert on the same Tab, or a key
 * set by hand.
 */
using System;
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// One payment method of the invoice.
    /// </summary>
    [Serializable]
    public class FORMAPGTO
    {
        public int IDNOTA { get; set; }
        public int IDFORMAPGTO { get; set; }
        public string CODFORMAPGTO { get; set; }
        public decimal VLRFORMAPGTO { get; set; }
        public string CNPJCREDENCIADORA { get; set; }
        public string CODBANDEIRA { get; set; }
        public string NUMEROAUTORIZACAO { get; set; }
        public int TIPOINTEGRACAO { get; set; }

        /// <summary>
        /// Copies every property from tb. All of them are value types or immutable strings, so
        /// later changes to tb do not reach this instance. A null tb throws on the first read.
        /// </summary>
        public void Assign(FORMAPGTO tb)
        {
            IDNOTA = tb.IDNOTA;
            IDFORMAPGTO = tb.IDFORMAPGTO;
            CODFORMAPGTO = tb.CODFORMAPGTO;
            VLRFORMAPGTO = tb.VLRFORMAPGTO;
            CNPJCREDENCIADORA = tb.CNPJCREDENCIADORA;
            CODBANDEIRA = tb.CODBANDEIRA;
            NUMEROAUTORIZACAO = tb.NUMEROAUTORIZACAO;
            TIPOINTEGRACAO = tb.TIPOINTEGRACAO;
        }
    }

    /// <summary>
    /// Business object for the FORMAPGTO table (opened by IDFORMAPGTO).
    /// </summary>
    public class bsFORMAPGTO : mdlCrud
    {
        public bsFORMAPGTO(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new FORMAPGTO();
        }

        public FORMAPGTO Tab { get; set; }

        /// <summary>
        /// When the query returns no table or no row, Tab is left untouched and keeps the values of
        /// the last successful Open, or its defaults. Because the method returns nothing, callers
        /// cannot tell a missing row from a loaded one.
        /// </summary>
        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(" Select * from FORMAPGTO where IDFORMAPGTO = " + id.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.IDFORMAPGTO = ConvertValue.ToInt("IDFORMAPGTO", ds);
                Tab.CODFORMAPGTO = ConvertValue.ToString("CODFORMAPGTO", ds);
                Tab.VLRFORMAPGTO = ConvertValue.ToDecimal("VLRFORMAPGTO", ds);
                Tab.CNPJCREDENCIADORA = ConvertValue.ToString("CNPJCREDENCIADORA", ds);
                Tab.CODBANDEIRA = ConvertValue.ToString("CODBANDEIRA", ds);
                Tab.NUMEROAUTORIZACAO = ConvertValue.ToString("NUMEROAUTORIZACAO", ds);
                Tab.TIPOINTEGRACAO = ConvertValue.ToInt("TIPOINTEGRACAO", ds);
            }
        }

        public override bool Save(enmCrud tp)
        {
            // Clear drops fields left over from an earlier statement. The assistant arrives
            // through the constructor, so other business objects may share it.
            sa.Clear();
            sa.Table = "FORMAPGTO";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("CODFORMAPGTO", Tab.CODFORMAPGTO);
            sa.AddField("VLRFORMAPGTO", Tab.VLRFORMAPGTO);
            sa.AddField("CNPJCREDENCIADORA", Tab.CNPJCREDENCIADORA);
            sa.AddField("CODBANDEIRA", Tab.CODBANDEIRA);
            sa.AddField("NUMEROAUTORIZACAO", Tab.NUMEROAUTORIZACAO);
            sa.AddField("TIPOINTEGRACAO", Tab.TIPOINTEGRACAO);

            // IDFORMAPGTO is never added as a field. On insert the assistant returns the generated
            // key through id, which replaces whatever Tab held. On update the key only selects the
            // row.
            bool st = false;
            if (tp == enmCrud.Insert)
            {
                int id;
                st = sa.Insert(out id, "IDFORMAPGTO");
                Tab.IDFORMAPGTO = id;
            }
            else
            {
                st = sa.Update(" where IDFORMAPGTO = " + Tab.IDFORMAPGTO.ToString());
            }
            return st;
        }
    }
}
