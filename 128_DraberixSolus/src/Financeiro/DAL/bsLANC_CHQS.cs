/*
 * Reads and writes cheque rows in LANC_CHEQUES, keeping the row's values in an ML.LANC_CHQS object
 * exposed as Tab. The db and sa members come from the mdlCrud base, set through the constructor.
 * Open copies a row into Tab. Save writes Tab back through the SQL assistant, either inserting or
 * updating.
 */
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace Draberix.Solus.Financeiro.DAL
{
    class bsLANC_CHQS : mdlCrud
    {
        private int _idxForma = 0;
        public int IdxForma
        {
            get { return _idxForma; }
            set { _idxForma = value; }
        }

        private int _idxParcela = 0;
        public int IdxParcela
        {
            get { return _idxParcela; }
            set { _idxParcela = value; }
        }

        private Draberix.Solus.Financeiro.ML.LANC_CHQS _Tab = new Draberix.Solus.Financeiro.ML.LANC_CHQS();
        public Draberix.Solus.Financeiro.ML.LANC_CHQS Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
        public bsLANC_CHQS(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
        }

        /// <summary>
        /// Tab fields are overwritten only when the row exists. Otherwise Tab keeps whatever values
        /// it already held.
        /// </summary>
        public override void Open(int ID)
        {
            System.Data.DataSet dsComand = db.AsDataset(" Select * from LANC_CHEQUES where IDLANCCHEQUES = " + ID.ToString());

            if (dsComand.Tables.Count > 0 && dsComand.Tables[0].Rows.Count > 0)
            {

                _Tab.IDLANCCHEQUES = Draberix.Class.ConvertValue.ToInt("IDLANCCHEQUES", dsComand);
                _Tab.IDLANCFIN = Draberix.Class.ConvertValue.ToInt("IDLANCFIN", dsComand);
                _Tab.CODBANCO = Draberix.Class.ConvertValue.ToString("CODBANCO", dsComand);
                _Tab.AGENCIA = Draberix.Class.ConvertValue.ToString("AGENCIA", dsComand);
                _Tab.CTACORRENTE = Draberix.Class.ConvertValue.ToString("CTACORRENTE", dsComand);
                _Tab.NRCHEQUE = Draberix.Class.ConvertValue.ToString("NRCHEQUE", dsComand);
                _Tab.DTALTER = Draberix.Class.ConvertValue.ToDateTime("DTALTER", dsComand);
                _Tab.HRALTER = Draberix.Class.ConvertValue.ToDateTime("HRALTER", dsComand);
                _Tab.IDSERVER = Draberix.Class.ConvertValue.ToInt("IDSERVER", dsComand);
                _Tab.ENVIADO = Draberix.Class.ConvertValue.ToString("ENVIADO", dsComand);
            }
        }

        /// <summary>
        /// Copies the other instance's Tab values into this instance's Tab through
        /// LANC_CHQS.Assign, leaving the two Tab objects separate.
        /// </summary>
        public void Assign(bsLANC_CHQS bs)
        {
            _Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            // sa is a base-class member reused by every Save call, so it is cleared before this
            // call's table and fields are added.
            sa.Clear();
            sa.Table = "LANC_CHEQUES";
            sa.AddField("IDLANCCHEQUES", _Tab.IDLANCCHEQUES);
            sa.AddField("IDLANCFIN", _Tab.IDLANCFIN);
            sa.AddField("CODBANCO", _Tab.CODBANCO);
            sa.AddField("AGENCIA", _Tab.AGENCIA);
            sa.AddField("CTACORRENTE", _Tab.CTACORRENTE);
            sa.AddField("NRCHEQUE", _Tab.NRCHEQUE);
            // The date and the time are written to separate columns, matching how Open reads them.
            sa.AddField("DTALTER", enmTypeDateField.Date, _Tab.DTALTER);
            sa.AddField("HRALTER", enmTypeDateField.Time, _Tab.HRALTER);

            // An update targets the row whose IDLANCCHEQUES is currently in Tab. For example, 42
            // produces " where IDLANCCHEQUES = 42". So Tab must hold an existing key before any
            // call other than Insert.
            if (tp == enmCrud.Insert)
            {
                return sa.Insert("IDLANCCHEQUES");
            }
            else
            {
                return sa.Update(" where IDLANCCHEQUES = " + _Tab.IDLANCCHEQUES.ToString());
            }
        }
    }
}
