/*
 * Maps rows of the CDTEMPLATETRIB table to an in-memory record and back. CDTEMPLATETRIB is a plain
 * holder whose property names follow the table's columns. bsCDTEMPLATETRIB owns one instance in
 * Tab: Open fills it from a single query by IDTEMPLATE, and Save passes its values to the shared
 * SqlAssistant to run an insert or an update. The CFOP value is translated on both paths, so in
 * Tab IDCFOP carries the operation code while the table stores the cdcfop id.
 */
using System;
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;

/// <summary>
/// Defaults give a fresh record zero numbers, empty strings, a space in TIPOALIQTRIB and the local
/// time of construction in DHALTER. The zero codes matter because Save leaves out several fields
/// whose value is 0.
/// </summary>
public class CDTEMPLATETRIB
    {
        private int _IDTEMPLATE = 0;
        private string _DESCRTEMPLATE = "";
        private int _CODTRIBUTACAO=0;
        private decimal _PERCALIQTRIB = 0;
        private decimal _PERCALIQTRIBNF = 0;
        private char _TIPOALIQTRIB=' ';
        private decimal _PERCREDTRIB = 0;
        private int _CODNF = 0;
        private int _CODECF = 0;
        private int _CODIPI = 0;
        private int _IDCFOP = 0;
        private int _CODTPCOFINS = 0;
        private int _CODTPPIS = 0;
        private decimal _PERCICMSCRED = 0;
        private string _CODGRPFISCAL = "";
        /// <summary>
        /// Only Open fills this from the table; Save ignores it and writes the database server's
        /// time instead.
        /// </summary>
        private DateTime _DHALTER = DateTime.Now;
        private bool _INATIVO = false;                
        private int _CODALIQECF=0;
        private int _CODALIQ = 0;
        private int _CODALIQNF = 0;
        private int _CODTRIBSN = 0;


        public int IDTEMPLATE
        {
            get { return _IDTEMPLATE; }
            set { _IDTEMPLATE = value; }

        }
        public string DESCRTEMPLATE
        {
            get { return _DESCRTEMPLATE; }
            set { _DESCRTEMPLATE = value; }
        }
        public int CODTRIBUTACAO
        {
            get { return _CODTRIBUTACAO; }
            set { _CODTRIBUTACAO = value; }
        }
        public decimal PERCALIQTRIB
        {
            get { return _PERCALIQTRIB; }
            set { _PERCALIQTRIB = value; }
        }
        public char TIPOALIQTRIB
        {
            get { return _TIPOALIQTRIB; }
            set { _TIPOALIQTRIB = value; }
        }
        public decimal PERCREDTRIB
        {
            get { return _PERCREDTRIB; }
            set { _PERCREDTRIB = value; }
        }
        public int CODNF
        {
            get { return _CODNF; }
            set { _CODNF = value; }
        }
        public int CODECF
        {
            get { return _CODECF; }
            set { _CODECF = value; }
        }
        public int CODIPI
        {
            get { return _CODIPI; }
            set { _CODIPI = value; }
        }
        /// <summary>
        /// Holds the CFOP operation code, not the cdcfop id; Open and Save translate between the
        /// two.
        /// </summary>
        public int IDCFOP
        {
            get { return _IDCFOP; }
            set { _IDCFOP = value; }
        }
        public int CODTPCOFINS
        {
            get { return _CODTPCOFINS; }
            set { _CODTPCOFINS = value; }
        }
        public int CODTPPIS
        {
            get { return _CODTPPIS; }
            set { _CODTPPIS = value; }
        }
        public decimal PERCICMSCRED
        {
            get { return _PERCICMSCRED; }
            set { _PERCICMSCRED = value; }
        }
        public string CODGRPFISCAL
        {
            get { return _CODGRPFISCAL; }
            set { _CODGRPFISCAL = value; }
        }
        public DateTime DHALTER
        {
            get { return _DHALTER; }
            set { _DHALTER = value; }
        }
        public bool INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }
        public int CODALIQECF
        {
            get { return _CODALIQECF; }
            set { _CODALIQECF = value; }
        }
        public int CODALIQNF
        {
            get { return _CODALIQNF; }
            set { _CODALIQNF = value; }
        }
        public int CODALIQ
        {
            get { return _CODALIQ; }
            set { _CODALIQ = value; }
        }
        public decimal PERCALIQTRIBNF
        {
            get { return _PERCALIQTRIBNF; }
            set { _PERCALIQTRIBNF = value; }
        }
        public int CODTRIBSN
        {
            get { return _CODTRIBSN; }
            set { _CODTRIBSN = value; }
        }
        /// <summary>
        /// Copies every property one by one into this record. A property added to the class must
        /// also be added here, or Assign will leave it out.
        /// </summary>
        public void Assign(CDTEMPLATETRIB tb)
        {
            this.IDTEMPLATE = tb.IDTEMPLATE;
            this.DESCRTEMPLATE = tb.DESCRTEMPLATE;
            this.CODTRIBUTACAO = tb.CODTRIBUTACAO;
            this.PERCALIQTRIB = tb.PERCALIQTRIB;
            this.TIPOALIQTRIB = tb.TIPOALIQTRIB;
            this.PERCREDTRIB = tb.PERCREDTRIB;
            this.CODNF = tb.CODNF;
            this.CODECF = tb.CODECF;
            this.CODIPI = tb.CODIPI;
            this.IDCFOP = tb.IDCFOP;
            this.CODTPCOFINS = tb.CODTPCOFINS;
            this.CODTPPIS = tb.CODTPPIS;
            this.PERCICMSCRED = tb.PERCICMSCRED;
            this.CODGRPFISCAL = tb.CODGRPFISCAL;
            this.DHALTER = tb.DHALTER;
            this.INATIVO = tb.INATIVO;
            this.CODALIQECF = tb.CODALIQECF;
            this.CODALIQ = tb.CODALIQ;
            this.CODALIQNF = tb.CODALIQNF;
            this.PERCALIQTRIBNF = tb.PERCALIQTRIBNF;
            this.CODTRIBSN = tb.CODTRIBSN;
        }

    }
