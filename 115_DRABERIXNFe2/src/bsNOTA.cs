/*
 * Loads and stores a note's header row in the NOTA table and its list of trailers (REBOQUES)
 * through the db and sa members of mdlCrud. Open reads the header by IDNOTA and then reloads the
 * trailers for the same id. Save writes the header, takes the generated IDNOTA on insert, stamps
 * it onto every trailer and then saves the trailers, so the header always has to be written before
 * its children. Tab is the single NOTA both methods work on, and Assign copies another loader's
 * values into it.
 */
using System.Data;
using System.Web;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Functions;
using Draberix.Serialization;
using Draberix.Report;
using Draberix.Security;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Summary description for bsNOTA
    /// </summary>
    public class  bsNOTA :
        mdlCrud
    {
        public bsNOTA(
           DatabaseConnection adb
           , SqlAssistant asa
        ) :
            base(adb, asa)
        {
            // Tab.REBOQUES gets a loader on the same connection, so Save can read its count even
            // when Open was never called.
            Tab = new NOTA();
            Tab.REBOQUES = new bsREBOQUES(adb, asa);
        }

        //---------------------------------
        // Propriedades
        //---------------------------------
        public NOTA Tab { get; set; }
        
        //----------------------
        // ABRIR REGISTRO
        //----------------------      
        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(
                " Select * from NOTA where IDNOTA = " + id.ToString());
            
            // With no NOTA row, Tab, trailers included, stays as it was.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.NRNOTA = ConvertValue.ToInt("NRNOTA", ds);
                Tab.NRSERIE = ConvertValue.ToInt("NRSERIE", ds);
                Tab.DTEMISSAO = ConvertValue.ToDateTime("DTEMISSAO", ds);
                Tab.DTMOVTO = ConvertValue.ToDateTime("DTMOVTO", ds);
                Tab.HRMOVTO = ConvertValue.ToDateTime("HRMOVTO", ds);
                Tab.TIPOES = ConvertValue.ToString("TIPOES", ds);
                Tab.FINALIDADE = ConvertValue.ToString("FINALIDADE", ds);
                Tab.OBS = ConvertValue.ToString("OBS", ds);
                Tab.CODSTATUSNFE = ConvertValue.ToInt("CODSTATUSNFE", ds);
                Tab.RECIBO = ConvertValue.ToString("RECIBO", ds);
                Tab.NRPROTOCOL = ConvertValue.ToString("NRPROTOCOL", ds);
                Tab.CHAVEACESSO = ConvertValue.ToString("CHAVEACESSO", ds);
                Tab.MODELO = ConvertValue.ToString("MODELO", ds);
                Tab.NATUREZA = ConvertValue.ToString("NATUREZA", ds);
                Tab.TIPOEMISSAO = ConvertValue.ToString("TIPOEMISSAO", ds);
                Tab.TIPONOTA = ConvertValue.ToString("TIPONOTA", ds);
                Tab.AMBIENTE = ConvertValue.ToString("AMBIENTE", ds);
                Tab.INFOADIC = ConvertValue.ToString("INFOADIC", ds);
                Tab.INFOADICFISCO = ConvertValue.ToString("INFOADICFISCO", ds);
                Tab.CONTRATO = ConvertValue.ToString("CONTRATO", ds);
                Tab.PEDIDO = ConvertValue.ToString("PEDIDO", ds);
                Tab.EMPENHO = ConvertValue.ToString("EMPENHO", ds);
                Tab.INDPRES = ConvertValue.ToInt("INDPRES", ds);
                Tab.INDINTERMED = ConvertValue.ToInt("INDINTERMED", ds);
                Tab.CNPJINTERMED = ConvertValue.ToString("CNPJINTERMED", ds);
                Tab.IDENTIFICADORINTERMED = ConvertValue.ToString("IDENTIFICADORINTERMED", ds);
                Tab.INDFINAL = ConvertValue.ToInt("INDFINAL", ds);
                Tab.IDDEST = ConvertValue.ToInt("IDDEST", ds);
                Tab.UFSAIDAEXPORTACAO = ConvertValue.ToString("UFSAIDAEXPORTACAO", ds);
                Tab.LOCALEXPORTACAO = ConvertValue.ToString("LOCALEXPORTACAO", ds);
                Tab.LOCALDESPACHO = ConvertValue.ToString("LOCALDESPACHO", ds);
                Tab.DATAHORACONTINGENCIA = ConvertValue.ToDateTime("DATAHORACONTINGENCIA", ds);
                Tab.JUSTIFICATIVACONTINGENCIA = ConvertValue.ToString("JUSTIFICATIVACONTINGENCIA", ds);

                // A new trailer loader replaces the old one before opening. The trailers then come
                // only from this note's id and not from a list an earlier note left in the same
                // object.
                Tab.REBOQUES = new bsREBOQUES(db, sa);
                Tab.REBOQUES.Open(id);
            }
        }
        
        public void Assign(bsNOTA bs)
        {
            Tab.Assign(bs.Tab);            
        }

        /// <summary>
        /// IDNOTA is not among the fields. Insert gets it back from the database, and update uses
        /// it in the where clause.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "NOTA";
            sa.AddField("NRNOTA", Tab.NRNOTA);
            sa.AddField("NRSERIE", Tab.NRSERIE);
            // The helper is told to treat DTEMISSAO and DTMOVTO as dates and HRMOVTO as a time,
            // although all three are DateTime values.
            sa.AddField("DTEMISSAO",enmTypeDateField.Date ,Tab.DTEMISSAO);
            sa.AddField("DTMOVTO",enmTypeDateField.Date ,Tab.DTMOVTO);
            sa.AddField("HRMOVTO",enmTypeDateField.Time, Tab.HRMOVTO);
            sa.AddField("TIPOES", Tab.TIPOES);
            sa.AddField("FINALIDADE", Tab.FINALIDADE);
            sa.AddField("OBS", Tab.OBS);
            // A status of 0 or less leaves CODSTATUSNFE out of the statement, so an update keeps
            // the stored status. Only a positive status is written.
            if (Tab.CODSTATUSNFE > 0) { sa.AddField("CODSTATUSNFE", Tab.CODSTATUSNFE); }
            sa.AddField("RECIBO", Tab.RECIBO);
            sa.AddField("NRPROTOCOL", Tab.NRPROTOCOL);
            sa.AddField("CHAVEACESSO", Tab.CHAVEACESSO);
            sa.AddField("MODELO", Tab.MODELO);
            sa.AddField("NATUREZA", Tab.NATUREZA);
            sa.AddField("TIPOEMISSAO", Tab.TIPOEMISSAO);
            sa.AddField("TIPONOTA", Tab.TIPONOTA);
            sa.AddField("AMBIENTE", Tab.AMBIENTE);
            sa.AddField("INFOADIC", Tab.INFOADIC);
            sa.AddField("INFOADICFISCO", Tab.INFOADICFISCO);
            sa.AddField("CONTRATO", Tab.CONTRATO);
            sa.AddField("PEDIDO", Tab.PEDIDO);
            sa.AddField("EMPENHO", Tab.EMPENHO);
            sa.AddField("INDPRES", Tab.INDPRES);
            sa.AddField("INDINTERMED", Tab.INDINTERMED);
            sa.AddField("CNPJINTERMED", Tab.CNPJINTERMED);
            sa.AddField("IDENTIFICADORINTERMED", Tab.IDENTIFICADORINTERMED);
            sa.AddField("INDFINAL", Tab.INDFINAL);
            sa.AddField("IDDEST", Tab.IDDEST);
            sa.AddField("UFSAIDAEXPORTACAO", Tab.UFSAIDAEXPORTACAO);
            sa.AddField("LOCALEXPORTACAO", Tab.LOCALEXPORTACAO);
            sa.AddField("LOCALDESPACHO", Tab.LOCALDESPACHO);
            sa.AddField("DATAHORACONTINGENCIA", enmTypeDateField.Date, Tab.DATAHORACONTINGENCIA);
            sa.AddField("JUSTIFICATIVACONTINGENCIA", Tab.JUSTIFICATIVACONTINGENCIA);

            bool st = false;

            if (tp == enmCrud.Insert)
            {
                int id;
                st = sa.Insert(out id, "IDNOTA");
                // The new id goes into Tab before the trailers are stamped with it.
                Tab.IDNOTA = id;
            }
            else
            {
                st = sa.Update(
                    " where IDNOTA = " + Tab.IDNOTA.ToString());
            }
           

            // Trailers are handled only after the header write succeeded and only when at least
            // one exists. With none, nothing is written for them.
            if (st && Tab.REBOQUES.Tab.Count > 0)
            {
                foreach (REBOQUE cc in Tab.REBOQUES.Tab)
                {
                    // Each trailer gets the note's id, which for a new note exists only after the
                    // insert above.
                    cc.IDNOTA = Tab.IDNOTA;
                }
                // The trailer result is combined with the header result, so Save returns true only
                // when both succeeded.
                st &= Tab.REBOQUES.Save(enmCrud.Insert);
            }
            return st;
        }
    }
}
