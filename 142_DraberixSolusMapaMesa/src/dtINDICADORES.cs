/*
 * Runs indicator queries against CMTCOMANDAVDA for the current movement day. Before each day-based
 * query, VerificaDataMovimento sets DataMovimento from the server clock and the HRMOVTO hour in
 * PARAM_VENDAS. That shared field is therefore refreshed immediately before each use. The day is
 * inserted into SQL as the quoted string form of DataMovimento.Date under the current culture,
 * including its midnight time. The last-hour total instead filters on DATA and HORA from the
 * server time.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.MapaMesa
{
    public class dtINDICADORES
    {

        private DatabaseConnection Dados;
        /// <summary>
        /// Set only by VerificaDataMovimento and read right after it.
        /// </summary>
        private DateTime DataMovimento;
        
        public dtINDICADORES(DatabaseConnection db)
        {
            this.Dados = db;
        }

        
        /// <summary>
        /// Joining CMTCOMANDAS means STATUS 1 sale rows whose code is absent from CMTCOMANDAS are
        /// not counted; the count comes back as text.
        /// </summary>
        public string SelecionaMesasAtivas()
        {
            string sql = " SELECT COUNT(DISTINCT C.CODCOMANDA) "+
                         " FROM CMTCOMANDAVDA V  "+
                         " INNER JOIN CMTCOMANDAS C ON C.CODCOMANDA=V.CODCOMANDA "+
                         " WHERE V.STATUS=1 ";

            
            
            string countMesasAtivas = this.Dados.SQL(sql).ToString();
            return countMesasAtivas;

        }

        /// <summary>
        /// Returns one row per CODCOMANDA/IDPDV group of STATUS 2 sales, each holding that group's
        /// count.
        /// </summary>
        public DataSet SelecionaMesasPagasDataAtual()
        {
            VerificaDataMovimento();
            DataSet ds = this.Dados.AsDataset("SELECT COUNT(*) AS MESASPAGAS FROM CMTCOMANDAVDA WHERE " +
                                              " STATUS = 2 AND DTMOVTO = '" + this.DataMovimento.Date + "'"+
                                              " GROUP BY CODCOMANDA,IDPDV");


            return ds;
        }

        /// <summary>
        /// Rows grouped by CODCOMANDA, NRPESSOAS and IDPDV; rows with a null NRPESSOAS are left
        /// out.
        /// </summary>
        public DataSet SelecionaNumeroPessoasTotalMesasPagas()
        {
        VerificaDataMovimento();
        DataSet ds = this.Dados.AsDataset("SELECT NRPESSOAS FROM CMTCOMANDAVDA WHERE NRPESSOAS IS NOT NULL AND STATUS = 2 AND DTMOVTO = '" + this.DataMovimento.Date + "'"+
                                           " GROUP BY CODCOMANDA, NRPESSOAS,IDPDV");
            
        return ds;
        }
        
        /// <summary>
        /// Sums only STATUS 2 sales of the movement day.
        /// </summary>
        public decimal SelecionaValorTotalMesasPagasDataAtual()
        {
            VerificaDataMovimento();
            decimal resultado = this.Dados.SQL("SELECT SUM(VLRTOTAL) AS VLRTOTAL FROM CMTCOMANDAVDA WHERE " +
                                              " STATUS = 2 AND DTMOVTO = '" + this.DataMovimento.Date + "'").ToDecimal();

            return resultado;
        }
        /// <summary>
        /// Sums every sale of the movement day whose STATUS is not 0.
        /// </summary>
        public decimal SelecionaValorTotalMesasDataAtual()
        {
            VerificaDataMovimento();
           decimal resultado = this.Dados.SQL("SELECT SUM(VLRTOTAL) AS VLRTOTAL FROM CMTCOMANDAVDA WHERE " +
                                              " STATUS <> 0 AND DTMOVTO = '" + this.DataMovimento.Date + "'").ToDecimal();
            return resultado;
        }

        //-------Ultima hora
        public decimal SelecionaValorTotalMesasUltimaHora()
        {
            // Uses server time, not the local clock; one hour earlier becomes the lower bound, so
            // 14:20 keeps rows after 13:20, without any DTMOVTO filter.
            DateTime dataHoraServidor = this.Dados.DateTimeServer();
            dataHoraServidor = dataHoraServidor.AddHours(-1);
            string coluna = Dados.getDateTimeConcatenado("DATA", "HORA"); 
            // getDbDateValue renders the bound as a date-time literal for this database.
            string hora = Dados.getDbDateValue(Draberix.Database.enmTypeDateField.DateTime, dataHoraServidor);
            string sql = "SELECT SUM(VLRTOTAL) AS VLRTOTAL FROM CMTCOMANDAVDA " +
                         " WHERE " +
                         " STATUS <> 0 AND " +
                         "{0} > '{1}'";
            sql = String.Format(sql, coluna, hora);
            decimal resultado = this.Dados.SQL(sql).ToDecimal();
            return resultado;

        }

        /// <summary>
        /// Grouping by CODCOMANDA and HRPERMANENCIA collapses equal stay times of one code into a
        /// single row.
        /// </summary>
        public DataSet SelecionaTempoMesasPagasDataAtual()
        {
            VerificaDataMovimento();
            DataSet ds = this.Dados.AsDataset("SELECT HRPERMANENCIA FROM CMTCOMANDAVDA WHERE " +
                                              " STATUS = 2 AND DTMOVTO = '" + this.DataMovimento.Date + "'"+
                                              " GROUP BY CODCOMANDA,HRPERMANENCIA");
          

            return ds;
        }

        // ------------------------------------ Pegar a Data de Movimento -----------------------------
        private int GetParamHoraMovimento()
        {
            // Keeps only the hour of HRMOVTO; minutes are dropped.
            DataSet ds = this.Dados.AsDataset("SELECT HRMOVTO FROM PARAM_VENDAS");
            int HrMovto = ConvertValue.ToDateTime("HRMOVTO", ds).Hour;
            return HrMovto;
        }

        /// <summary>
        /// If the server hour is before HRMOVTO, the movement day is yesterday; otherwise it is
        /// today. With HRMOVTO 06:00, a call at 03:00 counts toward the previous day, and one at
        /// 06:00 counts toward the current day.
        /// </summary>
        private void VerificaDataMovimento()
        {
            int HrMovto = GetParamHoraMovimento();
            DateTime hrAtual = this.Dados.DateTimeServer();
            if (hrAtual.Hour >= HrMovto)
            {
                this.DataMovimento = hrAtual;
            }
            else
            {
                this.DataMovimento = hrAtual.AddDays(-1);
            }
        }
    }
}
