/*
 * Holds one row of LANC_FIN_RATEIOS, with its parent key, the IDCUSTO and IDPLANOCONTAS references
 * and a decimal amount; it reads a row back by IDLANCRATEIOS and writes new rows. Like the cheque
 * class, it takes the DatabaseConnection on each call and builds a fresh SqlAssistant inside Save.
 * DESCRPLANO, DESCRCENTRO and IDXRAT live only in memory, because neither Open nor Save reads or
 * writes them.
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
    public class clsLANC_FIN_RATEIOS
    {
        int _IDLANCRATEIOS = 0;
        int _IDLANCFIN = 0;
        int _IDCUSTO = 0;
        int _IDPLANOCONTAS = 0;
        /// <summary>
        /// The amount stays decimal from ToDecimal in Open through AddField in Save, so no
        /// floating-point rounding enters on this side.
        /// </summary>
        decimal _VLRRATEIO = 0;
        DateTime _DTALTER = System.DateTime.Now;
        DateTime _HRALTER = System.DateTime.Now;
        int _IDSERVER = 0;
        string _ENVIADO = "";
        string _DESCRPLANO = "";
        string _DESCRCENTRO = "";
        int _IDXRAT = 0;
        

        public int IDLANCRATEIOS
        {
            get { return _IDLANCRATEIOS; }
            set { _IDLANCRATEIOS = value; }
        }
        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN = value; }
        }
        public int IDCUSTO
        {
            get { return _IDCUSTO; }
            set { _IDCUSTO = value; }
        }
        public int IDPLANOCONTAS
        {
            get { return _IDPLANOCONTAS; }
            set { _IDPLANOCONTAS = value; }
        }
        public decimal VLRRATEIO
        {
            get { return _VLRRATEIO; }
            set { _VLRRATEIO = value; }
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
        public string DESCRPLANO
        {
            get { return _DESCRPLANO; }
            set { _DESCRPLANO = value; }
        }
        public string DESCRCENTRO
        {
            get { return _DESCRCENTRO; }
            set { _DESCRCENTRO = value; }
        }
        public int IDXRAT
        {
            get { return _IDXRAT; }
            set { _IDXRAT = value; }
        }
        
        public clsLANC_FIN_RATEIOS()
        {
        }
        /// <summary>
        /// Fills the properties from the row whose IDLANCRATEIOS equals id; if the query returns no
        /// table or no rows, nothing is assigned and the object keeps its earlier values.
        /// </summary>
        public void Open(int id, DatabaseConnection db)
        {
            DataSet ds = db.AsDataset(" Select * from LANC_FIN_RATEIOS where IDLANCRATEIOS = " + id);

            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    IDLANCRATEIOS = ConvertValue.ToInt("IDLANCRATEIOS", ds);
                    IDLANCFIN = ConvertValue.ToInt("IDLANCFIN", ds);
                    IDCUSTO = ConvertValue.ToInt("IDCUSTO", ds);
                    IDPLANOCONTAS = ConvertValue.ToInt("IDPLANOCONTAS", ds);
                    VLRRATEIO = ConvertValue.ToDecimal("VLRRATEIO", ds);
                    DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                    HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                    IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
                    ENVIADO = ConvertValue.ToString("ENVIADO", ds);
                }
            }
        }
        /// <summary>
        /// Always inserts, so saving an opened instance adds a copy instead of updating it. The
        /// parent key written is the _IDLANCFIN argument, which shadows the field, not the
        /// IDLANCFIN property: after Open loads IDLANCFIN = 5, Save(9, db) writes 9. The key column
        /// is left out of the fields, and only its name goes to Insert.
        /// </summary>
        public bool Save(int _IDLANCFIN, DatabaseConnection db)
        {
            SqlAssistant sa = new SqlAssistant(db, "LANC_FIN_RATEIOS");

            sa.Clear();

            sa.AddField("IDLANCFIN", _IDLANCFIN);
            sa.AddField("IDCUSTO", this.IDCUSTO);
            sa.AddField("IDPLANOCONTAS", this.IDPLANOCONTAS);
            sa.AddField("VLRRATEIO", this.VLRRATEIO);
            sa.AddField("DTALTER", enmTypeDateField.Date, this.DTALTER);
            sa.AddField("HRALTER", enmTypeDateField.Time, this.HRALTER);
            sa.AddField("IDSERVER", this.IDSERVER);
            sa.AddField("ENVIADO", this.ENVIADO);
            return sa.Insert("IDLANCRATEIOS");
        }
    }
}
