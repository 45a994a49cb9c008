/*
 * Holds one comanda justification record in a plain data class and loads or saves it through a
 * CRUD wrapper that builds SQL with the SqlAssistant it was given. The wrapper keeps the record in
 * Tab: Open fills its id and description from the database, and Save writes Tab back, stamping the
 * server date, the server time and the logged-in user code itself. After an insert the generated
 * id is copied into Tab, so a later Save with a non-insert type updates that same row.
 */
using Draberix.Sql_Assistant;
using System;
using Draberix.Database;
using Draberix.Class;
using System.Data;
using Draberix.Solus;

namespace Draberix.Config
{
    public class CMTCOMANDAJUSTIFICATIVAS   
    {        
        /// <summary>
        /// DESCRICAO starts as an empty string rather than null; DTALTER and HRALTER stay at
        /// default(DateTime) until set by hand.
        /// </summary>
        public CMTCOMANDAJUSTIFICATIVAS() 
        {
            DESCRICAO = "";
            CODUSUARIO = 0;
        }

        public Int32 IDCMTCOMANDAJUSTIFICATIVAS { get; set; }
        public String DESCRICAO { get; set; }
        public DateTime DTALTER { get; set; }
        public DateTime HRALTER { get; set; }
        public Int32 CODUSUARIO { get; set; }

        /// <summary>
        /// Copies every field except the id, so the target keeps its own
        /// IDCMTCOMANDAJUSTIFICATIVAS.
        /// </summary>
        public void Assign(CMTCOMANDAJUSTIFICATIVAS tb)  
        { 
            DESCRICAO = tb.DESCRICAO;
            DTALTER = tb.DTALTER;
            HRALTER = tb.HRALTER;
            CODUSUARIO = tb.CODUSUARIO;
        }
    }

    /// <summary>
    /// Tab is created in the constructor and is the only record that Open fills and Save writes.
    /// </summary>
    public class bsCMTCOMANDAJUSTIFICATIVAS : mdlCrud
    {
        public bsCMTCOMANDAJUSTIFICATIVAS(DatabaseConnection db, SqlAssistant sa) : base(db, sa) { this.Tab = new CMTCOMANDAJUSTIFICATIVAS(); }
        // TEM QUE EXISTIR SEMPRE!!!
        public CMTCOMANDAJUSTIFICATIVAS Tab {get; set;}

        // --------------------------------------------------------------------        
        // E.: Abre o registro de acordo com o id informado para visualizar     
        // --------------------------------------------------------------------        
        public override void Open(int id) 
        { 
            DataSet ds = db.AsDataset("SELECT * FROM CMTCOMANDAJUSTIFICATIVAS WHERE IDCMTCOMANDAJUSTIFICATIVAS =" + id);
            // Only the id and description are read back, and the audit columns in Tab keep their
            // old values. If no row matches, Tab is left as it was and is not cleared.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDCMTCOMANDAJUSTIFICATIVAS = ConvertValue.ToInt("IDCMTCOMANDAJUSTIFICATIVAS", ds);
                Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO", ds);
            }
        }

        // --------------------------------------------------------------------        
        // E.: insere ou altera dependendo do parâmetro informado.
        // --------------------------------------------------------------------        
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "CMTCOMANDAJUSTIFICATIVAS";
            sa.AddField("DESCRICAO", Tab.DESCRICAO);
            // Date and time come from the database server clock, not the client, and go into
            // separate columns. Tab.DTALTER and Tab.HRALTER are not updated by this.
            sa.AddField("DTALTER", db.getDbDateValue(enmTypeDateField.Date, db.DateTimeServer()));
            sa.AddField("HRALTER", db.getDbDateValue(enmTypeDateField.Time, db.DateTimeServer()));
            sa.AddField("CODUSUARIO", Global.Db.SlsLgn.CodUsuario);

            Boolean ret = false;
            if (tp == enmCrud.Insert) // inserir
            {
                Int32 r;
                // Insert returns the new key of the named column through r, and Tab takes it so
                // that later updates target the new row.
                ret = sa.Insert(out r, "IDCMTCOMANDAJUSTIFICATIVAS");
                Tab.IDCMTCOMANDAJUSTIFICATIVAS = r;
            }
            else // alterar
            {
                ret = sa.Update(" WHERE IDCMTCOMANDAJUSTIFICATIVAS = " + Tab.IDCMTCOMANDAJUSTIFICATIVAS);
            }

            return ret;
        }
    }
}
