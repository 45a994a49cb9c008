/*
 * Reads and writes one CDTRIBUTACAO row, keyed by its ORIGEM column. bsCDTRIBUTACAO loads into Tab
 * the row whose ORIGEM equals the id passed to Open, and sends Tab back through its SqlAssistant
 * on Save.
 */
using System.Data;
using System.Web;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe31 {
    public class CDTRIBUTACAO {

        public CDTRIBUTACAO() {

this.DESCRICAO = "";
        }

        public int ORIGEM {get;set;}
        public int CST {get;set;}
        public string DESCRICAO {get;set;}

        public void Assign(CDTRIBUTACAO tb) {

            this.ORIGEM = tb.ORIGEM;
            this.CST = tb.CST;
            this.DESCRICAO = tb.DESCRICAO;
        }
    }

    public class bsCDTRIBUTACAO:mdlCrud {

        public bsCDTRIBUTACAO(DatabaseConnection adb, SqlAssistant asa):base(adb,asa) {

            this.Tab = new CDTRIBUTACAO();
        }

        public CDTRIBUTACAO Tab {get;set;}

        public override void Open(int id) {

            // The id given to Open is matched against ORIGEM, not CST. A missing table or row
            // returns with Tab unchanged.
            DataSet ds = this.db.AsDataset(" Select * from CDTRIBUTACAO where ORIGEM = " + id.ToString());
            if (ds.Tables.Count == 0) { return; }
            if (ds.Tables[0].Rows.Count == 0) { return; }

            this.Tab.ORIGEM = ConvertValue.ToInt("ORIGEM",ds);
            this.Tab.CST = ConvertValue.ToInt("CST",ds);
            this.Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO",ds);

        }
        public void Assign(bsCDTRIBUTACAO bs) {

            this.Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// Only CST and DESCRICAO are written. On Insert, ORIGEM is the key column: its new value
        /// returns through cod and overwrites Tab.ORIGEM. On Update, Tab.ORIGEM picks the row; for
        /// example, ORIGEM 2 gives " where ORIGEM = 2".
        /// </summary>
        public override bool Save(enmCrud tp) {

            this.sa.Clear();
            this.sa.Table = "CDTRIBUTACAO";

            this.sa.AddField("CST",this.Tab.CST);
            this.sa.AddField("DESCRICAO",this.Tab.DESCRICAO);

            bool b = false;

            if (tp == enmCrud.Insert) {

                int cod;
                b = this.sa.Insert(out cod, "ORIGEM");
                this.Tab.ORIGEM = cod;

            } else {
                b = this.sa.Update(" where ORIGEM = " + this.Tab.ORIGEM.ToString());
            }

            return b;
        }
    }
}
