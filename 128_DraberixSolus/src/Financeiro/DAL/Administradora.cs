/*
 * Loads one card administrator record from the database into plain properties, reading from one of
 * two tables depending on the search type. The constructor calls Open at once, so the object is
 * either filled from the database or left at its field defaults when construction finishes. In the
 * PDV case the query names its columns and aliases several of them so the returned column names
 * match the property names. In the other case it selects every column of CDADMINISTRADORAS. Each
 * property is then set from the data set through ConvertValue, looked up by column name.
 */
namespace Draberix.Solus.Financeiro.DAL
{
    #region Administradora -> CD_ADMINISTRADORA
    /// <summary>
    /// Fields start at 0, empty string, false or the current time, and keep those values when the
    /// code is not positive or no row comes back.
    /// </summary>
    public class Administradora
    {
        private int _CODADMINISTRADORA = 0;
        public int CODADMINISTRADORA
        {
            get { return _CODADMINISTRADORA; }
            set { _CODADMINISTRADORA = value; }
        }

        private string _NOME = "";
        public string NOME
        {
            get { return _NOME; }
            set { _NOME = value; }
        }

        /// <summary>
        /// In the PDV query this comes from CODFORNECEDOR through an alias.
        /// </summary>
        private int _CODFORN = 0;
        public int CODFORN
        {
            get { return _CODFORN; }
            set { _CODFORN = value; }
        }

        private int _CODPLANOCONTAPAGAR = 0;
        public int CODPLANOCONTAPAGAR
        {
            get { return _CODPLANOCONTAPAGAR; }
            set { _CODPLANOCONTAPAGAR = value; }
        }

        private int _CODCENTROCUSTOPAGAR = 0;
        public int CODCENTROCUSTOPAGAR
        {
            get { return _CODCENTROCUSTOPAGAR; }
            set { _CODCENTROCUSTOPAGAR = value; }
        }

        private int _CODPLANOCONTARECEBER = 0;
        public int CODPLANOCONTARECEBER
        {
            get { return _CODPLANOCONTARECEBER; }
            set { _CODPLANOCONTARECEBER = value; }
        }

        private int _CODCENTROCUSTORECEBER = 0;
        public int CODCENTROCUSTORECEBER
        {
            get { return _CODCENTROCUSTORECEBER; }
            set { _CODCENTROCUSTORECEBER = value; }
        }

        private int _CODFORMAPGTO = 0;
        public int CODFORMAPGTO
        {
            get { return _CODFORMAPGTO; }
            set { _CODFORMAPGTO = value; }
        }

        /// <summary>
        /// In the PDV query this comes from PRC_TAXAADM through the PERCTAXAADM alias.
        /// </summary>
        private decimal _PERCTAXAADM = 0;
        public decimal PERCTAXAADM
        {
            get { return _PERCTAXAADM; }
            set { _PERCTAXAADM = value; }
        }

        private string _TEF = "";
        public string TEF
        {
            get { return _TEF; }
            set { _TEF = value; }
        }

        private bool _PEGAVENC_CLI = false;
        public bool PEGAVENC_CLI
        {
            get { return _PEGAVENC_CLI; }
            set{_PEGAVENC_CLI = value;}
        }

        private int _FORAQTDEDIAS = 0;
        public int FORAQTDEDIAS
        {
            get { return _FORAQTDEDIAS; }
            set { _FORAQTDEDIAS = value; }
        }

        private int _DIASREEMBOLSO = 0;
        public int DIASREEMBOLSO
        {
            get { return _DIASREEMBOLSO; }
            set{_DIASREEMBOLSO = value;}
        }

        private string _CHECA_DADOS_CLI = "";
        public string CHECA_DADOS_CLI
        {
            get { return _CHECA_DADOS_CLI; }
            set{_CHECA_DADOS_CLI = value;}
        }

        /// <summary>
        /// In the PDV query this comes from LANC_BX_RECEBER through an alias.
        /// </summary>
        private bool _LANC_BT_FINANC_RECEBER = false; //BIT_Signalizador
        public bool LANC_BT_FINANC_RECEBER
        {
            get { return _LANC_BT_FINANC_RECEBER; }
            set { _LANC_BT_FINANC_RECEBER = value; }
        }

        /// <summary>
        /// Defaults to the time the object was created, so an object that was never loaded carries
        /// that time rather than DateTime.MinValue.
        /// </summary>
        private System.DateTime _DTALTER = System.DateTime.Now;
        public System.DateTime DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        private System.DateTime _HRALTER = System.DateTime.Now;
        public System.DateTime HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        private int _IDSERVER = 0;
        public int IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        private string _ENVIADO = "";
        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        private string _INATIVO = "";
        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        /// <summary>
        /// In the PDV query this comes from LANC_BX_PAGAR through an alias.
        /// </summary>
        private bool _LANC_BT_FINANC_PAGAR = false;//BIT_Signalizador
        public bool LANC_BT_FINANC_PAGAR
        {
            get { return _LANC_BT_FINANC_PAGAR; }
            set { _LANC_BT_FINANC_PAGAR = value; }
        }

        private string _LANC_BT_FINANC = "";
        public string LANC_BT_FINANC
        {
            get { return _LANC_BT_FINANC; }
            set { _LANC_BT_FINANC = value; }
        }

        private string _IMP_CONTRA_VALE = "";
        public string IMP_CONTRA_VALE
        {
            get { return _IMP_CONTRA_VALE; }
            set { _IMP_CONTRA_VALE = value; }
        }

        private int _REDE_TEF = 0;
        public int REDE_TEF
        {
            get { return _REDE_TEF; }
            set { _REDE_TEF = value; }
        }

