/*
 * Connects to the database at startup and fixes the business date used for tab history.
 * ConectarBanco must run before anything that reads Global.dados, because it creates that
 * instance. It then reads the company name and builds bsHistorico for the computed date.
 */
using System;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Log_Events;
using Draberix.Class;
using Draberix.Functions;
using Draberix.Params;
using Draberix.Checker.Historico;

namespace dtDraberix.Checker.Portaria
{
    /// <summary>
    /// These numeric values are not the STATUS codes stored for tabs. PESQUISAS compares members
    /// against its own codes; for example, ABERTA is checked against 1 although its value is 2.
    /// </summary>
    public enum enmStatusComanda
    { CANCELADA = 0, ABERTA = 2, FECHADA = 1, COBRANCA = 3, TODAS = -1 }

    public static class Global
    {
        public static bsHISTORICOCOMANDA bsHistorico;
        public static Dados dados;
        public static LogEvents le;

        public static bool ConectarBanco(string[] args, ref string oNomeEmpresa)
        {
            dados = new Dados(args);
            if ((dados != null) && (dados.db != null))
            {
                oNomeEmpresa = dados.db.SQL("SELECT RAZAOSOCIAL FROM EMPRESA WHERE CODLOJA = '1'").ToString();
                DateTime dt = verificaDataMovimento();
                bsHistorico = new bsHISTORICOCOMANDA(dados.db, dt);

                return dados.db.Status == Draberix.Database.enmDatabaseStatus.Connected;
            }
            else return false;
        }
        private static DateTime verificaDataMovimento()
        {
            dados.par.Vendas.Open();
            int hMov = dados.par.Vendas.HoraMovimento.Hour;
            DateTime dtatual = dados.db.DateTimeServer();

            DateTime dtRetorno;
            // Only the hour is compared, and the server's time of day is kept. With HoraMovimento
            // at 06:00, a server time of 03:30 gives the previous day and 06:10 gives the same
            // day.
            if (dtatual.Hour >= hMov) // se estiver no mesmo dia dt movimento
            {
                dtRetorno = dtatual;
            }
            else
            {
                dtRetorno = dtatual.AddDays(-1);
            }
            return dtRetorno;
        }
    }
}
