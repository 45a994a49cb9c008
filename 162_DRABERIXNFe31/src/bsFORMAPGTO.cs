/*
 * Loads and saves FORMAPGTO rows for a note through the mdlCrud base, with Tab as the single
 * current record. Unlike bsCDCFOP, the key is IDNOTA, so Open and Update address all of a note's
 * rows rather than one payment entry. Both ids are written explicitly instead of being generated.
 */
using System.Data;
using Draberix.Sql_Assistant;
using Draberix.Database; 

namespace DRABERIX.NFe31
{
    public class bsFORMAPGTO : mdlCrud
    {
        public FORMAPGTO Tab { get; set; }

        public bsFORMAPGTO(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
            Tab = new FORMAPGTO();
        }

        /// <summary>
        /// id is an IDNOTA, not an IDFORMAPGTO; a note with several payment rows still yields a
        /// single Tab, filled from whatever ConvertValue reads out of the data set.
        /// </summary>
        public override void Open(int id)
        {
            DataSet dsT = db.AsDataset(" Select * from FORMAPGTO where IDNOTA = " + id.ToString());
            // With no tables or no rows, Tab is left untouched and keeps its previous values.
            if( (dsT.Tables.Count != 0) && (dsT.Tables[0].Rows.Count != 0))
            {
                Tab.IDNOTA = Draberix.Class.ConvertValue.ToInt("IDNOTA", dsT);
				Tab.IDFORMAPGTO = Draberix.Class.ConvertValue.ToInt("IDFORMAPGTO", dsT);
				Tab.CODFORMAPGTO = Draberix.Class.ConvertValue.ToString("CODFORMAPGTO", dsT);
				Tab.VLRFORMAPGTO = Draberix.Class.ConvertValue.ToDecimal("VLRFORMAPGTO", dsT);
				Tab.CNPJCREDENCIADORA = Draberix.Class.ConvertValue.ToString("CNPJCREDENCIADORA", dsT);
				Tab.CODBANDEIRA = Draberix.Class.ConvertValue.ToString("CODBANDEIRA", dsT);
				Tab.NUMEROAUTORIZACAO = Draberix.Class.ConvertValue.ToString("NUMEROAUTORIZACAO", dsT);
            }
        }

        public void Assign(bsFORMAPGTO bs)
        {
            Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// All seven columns, including IDNOTA and IDFORMAPGTO, are sent on both the insert and the
        /// update path.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "FORMAPGTO";
            sa.AddField("IDNOTA", Tab.IDNOTA);
			sa.AddField("IDFORMAPGTO", Tab.IDFORMAPGTO);
			sa.AddField("CODFORMAPGTO", Tab.CODFORMAPGTO);
			sa.AddField("VLRFORMAPGTO", Tab.VLRFORMAPGTO);
			sa.AddField("CNPJCREDENCIADORA", Tab.CNPJCREDENCIADORA);
			sa.AddField("CODBANDEIRA", Tab.CODBANDEIRA);
			sa.AddField("NUMEROAUTORIZACAO", Tab.NUMEROAUTORIZACAO);
            bool result = false;
            if( tp == enmCrud.Insert)
            {
                // Plain Insert with no returned id, so Tab.IDFORMAPGTO must already hold the value
                // to store.
                result = sa.Insert();
            }
            else
            {
                // The where clause filters on IDNOTA alone, so every FORMAPGTO row of that note
                // receives these same values, IDFORMAPGTO included.
                result = sa.Update(" where IDNOTA = " + Tab.IDNOTA.ToString());
            }
            return result;
        }
    }
}
