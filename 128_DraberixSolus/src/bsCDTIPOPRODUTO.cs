/*
 * Maps the CDTIPOPRODUTO table to a small record and back. CDTIPOPRODUTO holds the values, and
 * bsCDTIPOPRODUTO loads them by CODTIPOPRODUTO in Open and writes them through the shared
 * SqlAssistant in Save.
 */
using System.Linq;

public class CDTIPOPRODUTO
    {
        private int _CODTIPOPRODUTO = 0;
        private int _IDPLANOCONTASCONTABIL = 0;
        private string _DESCRICAO = "";
        private bool _VENDE = false;
        private bool _INATIVO = false;

        public int CODTIPOPRODUTO
        {
            get { return _CODTIPOPRODUTO; }
            set { _CODTIPOPRODUTO = value; }
        } 
        /// <summary>
        /// Stored in the column ID_PLANO_CTA_CONTABIL; Open and Save both map to that name, so the
        /// two must change together.
        /// </summary>
        public int IDPLANOCONTASCONTABIL
        {
            get { return _IDPLANOCONTASCONTABIL; }
            set { _IDPLANOCONTASCONTABIL = value; }
        }
        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }
        public bool VENDE
        {
            get { return _VENDE; }
            set { _VENDE = value; }
        }
        public bool INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }
        /// <summary>
        /// Copies all five properties; any property added to the class must be added here too.
        /// </summary>
        public void Assign(CDTIPOPRODUTO tb)
        {
            this.CODTIPOPRODUTO = tb.CODTIPOPRODUTO;
            this.IDPLANOCONTASCONTABIL = tb.IDPLANOCONTASCONTABIL;
            this.DESCRICAO = tb.DESCRICAO;
            this.VENDE = tb.VENDE;
            this.INATIVO = tb.INATIVO;            
        }
    }
public class bsCDTIPOPRODUTO : Draberix.Sql_Assistant.mdlCrud
    {
        private CDTIPOPRODUTO _Tab = new CDTIPOPRODUTO();
        public bsCDTIPOPRODUTO(Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa) : base(adb, asa) 
        {
        }
        public CDTIPOPRODUTO Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
        /// <summary>
        /// If no row matches id, _Tab keeps its previous values.
        /// </summary>
        public override void Open(int id)
        {
            System.Data.DataSet ds = base.db.AsDataset(" Select * from CDTIPOPRODUTO where CODTIPOPRODUTO = " + id.ToString());
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                _Tab.CODTIPOPRODUTO = Draberix.Class.ConvertValue.ToInt("CODTIPOPRODUTO", ds);                
                _Tab.IDPLANOCONTASCONTABIL = Draberix.Class.ConvertValue.ToInt("ID_PLANO_CTA_CONTABIL", ds);
                _Tab.DESCRICAO = Draberix.Class.ConvertValue.ToString("DESCRICAO", ds);
                _Tab.VENDE = Draberix.Class.ConvertValue.ToBool("VENDE", ds);
                _Tab.INATIVO = Draberix.Class.ConvertValue.ToBool("INATIVO", ds);


            }
        }
        public void Assign(bsCDTIPOPRODUTO bs)
        {
            _Tab.Assign(bs.Tab);
        }
        /// <summary>
        /// Unlike the template class, this Save has no try/catch, so database errors reach the
        /// caller instead of becoming false. CODTIPOPRODUTO is not written as a field: it is passed
        /// by name to Insert and used in the Update filter. An enmCrud value of 0 selects insert.
        /// </summary>
        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            base.sa.Clear();
            base.sa.Table = "CDTIPOPRODUTO";            
            base.sa.AddField("ID_PLANO_CTA_CONTABIL", _Tab.IDPLANOCONTASCONTABIL);
            base.sa.AddField("DESCRICAO", _Tab.DESCRICAO);
            base.sa.AddField("VENDE", _Tab.VENDE);
            base.sa.AddField("INATIVO", _Tab.INATIVO);

            if (tp == 0)
                return base.sa.Insert("CODTIPOPRODUTO");

            return base.sa.Update(" where CODTIPOPRODUTO = " + _Tab.CODTIPOPRODUTO.ToString());            
        }
        
    }
