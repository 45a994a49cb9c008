/*
 * Holds one row of the LANC_CHEQUES table, reads it back by key and writes it as a new row. Open
 * and Save take the DatabaseConnection as an argument instead of storing one, and Save builds its
 * own SqlAssistant on each call, so an instance carries no connection state between calls.
 */
using System;
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;
using Draberix.Solus;
using Draberix.Solus.Param;
using System.Windows.Forms;
using static Draberix.Solus.FindProd;
using System.Data;

namespace Draberix.Solus.Data
{
    [Serializable()]
    public class clsLANC_CHEQUES
    {
        int _IDLANCCHEQUES = 0;
        int _IDLANCFIN = 0;
        string _CODBANCO = "";
        string _AGENCIA = "";
        string _CTACORRENTE = "";
        string _NRCHEQUE = "";
        /// <summary>
        /// Both timestamps default to the moment the object is built, so a cheque saved without
        /// setting them carries its creation time.
        /// </summary>
        DateTime _DTALTER = System.DateTime.Now;
        DateTime _HRALTER = System.DateTime.Now;
        int _IDSERVER = 0;
        string _ENVIADO = "";
        int _IDXCHQ = 0;
        public int IDLANCCHEQUES
        {
            get { return _IDLANCCHEQUES; }
            set { _IDLANCCHEQUES = value; }
        }
        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN = value; }
        }
        public string CODBANCO
        {
            get { return _CODBANCO; }
            set { _CODBANCO = value; }
        }
        public string AGENCIA
        {
            get { return _AGENCIA; }
            set { _AGENCIA = value; }
        }
        public string CTACORRENTE
        {
            get { return _CTACORRENTE; }
            set { _CTACORRENTE = value; }
        }
        public string NRCHEQUE
        {
            get { return _NRCHEQUE; }
            set { _NRCHEQUE = value; }
        }
        public DateTime DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }
        public DateTime HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }
        public int IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }
        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }
        public int IDXCHQ
        {
            get { return _IDXCHQ; }
            set { _IDXCHQ = value; }
        }
        /// <summary>
        /// Fills the properties from the row whose IDLANCCHEQUES equals id; when the query returns
        /// no table or no rows nothing is assigned and earlier values stay.
        /// </summary>
        public void Open(int id, DatabaseConnection db)
        {
            DataSet ds = db.AsDataset(" Select * from LANC_CHEQUES where IDLANCCHEQUES = " + id);

            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    IDLANCCHEQUES = ConvertValue.ToInt("IDLANCCHEQUES", ds);
                    IDLANCFIN = ConvertValue.ToInt("IDLANCFIN", ds);
                    CODBANCO = ConvertValue.ToString("CODBANCO", ds);
                    AGENCIA = ConvertValue.ToString("AGENCIA", ds);
                    CTACORRENTE = ConvertValue.ToString("CTACORRENTE", ds);
                    NRCHEQUE = ConvertValue.ToString("NRCHEQUE", ds);
                    DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                    HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                    IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
                    ENVIADO = ConvertValue.ToString("ENVIADO", ds);
                }
            }
        }
        /// <summary>
        /// Always inserts and never updates, so saving an opened instance adds another row instead
        /// of changing it. The parent key written is the _IDLANCFIN argument, which shadows the
        /// field of that name, not the IDLANCFIN property: with IDLANCFIN = 5 and Save(9, db) the
        /// new row gets 9.
        /// </summary>
        public bool Save(int _IDLANCFIN, DatabaseConnection db)
        {
            SqlAssistant sa = new SqlAssistant(db, "LANC_CHEQUES");

            // The key column IDLANCCHEQUES is left out of the fields; only its name is handed to
            // Insert.
            sa.Clear();

            sa.AddField("IDLANCFIN", _IDLANCFIN);
            sa.AddField("CODBANCO", this.CODBANCO);
            sa.AddField("AGENCIA", this.AGENCIA);
            sa.AddField("CTACORRENTE", this.CTACORRENTE);
            sa.AddField("NRCHEQUE", this.NRCHEQUE);
            sa.AddField("DTALTER", enmTypeDateField.Date, this.DTALTER);
            sa.AddField("HRALTER", enmTypeDateField.Time, this.HRALTER);
            sa.AddField("IDSERVER", this.IDSERVER);
            sa.AddField("ENVIADO", this.ENVIADO);
            return sa.Insert("IDLANCCHEQUES");
        }
    }
}
