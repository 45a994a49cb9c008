/*
 * Loads and saves one CDPAISES row. CDPAISES carries the column values in Tab. bsCDPAISES reads
 * them by IDPAIS through its db connection, writes them through its SqlAssistant and returns that
 * assistant's success flag.
 */
using System.Data;
using System.Web;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe31 {
    public class CDPAISES {

        /// <summary>
        /// Empty strings keep PAIS and CODBACEN from being sent as null when Save runs before Open.
        /// </summary>
        public CDPAISES() {

this.PAIS = "";
this.CODBACEN = "";
        }

        public int IDPAIS {get;set;}
        public string PAIS {get;set;}
        public string CODBACEN {get;set;}

        public void Assign(CDPAISES tb) {

            this.IDPAIS = tb.IDPAIS;
            this.PAIS = tb.PAIS;
            this.CODBACEN = tb.CODBACEN;
        }
    }

    public class bsCDPAISES:mdlCrud {

        public bsCDPAISES(DatabaseConnection adb, SqlAssistant asa):base(adb,asa) {

            this.Tab = new CDPAISES();
        }

        public CDPAISES Tab {get;set;}

        public override void Open(int id) {

            DataSet ds = this.db.AsDataset(" Select * from CDPAISES where IDPAIS = " + id.ToString());
            // With no table or no matching row, Tab stays as it was and no error is raised.
            if (ds.Tables.Count == 0) { return; }
            if (ds.Tables[0].Rows.Count == 0) { return; }

            this.Tab.IDPAIS = ConvertValue.ToInt("IDPAIS",ds);
            this.Tab.PAIS = ConvertValue.ToString("PAIS",ds);
            this.Tab.CODBACEN = ConvertValue.ToString("CODBACEN",ds);

        }
        public void Assign(bsCDPAISES bs) {

            this.Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// The key IDPAIS is never a written field. Insert hands the new key back through cod into
        /// Tab.IDPAIS. Any other enmCrud value updates by Tab.IDPAIS, so an unopened Tab sends "
        /// where IDPAIS = 0".
        /// </summary>
        public override bool Save(enmCrud tp) {

            this.sa.Clear();
            this.sa.Table = "CDPAISES";

            this.sa.AddField("PAIS",this.Tab.PAIS);
            this.sa.AddField("CODBACEN",this.Tab.CODBACEN);

            bool b = false;

            if (tp == enmCrud.Insert) {

                int cod;
                b = this.sa.Insert(out cod, "IDPAIS");
                this.Tab.IDPAIS = cod;

            } else {
                b = this.sa.Update(" where IDPAIS = " + this.Tab.IDPAIS.ToString());
            }

            return b;
        }
    }
}
