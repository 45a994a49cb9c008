/*
 * Holds one row of the LANC_CONTAS_RATEIOS table and moves it to and from the database.
 * LANC_CONTAS_RATEIOS adds its own key, parent key and sync fields to those it inherits from
 * Lanc_Rateios. bsLANC_CONTAS_RATEIOS owns one instance in Tab, fills it in Open, and builds an
 * insert or update from it in Save through the SqlAssistant it gets from mdlCrud. Callers load or
 * set Tab before calling Save.
 */
using System;
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Database;
using Draberix.Solus.Data;
using System.Data;

namespace Draberix.Solus.Data
{
    public class LANC_CONTAS_RATEIOS : Solus.Data.Lanc_Rateios
    {
        int _IDLANCCONTASRATEIOS = 0;
        int _IDLANCCONTAS = 0;
        /// <summary>
        /// Both timestamps default to the moment the object is built, so a row saved without
        /// setting them carries its creation time.
        /// </summary>
        DateTime _DTALTER = System.DateTime.Now;
        DateTime _HRALTER = System.DateTime.Now;
        int _IDSERVER = 0;
        string _ENVIADO = ""; 
        public int IDLANCCONTASRATEIOS
        {
            get { return _IDLANCCONTASRATEIOS; }
            set { _IDLANCCONTASRATEIOS = value; }
        }

        public int IDLANCCONTAS
        {
            get { return _IDLANCCONTAS; }
            set { _IDLANCCONTAS = value; }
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

        /// <summary>
        /// Copies every field, including the inherited IDCUSTO, IDPLANOCONTAS and VLRRATEIO and the
        /// key, so afterwards this refers to the same row as tb.
        /// </summary>
        public void Assign(LANC_CONTAS_RATEIOS tb)
        {
            this.IDLANCCONTASRATEIOS = tb.IDLANCCONTASRATEIOS;
            this.IDLANCCONTAS = tb.IDLANCCONTAS;
            this.IDCUSTO = tb.IDCUSTO;
            this.IDPLANOCONTAS = tb.IDPLANOCONTAS;
            this.VLRRATEIO = tb.VLRRATEIO;
            this.DTALTER = tb.DTALTER;
            this.HRALTER = tb.HRALTER;
            this.IDSERVER = tb.IDSERVER;
            this.ENVIADO = tb.ENVIADO;
        }


    }

    public class bsLANC_CONTAS_RATEIOS : mdlCrud
    {

        LANC_CONTAS_RATEIOS _Tab = new LANC_CONTAS_RATEIOS();

        public bsLANC_CONTAS_RATEIOS(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
        }

        public LANC_CONTAS_RATEIOS Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }

        /// <summary>
        /// Fills Tab from the row with this key; if the query returns no table or no rows, nothing
        /// is assigned and Tab keeps its earlier values.
        /// </summary>
        public override void Open(int id)
        {
            DataSet ds = db.AsDataset(" Select * from LANC_CONTAS_RATEIOS where IDLANCCONTASRATEIOS = " + id);

            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    _Tab.IDLANCCONTASRATEIOS = ConvertValue.ToInt("IDLANCCONTASRATEIOS", ds);
                    _Tab.IDLANCCONTAS = ConvertValue.ToInt("IDLANCCONTAS", ds);
                    _Tab.IDCUSTO = ConvertValue.ToInt("IDCUSTO", ds);
                    _Tab.IDPLANOCONTAS = ConvertValue.ToInt("IDPLANOCONTAS", ds);
                    _Tab.VLRRATEIO = ConvertValue.ToDecimal("VLRRATEIO", ds);
                    _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                    _Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                    _Tab.IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
                    _Tab.ENVIADO = ConvertValue.ToString("ENVIADO", ds);
                }
            }
        }
        public void Assign(bsLANC_CONTAS_RATEIOS bs)
        {
            _Tab.Assign(bs._Tab);
        }
        /// <summary>
        /// Clears the shared assistant first so fields from an earlier call are not carried over.
        /// The key column is not in the field list; any tp other than Insert takes the update path
        /// keyed on Tab's current key, so after Open(7) the update targets IDLANCCONTASRATEIOS = 7.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "LANC_CONTAS_RATEIOS";

            sa.AddField("IDLANCCONTAS", _Tab.IDLANCCONTAS);
            sa.AddField("IDCUSTO", _Tab.IDCUSTO);
            sa.AddField("IDPLANOCONTAS", _Tab.IDPLANOCONTAS);
            sa.AddField("VLRRATEIO", _Tab.VLRRATEIO);
            sa.AddField("DTALTER", enmTypeDateField.Date, _Tab.DTALTER);
            sa.AddField("HRALTER", enmTypeDateField.Time, _Tab.HRALTER);
            sa.AddField("IDSERVER", _Tab.IDSERVER);
            sa.AddField("ENVIADO", _Tab.ENVIADO);

            if (tp == enmCrud.Insert)
                return sa.Insert("IDLANCCONTASRATEIOS");
            else
                return sa.Update(" where IDLANCCONTASRATEIOS = " + _Tab.IDLANCCONTASRATEIOS);
        }


    }


}
