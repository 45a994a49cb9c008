/*
 * Loads and saves rows of the HISTORICOBLOQCLI table through the CRUD structure held in Tab. Open
 * fills Tab from the row whose IDHISTORICOBLOQCLI matches the id. Save either inserts a new record
 * stamped with the server's current time and a null DTDESBLOQUEIO, storing the generated id back
 * in Tab, or sets DTDESBLOQUEIO to the server time on the open records of the same client and
 * type. The db and sa members it uses come from the base class.
 */
using System;
using System.Linq;

using System.Data;

using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace Draberix.Solus
{
    public class bsHISTORICOBLOQCLI : mdlCrud
    {
        /// <summary>
        /// Gets or Sets the Structure
        /// </summary>        
        public CRUD.HISTORICOBLOQCLI Tab { get; set; }

        /// <summary>
        /// Construct new instance of CRUD class
        /// </summary>
        public bsHISTORICOBLOQCLI(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
            // Tab starts as an empty structure so that Open can fill it and Save can read from it
            // without a null check.
            this.Tab = new CRUD.HISTORICOBLOQCLI();
        }

        /// <summary>
        /// Get a row from database, based in your key
        /// </summary>
        /// <param name="id">key</param>
        public override void Open(Int32 id)
        {
            // Reads the row by the IDHISTORICOBLOQCLI column and does nothing when no row matches.
            DataSet ds = db.AsDataset(" Select * from HISTORICOBLOQCLI where IDHISTORICOBLOQCLI = " + id.ToString());
            // A result can lack a table or have a table without rows, so both counts are checked
            // before any column is read.
            if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                Tab.IDHISTORICOBLOQCLI = ConvertValue.ToInt("IDHISTORICOBLOQCLI", ds);
                Tab.CODCLI = ConvertValue.ToInt("CODCLI", ds);
                Tab.DTBLOQUEIO = ConvertValue.ToDateTime("DTBLOQUEIO", ds);
                Tab.DTDESBLOQUEIO = ConvertValue.ToDateTime("DTDESBLOQUEIO", ds);
                Tab.MOTIVOBLOQUEIO = ConvertValue.ToString("MOTIVOBLOQUEIO", ds);
                Tab.TIPOBLOQUEIO = ConvertValue.ToInt("TIPOBLOQUEIO", ds);
            }
        }

        /// <summary>
        /// Copies the values of bs.Tab into this instance's Tab through the structure's own Assign,
        /// so bs must not be null.
        /// </summary>
        public void Assign(bsHISTORICOBLOQCLI bs)
        {
            this.Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// This methods Update or Insert all object in database
        /// </summary>
        /// <param name="tp">Crud Type</param>
        public override bool Save(enmCrud tp)
        {
            // This list is what the update branch writes: DTDESBLOQUEIO gets the server time, and
            // CODCLI and TIPOBLOQUEIO are rewritten with the same values the where clause matches.
            // The insert branch clears it and builds its own list.
            sa.Clear();
            sa.Table = "HISTORICOBLOQCLI";
            sa.AddField("CODCLI", Tab.CODCLI);
            sa.AddField("DTDESBLOQUEIO", enmTypeDateField.DateTime, Global.Dados.db.DateTimeServer());
            sa.AddField("TIPOBLOQUEIO", Tab.TIPOBLOQUEIO);
            bool retorno = false;
            if ( tp == enmCrud.Insert )            
            {
                sa.Clear();
                sa.Table = "HISTORICOBLOQCLI";
                sa.AddField("CODCLI", Tab.CODCLI);
                // DTDESBLOQUEIO is written as null so the new record counts as open and can be
                // matched by a later update.
                sa.AddField("DTBLOQUEIO", enmTypeDateField.DateTime, Global.Dados.db.DateTimeServer());
                sa.AddField("DTDESBLOQUEIO", null);
                sa.AddField("MOTIVOBLOQUEIO", Tab.MOTIVOBLOQUEIO);
                sa.AddField("TIPOBLOQUEIO", Tab.TIPOBLOQUEIO);
                Int32 retId;
                retorno = sa.Insert(out retId, "IDHISTORICOBLOQCLI");
                Tab.IDHISTORICOBLOQCLI = retId;
            }
            else
            {
                // The update is matched by client, type and null DTDESBLOQUEIO rather than by
                // Tab.IDHISTORICOBLOQCLI, so every open record of that client and type is closed
                // in one statement.
                retorno = sa.Update(" where CODCLI = " + Tab.CODCLI.ToString() +
                    " AND TIPOBLOQUEIO = " + Tab.TIPOBLOQUEIO.ToString() +
                    " AND DTDESBLOQUEIO is null ");
            }            
            return retorno;
        }

    }
}
