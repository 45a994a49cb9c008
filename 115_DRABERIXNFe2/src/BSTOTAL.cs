/*
 * Loads and saves the TOTAL row of one note, keyed by IDNOTA, through the TOTAL object in Tab. The
 * constructor creates Tab with every amount at zero. Open copies the row selected by IDNOTA into
 * Tab, reading the integer IDNOTA and the other columns as decimals. Save puts the Tab values,
 * IDNOTA included, on the sa assistant and then inserts or updates. IDNOTA is supplied by the
 * caller rather than generated, so it must be set in Tab before an insert, and the same value
 * selects the row for an update.
 */
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;

namespace DRABERIX.NFe2
{
    public class bsTOTAL : mdlCrud
    {
        public bsTOTAL(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
            // Tab is created here so a new instance can be opened or saved without first assigning
            // Tab.
            Tab = new TOTAL();
        }

        public DRABERIX.NFe2.TOTAL Tab { get; set; }

        /// <summary>
        /// The id passed is an IDNOTA, not a separate TOTAL key.
        /// </summary>
        public override void Open(int id)
        {
            System.Data.DataSet vDs = this.db.AsDataset(" Select * from TOTAL where IDNOTA = " + id.ToString());
            // With no matching row Tab is left as it was, so a fresh instance keeps its zeros and
            // a reused one keeps the previous note's totals.
            if ((vDs.Tables.Count != 0) && (vDs.Tables[0].Rows.Count != 0))
            {
                this.Tab.IDNOTA = Draberix.Class.ConvertValue.ToInt("IDNOTA", vDs);
this.Tab.BASEICMS = Draberix.Class.ConvertValue.ToDecimal("BASEICMS", vDs);
this.Tab.BASEST = Draberix.Class.ConvertValue.ToDecimal("BASEST", vDs);
this.Tab.BASEIPI = Draberix.Class.ConvertValue.ToDecimal("BASEIPI", vDs);
this.Tab.BASEISS = Draberix.Class.ConvertValue.ToDecimal("BASEISS", vDs);
this.Tab.VLRICMS = Draberix.Class.ConvertValue.ToDecimal("VLRICMS", vDs);
this.Tab.VLRST = Draberix.Class.ConvertValue.ToDecimal("VLRST", vDs);
this.Tab.VLRIPI = Draberix.Class.ConvertValue.ToDecimal("VLRIPI", vDs);
this.Tab.VLRIPIDEVOL = Draberix.Class.ConvertValue.ToDecimal("VLRIPIDEVOL", vDs);
this.Tab.VLRISS = Draberix.Class.ConvertValue.ToDecimal("VLRISS", vDs);
this.Tab.VLRDESCONTO = Draberix.Class.ConvertValue.ToDecimal("VLRDESCONTO", vDs);
this.Tab.VLRACRESCIMO = Draberix.Class.ConvertValue.ToDecimal("VLRACRESCIMO", vDs);
this.Tab.VLRTOTAL = Draberix.Class.ConvertValue.ToDecimal("VLRTOTAL", vDs);
this.Tab.VLRFRETE = Draberix.Class.ConvertValue.ToDecimal("VLRFRETE", vDs);
this.Tab.VLRSEGURO = Draberix.Class.ConvertValue.ToDecimal("VLRSEGURO", vDs);
this.Tab.VLRSERVICO = Draberix.Class.ConvertValue.ToDecimal("VLRSERVICO", vDs);
this.Tab.VLRPRODUTOSERVICO = Draberix.Class.ConvertValue.ToDecimal("VLRPRODUTOSERVICO", vDs);
this.Tab.VLROUTRASDESP = Draberix.Class.ConvertValue.ToDecimal("VLROUTRASDESP", vDs);
this.Tab.VLRII = Draberix.Class.ConvertValue.ToDecimal("VLRII", vDs);
this.Tab.VLRPIS = Draberix.Class.ConvertValue.ToDecimal("VLRPIS", vDs);
this.Tab.VLRCOFINS = Draberix.Class.ConvertValue.ToDecimal("VLRCOFINS", vDs);
this.Tab.VLRTOTIMPOSTO = Draberix.Class.ConvertValue.ToDecimal("VLRTOTIMPOSTO", vDs);
this.Tab.PERCIBPT = Draberix.Class.ConvertValue.ToDecimal("PERCIBPT", vDs);
this.Tab.VLRICMSDESON = Draberix.Class.ConvertValue.ToDecimal("VLRICMSDESON", vDs);
this.Tab.VICMSUFDEST = Draberix.Class.ConvertValue.ToDecimal("VICMSUFDEST", vDs);
this.Tab.VICMSUFREMET = Draberix.Class.ConvertValue.ToDecimal("VICMSUFREMET", vDs);
this.Tab.VFCPUFDEST = Draberix.Class.ConvertValue.ToDecimal("VFCPUFDEST", vDs);
this.Tab.VFCP = Draberix.Class.ConvertValue.ToDecimal("VFCP", vDs);
this.Tab.VFCPST = Draberix.Class.ConvertValue.ToDecimal("VFCPST", vDs);
this.Tab.VFCPSTRET = Draberix.Class.ConvertValue.ToDecimal("VFCPSTRET", vDs);

            }
        }