        private int _IDTEF = 0;
        public int IDTEF
        {
            get { return _IDTEF; }
            set { _IDTEF = value; }
        }

        /// <summary>
        /// Loading happens inside the constructor, so a caller gets a filled object in one step.
        /// For example, new Administradora(0, tipo) runs no query and keeps every default.
        /// </summary>
        public Administradora(int oCodAdm, enmTipoPesquisaFinanceiro tipoBanco)
        {
            Open(oCodAdm, tipoBanco);
        }

        /// <summary>
        /// The code is appended as text to the end of the WHERE clause, so ID 15 produces "...
        /// CODADMINISTRADORA = 15". Codes of zero or below skip the query entirely.
        /// </summary>
        private void Open(int ID, enmTipoPesquisaFinanceiro tipoBanco)
        {
            if (ID > 0)
            {
                string sqlComand = "";

                // The PDV table uses different column names, so the aliases map them onto the
                // names that the ConvertValue lookups below ask for. This branch lists only a
                // subset of the columns read later.
                if (tipoBanco == enmTipoPesquisaFinanceiro.PDV)
                {
                    sqlComand = " Select CODADMINISTRADORA, CODFORMAPGTO, NOME, PRC_TAXAADM AS PERCTAXAADM, " +
                                " LANC_BX_PAGAR AS LANC_BT_FINANC_PAGAR, LANC_BX_RECEBER AS LANC_BT_FINANC_RECEBER, " +
                                " CODFORNECEDOR AS CODFORN, PEGAVENC_CLI, DIASREEMBOLSO, CHECA_DADOS_CLI, " +
                                " FORAQTDEDIAS, IMP_CONTRA_VALE, IDTEF " +
                                " FROM CAD_ADMINISTRADORAS WHERE CODADMINISTRADORA = ";
                }
                else
                {
                    // With select * the lookups below only find a value when the CDADMINISTRADORAS
                    // column names match the property names exactly.
                    sqlComand = " Select * from CDADMINISTRADORAS where CODADMINISTRADORA = ";
                }

                // The query runs on the connection held in Global.Dados, not on one passed in by
                // the caller.
                System.Data.DataSet dsComand = Global.Dados.db.AsDataset(sqlComand + ID.ToString());

                // Properties are overwritten only when a table with at least one row came back, so
                // a missing record leaves the defaults in place.
                if (dsComand.Tables.Count > 0 && dsComand.Tables[0].Rows.Count > 0)
                {
                    CODADMINISTRADORA = Draberix.Class.ConvertValue.ToInt("CODADMINISTRADORA", dsComand);
                    NOME = Draberix.Class.ConvertValue.ToString("NOME", dsComand);
                    CODFORN = Draberix.Class.ConvertValue.ToInt("CODFORN", dsComand);
                    CODPLANOCONTAPAGAR = Draberix.Class.ConvertValue.ToInt("CODPLANOCONTAPAGAR", dsComand);
                    CODCENTROCUSTOPAGAR = Draberix.Class.ConvertValue.ToInt("CODCENTROCUSTOPAGAR", dsComand);
                    CODPLANOCONTARECEBER = Draberix.Class.ConvertValue.ToInt("CODPLANOCONTARECEBER", dsComand);
                    CODCENTROCUSTORECEBER = Draberix.Class.ConvertValue.ToInt("CODCENTROCUSTORECEBER", dsComand);
                    CODFORMAPGTO = Draberix.Class.ConvertValue.ToInt("CODFORMAPGTO", dsComand);
                    PERCTAXAADM = Draberix.Class.ConvertValue.ToDecimal("PERCTAXAADM", dsComand);
                    TEF = Draberix.Class.ConvertValue.ToString("TEF", dsComand);
                    PEGAVENC_CLI = Draberix.Class.ConvertValue.ToBool("PEGAVENC_CLI", dsComand);
                    FORAQTDEDIAS = Draberix.Class.ConvertValue.ToInt("FORAQTDEDIAS", dsComand);
                    DIASREEMBOLSO = Draberix.Class.ConvertValue.ToInt("DIASREEMBOLSO", dsComand);
                    CHECA_DADOS_CLI = Draberix.Class.ConvertValue.ToString("CHECA_DADOS_CLI", dsComand);
                    LANC_BT_FINANC_RECEBER = Draberix.Class.ConvertValue.ToBool("LANC_BT_FINANC_RECEBER", dsComand);
                    // DTALTER and HRALTER are read from separate columns, one holding the date
                    // part and one the time part.
                    DTALTER = Draberix.Class.ConvertValue.ToDateTime("DTALTER", dsComand);
                    HRALTER = Draberix.Class.ConvertValue.ToDateTime("HRALTER", dsComand);
                    IDSERVER = Draberix.Class.ConvertValue.ToInt("IDSERVER", dsComand);
                    ENVIADO = Draberix.Class.ConvertValue.ToString("ENVIADO", dsComand);
                    INATIVO = Draberix.Class.ConvertValue.ToString("INATIVO", dsComand);
                    LANC_BT_FINANC_PAGAR = Draberix.Class.ConvertValue.ToBool("LANC_BT_FINANC_PAGAR", dsComand);
                    LANC_BT_FINANC = Draberix.Class.ConvertValue.ToString("LANC_BT_FINANC", dsComand);

                    IMP_CONTRA_VALE = Draberix.Class.ConvertValue.ToString("IMP_CONTRA_VALE", dsComand);
                    REDE_TEF = Draberix.Class.ConvertValue.ToInt("REDE_TEF", dsComand);
                    IDTEF = Draberix.Class.ConvertValue.ToInt("IDTEF", dsComand);
                }
            }
        }
    }//fim da class Administradora
    #endregion
}
