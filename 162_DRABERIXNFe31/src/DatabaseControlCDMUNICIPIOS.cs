/*
 * Maps one row of the CDMUNICIPIOS table. CDMUNICIPIOS holds the column values. bsCDMUNICIPIOS,
 * built on mdlCrud, reads them by key through its db connection and writes them back through its
 * SqlAssistant. Callers Open a key, edit Tab, then Save with Insert or Update; Assign copies
 * values between two instances.
 */
using System.Data;
using System.Web;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe31 {
    public class CDMUNICIPIOS {

        /// <summary>
        /// Strings start empty rather than null, so a Save before any Open sends "" for MUNICIPIO
        /// and CODIBGE; both int keys start at 0.
        /// </summary>
        public CDMUNICIPIOS() {

this.MUNICIPIO = "";
this.CODIBGE = "";
        }

        public int IDMUNICIPIO {get;set;}
        public int IDESTADO {get;set;}
        public string MUNICIPIO {get;set;}
        public string CODIBGE {get;set;}

        public void Assign(CDMUNICIPIOS tb) {

            this.IDMUNICIPIO = tb.IDMUNICIPIO;
            this.IDESTADO = tb.IDESTADO;
            this.MUNICIPIO = tb.MUNICIPIO;
            this.CODIBGE = tb.CODIBGE;
        }
    }

    public class bsCDMUNICIPIOS:mdlCrud {

        public bsCDMUNICIPIOS(DatabaseConnection adb, SqlAssistant asa):base(adb,asa) {

            this.Tab = new CDMUNICIPIOS();
        }

        public CDMUNICIPIOS Tab {get;set;}

        public override void Open(int id) {

            DataSet ds = this.db.AsDataset(" Select * from CDMUNICIPIOS where IDMUNICIPIO = " + id.ToString());
            // With no table or no matching row, Open returns early and Tab keeps whatever it held
            // before.
            if (ds.Tables.Count == 0) { return; }
            if (ds.Tables[0].Rows.Count == 0) { return; }

            this.Tab.IDMUNICIPIO = ConvertValue.ToInt("IDMUNICIPIO",ds);
            this.Tab.IDESTADO = ConvertValue.ToInt("IDESTADO",ds);
            this.Tab.MUNICIPIO = ConvertValue.ToString("MUNICIPIO",ds);
            this.Tab.CODIBGE = ConvertValue.ToString("CODIBGE",ds);

        }
        public void Assign(bsCDMUNICIPIOS bs) {

            this.Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// IDMUNICIPIO is never a written field. On Insert the new key comes back through cod and
        /// is stored in Tab, so a later Update targets that row. Update takes its row from
        /// Tab.IDMUNICIPIO, which must come from Open or a prior Insert.
        /// </summary>
        public override bool Save(enmCrud tp) {

            this.sa.Clear();
            this.sa.Table = "CDMUNICIPIOS";

            this.sa.AddField("IDESTADO",this.Tab.IDESTADO);
            this.sa.AddField("MUNICIPIO",this.Tab.MUNICIPIO);
            this.sa.AddField("CODIBGE",this.Tab.CODIBGE);

            bool b = false;

            if (tp == enmCrud.Insert) {

                int cod;
                b = this.sa.Insert(out cod, "IDMUNICIPIO");
                this.Tab.IDMUNICIPIO = cod;

            } else {
                b = this.sa.Update(" where IDMUNICIPIO = " + this.Tab.IDMUNICIPIO.ToString());
            }

            return b;
        }
    }
}