        /// <summary>
        /// Copies the values of bs.Tab into this Tab rather than sharing the object, so later edits
        /// to either side stay separate.
        /// </summary>
        public void Assign(bsTOTAL bs)
        {
            this.Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            // Clear drops any table and fields left on the assistant by an earlier call, so only
            // this row's columns are sent.
            this.sa.Clear();
			this.sa.Table = "TOTAL";

			// IDNOTA goes into the field list as well as into the update condition, so an update
			// rewrites the key with the same value.
			this.sa.AddField("IDNOTA", this.Tab.IDNOTA);
			
			this.sa.AddField("BASEICMS", this.Tab.BASEICMS);
			
			this.sa.AddField("BASEST", this.Tab.BASEST);
			
			this.sa.AddField("BASEIPI", this.Tab.BASEIPI);
			
			this.sa.AddField("BASEISS", this.Tab.BASEISS);
			
			this.sa.AddField("VLRICMS", this.Tab.VLRICMS);
			
			this.sa.AddField("VLRST", this.Tab.VLRST);
			
			this.sa.AddField("VLRIPI", this.Tab.VLRIPI);
			
			this.sa.AddField("VLRIPIDEVOL", this.Tab.VLRIPIDEVOL);
			
			this.sa.AddField("VLRISS", this.Tab.VLRISS);
			
			this.sa.AddField("VLRDESCONTO", this.Tab.VLRDESCONTO);
			
			this.sa.AddField("VLRACRESCIMO", this.Tab.VLRACRESCIMO);
			
			this.sa.AddField("VLRTOTAL", this.Tab.VLRTOTAL);
			
			this.sa.AddField("VLRFRETE", this.Tab.VLRFRETE);
			
			this.sa.AddField("VLRSEGURO", this.Tab.VLRSEGURO);
			
			this.sa.AddField("VLRSERVICO", this.Tab.VLRSERVICO);
			
			this.sa.AddField("VLRPRODUTOSERVICO", this.Tab.VLRPRODUTOSERVICO);
			
			this.sa.AddField("VLROUTRASDESP", this.Tab.VLROUTRASDESP);
			
			this.sa.AddField("VLRII", this.Tab.VLRII);
			
			this.sa.AddField("VLRPIS", this.Tab.VLRPIS);
			
			this.sa.AddField("VLRCOFINS", this.Tab.VLRCOFINS);
			
			this.sa.AddField("VLRTOTIMPOSTO", this.Tab.VLRTOTIMPOSTO);
			
			this.sa.AddField("PERCIBPT", this.Tab.PERCIBPT);
			
			this.sa.AddField("VLRICMSDESON", this.Tab.VLRICMSDESON);
			
			this.sa.AddField("VICMSUFDEST", this.Tab.VICMSUFDEST);
			
			this.sa.AddField("VICMSUFDEST", this.Tab.VICMSUFDEST);
			
            this.sa.AddField("VICMSUFREMET", this.Tab.VICMSUFREMET);
			
			this.sa.AddField("VFCPUFDEST", this.Tab.VFCPUFDEST);
			
			this.sa.AddField("VFCP", this.Tab.VFCP);
			
			this.sa.AddField("VFCPST", this.Tab.VFCPST);
			
			this.sa.AddField("VFCPSTRET", this.Tab.VFCPSTRET);
			
			bool vOK = false;

            if (tp == enmCrud.Insert)
            {

				// No key column is named because IDNOTA is already among the fields and nothing
				// has to be read back.
				vOK = this.sa.Insert();

            }
            else
            {
                // The row is chosen by Tab.IDNOTA; for example, IDNOTA 15 gives the condition "
                // where IDNOTA = 15".
                vOK = this.sa.Update(" where IDNOTA = " + this.Tab.IDNOTA.ToString());
            }

            return vOK;
        }
    }
}
