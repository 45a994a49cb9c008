/*
 * Builds dashboard counts and totals from the CMTCOMANDAVDA sales table by composing SQL text and
 * running it through the shared DatabaseConnection. Most methods first call VerificaDataMovimento,
 * which sets dataMovimento to the business date: the server date, or the day before when the
 * server hour is still below the HRMOVTO hour read from PARAM_VENDAS. Those methods filter on
 * DTMOVTO equal to that date. The occupied-table count and the last-hour total skip that step.
 * Results come back as scalars or as DataSets with one row per group.
 */
using System;
using Draberix.Database;
using System.Data;
using Draberix.Class;

namespace Draberix.Solus.Comanda.DAL
{
    public class IndicadorDAL
    {
        DatabaseConnection dbConnection;
        /// <summary>
        /// Written only by VerificaDataMovimento, and each date-filtered query calls it first, so a
        /// value from an earlier call is never reused.
        /// </summary>
        DateTime dataMovimento;
        
        public IndicadorDAL(DatabaseConnection db)
        {
            dbConnection = db;
        }

        /// <summary>
        /// GetCountMesasOcupadas
        /// </summary>
        /// <returns></returns>
        public int GetCountMesasOcupadas()
        {
            // Counts distinct comandas with a sale row in status 1, joined so that only codes also
            // present in CMTCOMANDAS count, with no date filter.
            String query = " SELECT COUNT(DISTINCT C.CODCOMANDA)  FROM CMTCOMANDAVDA V ";
	               query += "  INNER JOIN CMTCOMANDAS C ON C.CODCOMANDA=V.CODCOMANDA ";
	               query += " WHERE V.STATUS=1 ";

            int qtdMesas = dbConnection.SQL(query).ToInt();

            return qtdMesas;
        }

        /// <summary>
        /// GetCountSomaMesasPagas
        /// </summary>
        /// <returns></returns>
        public DataSet GetCountSomaMesasPagasDataAtual()
        {
            VerificaDataMovimento();           
            // GROUP BY yields one row per CODCOMANDA and IDPDV pair, so the DataSet's row count is
            // the number of such pairs, and each row's MESASPAGAS holds how many sale rows that
            // pair had.
            DataSet qtdSomaMesas = dbConnection.AsDataset(
               "SELECT COUNT(*) AS MESASPAGAS " +
               "FROM CMTCOMANDAVDA " +
               "WHERE  STATUS = 2 " +
               "AND DTMOVTO = '" + dbConnection.getDbDateValue(enmTypeDateField.Date, dataMovimento) + "' " +
               "GROUP BY CODCOMANDA,IDPDV");

            return qtdSomaMesas;
        }

        /// <summary>
        /// GetCountSomaPessoasMesasPagas
        /// </summary>
        /// <returns></returns>
        public DataSet GetCountPessoasMesasPagasDataAtual()
        {
            VerificaDataMovimento();
            // Grouping on CODCOMANDA, NRPESSOAS and IDPDV collapses repeated rows of one comanda
            // and terminal with the same person count into a single row.
            DataSet qtdSomaPessoasMesas = dbConnection.AsDataset(
               "SELECT NRPESSOAS " +
               "FROM CMTCOMANDAVDA WHERE NRPESSOAS IS NOT NULL " +
               "AND STATUS = 2 " +
               "AND DTMOVTO = '" + dbConnection.getDbDateValue(enmTypeDateField.Date, dataMovimento) + "' " +
               "GROUP BY CODCOMANDA, NRPESSOAS,IDPDV");

            return qtdSomaPessoasMesas;
        }

        /// <summary>
        /// GetValorTotalMesasPagas
        /// </summary>
        /// <returns></returns>
        public decimal GetValorTotalMesasPagasDataAtual()
        {
            VerificaDataMovimento();
            decimal valorMesa = dbConnection.SQL(
                "SELECT SUM(VLRTOTAL) AS VLRTOTAL FROM CMTCOMANDAVDA WHERE  STATUS = 2 AND DTMOVTO = '" + dbConnection.getDbDateValue(enmTypeDateField.Date, dataMovimento) + "'").ToDecimal();
            return valorMesa;
        }

        /// <summary>
        /// GetValorTotalMesas
        /// </summary>
        /// <returns></returns>
        public decimal GetValorTotalMesasDataAtual()
        {
            VerificaDataMovimento();
            // Same sum as the paid total, but over every status except 0.
            decimal valorMesa = dbConnection.SQL(
                "SELECT SUM(VLRTOTAL) AS VLRTOTAL FROM CMTCOMANDAVDA WHERE  STATUS <> 0 AND DTMOVTO = '" + dbConnection.getDbDateValue(enmTypeDateField.Date, dataMovimento) + "'").ToDecimal();
            return valorMesa;
        }

        /// <summary>
        /// GetValorTotalMesasUltimaHora
        /// </summary>
        /// <returns></returns>
        public decimal GetValorTotalMesasUltimaHora()
        {
            // Cutoff is the server clock minus one hour, e.g. 14:30 becomes 13:30, so rows stamped
            // after 13:30 count, even across midnight, since the business date is not used.
            DateTime horaAtual = dbConnection.DateTimeServer();
            horaAtual = horaAtual.AddHours(-1);

            // The combined DATA and HORA expression becomes the {0} side of the comparison below.
            string ultimaHora = dbConnection.getDateTimeConcatenado("DATA", "HORA");

            string data = dbConnection.getDbDateValue(enmTypeDateField.Date, horaAtual);
            string strSql =
                "SELECT SUM(VLRTOTAL) AS VLRTOTAL " +
                "FROM CMTCOMANDAVDA " +
                " WHERE  STATUS <> 0 AND {0} > '{1}'";
             strSql = string.Format(strSql, ultimaHora, dbConnection.getDbDateValue(enmTypeDateField.DateTime, horaAtual));
            decimal valorMesa = dbConnection.SQL(strSql).ToDecimal();
            return valorMesa;
        }

        /// <summary>
        /// GetPeriodoTotalPermanenciaMesasPagas
        /// </summary>
        /// <returns></returns>
        public DataSet GetPeriodoTotalPermanenciaMesasPagas()
        {
            VerificaDataMovimento();
            // One row per CODCOMANDA and HRPERMANENCIA pair among status 2 rows of the business
            // date.
            DataSet dsPeriodo =
                dbConnection.AsDataset(
                "SELECT HRPERMANENCIA FROM CMTCOMANDAVDA WHERE  STATUS = 2 AND DTMOVTO = '" + dbConnection.getDbDateValue(enmTypeDateField.Date, dataMovimento) + "' GROUP BY CODCOMANDA,HRPERMANENCIA");

            return dsPeriodo;            
        }

        
        private int GetParamHoraMovimento()
        {
            // Recupera isso do PARAM VENDA.
            DataSet dsHora = dbConnection.AsDataset("SELECT HRMOVTO FROM PARAM_VENDAS");
            // Only the hour of HRMOVTO is kept; its minutes play no part in the cutover.
            int horaMovimento = ConvertValue.ToDateTime("HRMOVTO", dsHora).Hour;

            return horaMovimento;
        }

        private void VerificaDataMovimento()
        {
            int horaMovimento = GetParamHoraMovimento();
            DateTime horaAtual = dbConnection.DateTimeServer();

            // With HRMOVTO at 04:00, a server time of 02:15 gives hour 2 < 4, so the previous day
            // is used; from 04:00 on, the current day is used.
            if (horaAtual.Hour < horaMovimento)
            {
                dataMovimento = horaAtual.AddDays(-1);
            }
            else
            {
                dataMovimento = horaAtual;
            }
        }
    }
}
