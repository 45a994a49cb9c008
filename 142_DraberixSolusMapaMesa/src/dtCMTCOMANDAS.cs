/*
 * Data-access layer for CMTCOMANDAS and CMTCOMANDAVDA. Each method builds an SQL string, runs it
 * on the shared DatabaseConnection and returns a DataSet or a converted scalar. Fragments passed
 * in by callers, such as where clauses and joins, are appended verbatim, so they must begin with a
 * space and complete the query as valid SQL. The PARAM_TOUCH readers supply the minute thresholds
 * used by bsCMTCOMANDAS.
 */
using System.Linq;
using System.Data;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.MapaMesa
{
    class dtCMTCOMANDAS
    {
        private DatabaseConnection Dados;
        private mdCMTCOMANDAS _tab;


        public dtCMTCOMANDAS(DatabaseConnection db)
        {
            this.Dados = db;
            this.Tab = new mdCMTCOMANDAS();
        }
        private mdCMTCOMANDAS Tab
        {
            get { return this._tab; }
            set { this._tab = value; }
        }

        /// <summary>
        /// Loads code, HABILITADO and STATUS of one command into Tab. When no row matches, Tab
        /// keeps its previous values, initially 0, "" and 0.
        /// </summary>
        public void Open(int id)
        {
            DataSet ds = this.Dados.AsDataset(" Select * from CMTCOMANDAS where CODCOMANDA = " + id.ToString());
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                this.Tab.CODCOMANDA = ConvertValue.ToInt("CODCOMANDA", ds);
                this.Tab.HABILITADO = ConvertValue.ToString("HABILITADO", ds);
                this.Tab.STATUS = ConvertValue.ToInt("STATUS", ds);
            }
           
        }


        /// <summary>
        /// Selects every command whose STATUS is not 1, in code order.
        /// </summary>
        public DataSet SelecionaMesasAtivas()
        {
            DataSet ds = this.Dados.AsDataset("SELECT CODCOMANDA,STATUS FROM CMTCOMANDAS WHERE STATUS <> 1 ORDER BY CODCOMANDA");
            return ds;
        }

        /// <summary>
        /// Only statuses 0 to 3 are returned; any other STATUS value is left out.
        /// </summary>
        public DataSet SelecionaTodasComandas()
        {
            DataSet ds = this.Dados.AsDataset("SELECT * FROM CMTCOMANDAS WHERE (STATUS = 0 OR STATUS = 1 OR STATUS = 2 OR STATUS = 3) ORDER BY CODCOMANDA");
            return ds;
        }

        /// <summary>
        /// Without DISTINCT the row count equals the table's row count, which bsCMTCOMANDAS uses as
        /// the highest code it checks.
        /// </summary>
        public DataSet SelecionaCodComanda()
        {
            DataSet ds = this.Dados.AsDataset("SELECT CODCOMANDA FROM CMTCOMANDAS ");
            return ds;
        }

        /// <summary>
        /// DISTINCT applies to the base SELECT; the fragment is appended with no separator added.
        /// </summary>
        public DataSet SelecionaCodComanda(string aOptionalWhere)
        {
            DataSet ds = this.Dados.AsDataset("SELECT DISTINCT CODCOMANDA FROM CMTCOMANDAS " + aOptionalWhere);
            return ds;
        }

        /// <summary>
        /// The join text comes first, then the where text, both concatenated directly after alias
        /// C.
        /// </summary>
        public DataSet SelecionaCodComanda(string innerJoin, string aOptionalWhere)
        {
            DataSet ds = this.Dados.AsDataset(" SELECT DISTINCT C.CODCOMANDA FROM CMTCOMANDAS C " + innerJoin + aOptionalWhere);
            return ds;
        }

        /// <summary>
        /// DATAHORA is built by getDateTimeConcatenado from the DATA and HORA columns, in the
        /// connection's own SQL form.
        /// </summary>
        public DataSet SelecionaDataHoraComandas()
        {
            string dataHora = Dados.getDateTimeConcatenado("DATA", "HORA");
            DataSet ds = this.Dados.AsDataset("SELECT ID, CODCOMANDA, " + dataHora + " AS DATAHORA FROM CMTCOMANDAVDA ");
            return ds;
        }

        public DataSet SelecionaDataHoraComandas(string aOptionalWhere)
        {
            string dataHora = Dados.getDateTimeConcatenado("DATA", "HORA");
            DataSet ds = this.Dados.AsDataset("SELECT ID, CODCOMANDA, " + dataHora + "  AS DATAHORA FROM CMTCOMANDAVDA " + aOptionalWhere);
            return ds;
        }

        /// <summary>
        /// TEMPO_LIMPEZA is read as an int and widened to double.
        /// </summary>
        public double ParametroTempoLimpeza()
        {
            double itemValue = this.Dados.SQL("SELECT TEMPO_LIMPEZA FROM PARAM_TOUCH").ToInt();
            return itemValue;
          
        }

        /// <summary>
        /// The WHERE keeps only rows with LIMPA_MESA 'S', so any other value yields no row.
        /// </summary>
        public bool ParametroLimpaMesa()
        {
            bool parametroLimpaBool = this.Dados.SQL("SELECT LIMPA_MESA FROM PARAM_TOUCH WHERE LIMPA_MESA = 'S'").ToBool();
            return parametroLimpaBool;

        }

        /// <summary>
        /// MINUTOS_OCIOSA as an int.
        /// </summary>
        public int ParametroMinutosOciosa()
        {
            int itemValue = this.Dados.SQL("SELECT MINUTOS_OCIOSA FROM PARAM_TOUCH").ToInt();
            return itemValue;

        }
    }
}