/// <summary>
/// Keeps the current template in _Tab: Open overwrites it in place and Save reads from it, so
/// callers edit Tab between the two. It uses the base class's db for queries and sa for building
/// writes.
/// </summary>
public class bsCDTEMPLATETRIB :  Draberix.Sql_Assistant.mdlCrud
    {
        private CDTEMPLATETRIB _Tab = new CDTEMPLATETRIB();

        public bsCDTEMPLATETRIB(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
        }
        /// <summary>
        /// Setting Tab swaps in a whole new instance, whereas Assign copies values into the
        /// existing one.
        /// </summary>
        public CDTEMPLATETRIB Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
        /// <summary>
        /// Loads the row whose IDTEMPLATE equals id. When the query returns no table or no rows,
        /// _Tab is left as it was, so values from an earlier Open remain. Because the method
        /// returns nothing, the caller gets no signal of this.
        /// </summary>
        public override void Open(int id)
        {
            System.Data.DataSet ds = base.db.AsDataset(" Select * from CDTEMPLATETRIB where IDTEMPLATE = " + id.ToString());
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                _Tab.IDTEMPLATE = Draberix.Class.ConvertValue.ToInt("IDTEMPLATE", ds);  
                _Tab.DESCRTEMPLATE =Draberix.Class.ConvertValue.ToString("DESCRTEMPLATE",ds);
                _Tab.CODTRIBUTACAO = Draberix.Class.ConvertValue.ToInt("CODTRIBUTACAO", ds);
                _Tab.PERCALIQTRIB =Draberix.Class.ConvertValue.ToDecimal ("PERCALIQTRIB",ds);
                _Tab.TIPOALIQTRIB =Draberix.Class.ConvertValue.ToChar ("TIPOALIQTRIB",ds);
                _Tab.PERCREDTRIB =Draberix.Class.ConvertValue.ToDecimal ("PERCREDTRIB",ds);
                _Tab.CODNF =Draberix.Class.ConvertValue.ToInt ("CODNF",ds);
                _Tab.CODECF = Draberix.Class.ConvertValue.ToInt("CODECF", ds);
                _Tab.CODIPI = Draberix.Class.ConvertValue.ToInt("CODIPI", ds);
                _Tab.IDCFOP = Draberix.Class.ConvertValue.ToInt("IDCFOP", ds);
                // A stored id of 0 means no CFOP and stays 0. Any other id is replaced by the
                // CODCFOP that cdcfop lists for it, which is the value Save expects to find in
                // Tab.
                if (_Tab.IDCFOP != 0)
                    _Tab.IDCFOP = base.db.SQL(" SELECT CODCFOP from cdcfop where IDCFOP = " + _Tab.IDCFOP.ToString()).ToInt();
                _Tab.CODTPCOFINS =Draberix.Class.ConvertValue.ToInt ("CODTPCOFINS",ds);
                _Tab.CODTPPIS = Draberix.Class.ConvertValue.ToInt("CODTPPIS", ds);
                _Tab.PERCICMSCRED =Draberix.Class.ConvertValue.ToDecimal ("PERCICMSCRED",ds);
                _Tab.CODGRPFISCAL = Draberix.Class.ConvertValue.ToString("CODGRPFISCAL", ds);
                _Tab.INATIVO = Draberix.Class.ConvertValue.ToBool("INATIVO", ds);
                _Tab.DHALTER = Draberix.Class.ConvertValue.ToDateTime("DHALTER", ds);
                _Tab.CODALIQECF =Draberix.Class.ConvertValue.ToInt ("CODALIQECF",ds);
                _Tab.CODALIQ = Draberix.Class.ConvertValue.ToInt("CODALIQ", ds);
                _Tab.CODALIQNF  = Draberix.Class.ConvertValue.ToInt("CODALIQNF", ds);
                _Tab.PERCALIQTRIBNF = Draberix.Class.ConvertValue.ToDecimal("PERCALIQTRIBNF", ds);
                _Tab.CODTRIBSN =Draberix.Class.ConvertValue.ToInt ("CODTRIBSN",ds);
            }
        }
        /// <summary>
        /// Copies the other object's record values into this object's own _Tab rather than sharing
        /// the instance, so later edits to one don't affect the other.
        /// </summary>
        public void Assign(bsCDTEMPLATETRIB bs)
        {
            _Tab.Assign(bs.Tab);
        }
        /// <summary>
        /// Builds the column list on the shared SqlAssistant, then inserts or updates. Clear runs
        /// first so that fields from an earlier use of the same assistant are not carried over. Any
        /// exception, including one from the CFOP lookup, is logged and turned into false.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            try
            {
                
                base.sa.Clear();
                base.sa.Table = "CDTEMPLATETRIB";
                base.sa.AddField("DESCRTEMPLATE", _Tab.DESCRTEMPLATE);
                base.sa.AddField("CODALIQECF", _Tab.CODALIQECF);
                // A value of 0 counts as unset for these fields: CODTRIBUTACAO, CODNF, CODECF,
                // CODIPI, IDCFOP, CODTPCOFINS and CODTPPIS are left out of the field list when 0.
                // The other numeric fields are always sent, even when they are 0.
                if (_Tab.CODTRIBUTACAO != 0)
                {
                    base.sa.AddField("CODTRIBUTACAO", _Tab.CODTRIBUTACAO);
                }
                base.sa.AddField("PERCALIQTRIB", _Tab.PERCALIQTRIB);
                base.sa.AddField("TIPOALIQTRIB", _Tab.TIPOALIQTRIB);
                base.sa.AddField("PERCREDTRIB", _Tab.PERCREDTRIB);
                if (_Tab.CODNF != 0)
                {
                    base.sa.AddField("CODNF", _Tab.CODNF);
                }
                if (_Tab.CODECF != 0)
                {
                    base.sa.AddField("CODECF", _Tab.CODECF);
                }
                if (_Tab.CODIPI != 0)
                {
                    base.sa.AddField("CODIPI", _Tab.CODIPI);
                }
                // Tab.IDCFOP holds the fiscal operation code (CODCFOP), not the internal id. The
                // internal IDCFOP is looked up in cdcfop and that value is stored. For example, if
                // code 5102 maps to id 17 in cdcfop, then 17 is written. Open translates the
                // stored id back to its code, so a template that is opened and saved again
                // keeps its operation.
                if (_Tab.IDCFOP != 0)
                    base.sa.AddField("IDCFOP", base.db.SQL (" SELECT IDCFOP from cdcfop where CODCFOP = " + _Tab.IDCFOP.ToString ()).ToInt ());

                if (_Tab.CODTPCOFINS != 0)
                {
                    base.sa.AddField("CODTPCOFINS", _Tab.CODTPCOFINS);
                }
                if (_Tab.CODTPPIS != 0)
                {
                    base.sa.AddField("CODTPPIS", _Tab.CODTPPIS);
                }
                
                    base.sa.AddField("PERCICMSCRED", _Tab.PERCICMSCRED);

               
                base.sa.AddField("CODGRPFISCAL", _Tab.CODGRPFISCAL);                                                               
                base.sa.AddField("CODALIQ", _Tab.CODALIQ);
                base.sa.AddField("CODALIQNF", _Tab.CODALIQNF);
                base.sa.AddField("INATIVO", _Tab.INATIVO);
                // The change timestamp comes from the database server's clock rather than from
                // Tab.DHALTER, so every save stamps the row again.
                base.sa.AddField("DHALTER", enmTypeDateField.DateTime, base.db.DateTimeServer());
                base.sa.AddField("PERCALIQTRIBNF", _Tab.PERCALIQTRIBNF);
                base.sa.AddField("CODTRIBSN", _Tab.CODTRIBSN);
                // An enmCrud value of 0 selects insert, and any other value selects update. Insert
                // receives the key column name, and IDTEMPLATE is never added as a field.
                if (tp == 0)
                    return base.sa.Insert ("IDTEMPLATE");

                // The row is chosen by Tab.IDTEMPLATE, which must hold the id loaded by Open or
                // set by the caller.
                return base.sa.Update ( " where IDTEMPLATE = " + _Tab.IDTEMPLATE.ToString ());                
            }
            catch (Exception Exc)
            {
                // The failure is logged and execution falls through to return false; nothing is
                // rethrown.
                Draberix.Solus.Global.logEv.Save(Exc);
            }

            return false;
        }
    }
