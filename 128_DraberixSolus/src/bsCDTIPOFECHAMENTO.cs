/*
 * Wraps the CDTIPOFECHAMENTO table for mdlCrud, using the base class's db and sa. Open loads one
 * row into the Tab object created in the constructor. Save builds an insert or an update from
 * Tab's current values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;


namespace Draberix.Solus
{

    public class bsCDTIPOFECHAMENTO: mdlCrud
    {
        public bsCDTIPOFECHAMENTO(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
            Tab = new CDTIPOFECHAMENTO();
        }

        public CDTIPOFECHAMENTO Tab { get; set; }


        public override void Open(int id)
        {
            // If the query returns no table or no row, Tab keeps its previous values and no error
            // is raised.
            string sql = " SELECT * FROM CDTIPOFECHAMENTO WHERE IDTIPOFECHAMENTO=" +id.ToString();

            DataSet ds;
            ds = db.AsDataset(sql);
            if (ds.Tables.Count != 0) {
                if (ds.Tables[0].Rows.Count != 0) {
                    Tab.IDTIPOFECHAMENTO = ConvertValue.ToInt("IDTIPOFECHAMENTO", ds);
                    Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO", ds);
                    Tab.INATIVO = ConvertValue.ToBool("INATIVO", ds);
                    Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                    Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                }
            }
        }

        public void Assign(bsCDTIPOFECHAMENTO bs)
        {
            Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            // Clearing first keeps fields and the table name from a previous Save from leaking
            // into this statement.
            sa.Clear();
            sa.Table = "CDTIPOFECHAMENTO";

            // The key column is never added as a field; Insert returns it through code, and Update
            // targets it in the WHERE clause.
            sa.AddField("DESCRICAO", Tab.DESCRICAO);
            sa.AddField("INATIVO", Tab.INATIVO);
            sa.AddField("DTALTER", enmTypeDateField.DateTime, Tab.DTALTER);
            sa.AddField("HRALTER", enmTypeDateField.Time, Tab.HRALTER);


            bool r = false;
            int code;

            // Every enmCrud value other than Insert takes the update path; after an insert the new
            // key is written into Tab so a later Update hits the new row.
            if (tp == enmCrud.Insert) {
                r = sa.Insert(out code, "IDTIPOFECHAMENTO");
                Tab.IDTIPOFECHAMENTO = code;
            } else {
                r = sa.Update(" WHERE IDTIPOFECHAMENTO = " + Tab.IDTIPOFECHAMENTO.ToString());
            }

            return r;
        }
    }
}
