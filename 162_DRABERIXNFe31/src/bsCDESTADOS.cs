/*
 * Loads and saves one CDESTADOS row through Tab. Open reads the row by IDESTADO. Save writes
 * IDPAIS, SIGLA, ESTADO and CODIBGE with the SqlAssistant inherited from mdlCrud.
 */
using System.Data;
using System.Web;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe31 {
    public class bsCDESTADOS:mdlCrud {

        public bsCDESTADOS(DatabaseConnection adb, SqlAssistant asa):base(adb,asa) {

            this.Tab = new CDESTADOS();
        }

        public CDESTADOS Tab {get;set;}

        public override void Open(int id) {

            DataSet ds = this.db.AsDataset(" Select * from CDESTADOS where IDESTADO = " + id.ToString());
            // With no table or no row for the id, Tab is left as it was.
            if (ds.Tables.Count == 0) { return; }
            if (ds.Tables[0].Rows.Count == 0) { return; }

            this.Tab.IDESTADO = ConvertValue.ToInt("IDESTADO",ds);
            this.Tab.IDPAIS = ConvertValue.ToInt("IDPAIS",ds);
            this.Tab.SIGLA = ConvertValue.ToString("SIGLA",ds);
            this.Tab.ESTADO = ConvertValue.ToString("ESTADO",ds);
            this.Tab.CODIBGE = ConvertValue.ToString("CODIBGE",ds);

        }
        public void Assign(bsCDESTADOS bs) {

            this.Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// On Insert the generated IDESTADO returns through cod into Tab, so a following Update
        /// targets the new row. Otherwise the row matching Tab.IDESTADO is updated, and the
        /// SqlAssistant's result is returned.
        /// </summary>
        public override bool Save(enmCrud tp) {

            this.sa.Clear();
            this.sa.Table = "CDESTADOS";

            this.sa.AddField("IDPAIS",this.Tab.IDPAIS);
            this.sa.AddField("SIGLA",this.Tab.SIGLA);
            this.sa.AddField("ESTADO",this.Tab.ESTADO);
            this.sa.AddField("CODIBGE",this.Tab.CODIBGE);

            bool b = false;

            if (tp == enmCrud.Insert) {

                int cod;
                b = this.sa.Insert(out cod, "IDESTADO");
                this.Tab.IDESTADO = cod;

            } else {
                b = this.sa.Update(" where IDESTADO = " + this.Tab.IDESTADO.ToString());
            }

            return b;
        }
    }
}
