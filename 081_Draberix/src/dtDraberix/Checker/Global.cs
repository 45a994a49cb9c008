/*
 * Process-wide state shared by the checker's data classes: the Dados instance, a log writer, the
 * logged-in user's name and password, and the name of the register key that Dados ensures exists.
 */
using Draberix.Log_Events;

namespace dtDraberix.Checker
{
    public static class Global
    {
        public static Dados dados;
        public static LogEvents le;
        public static string user;
        public static string senhaUser;

        public static string cmbEventoName = "ultimoEvento";
        
        /// <summary>
        /// Builds Dados from the parameters and writes the company name for store 1 into
        /// oNomeEmpresa. It returns true only when the connection status is Connected, and false
        /// when no connection object was created.
        /// </summary>
        public static bool ConectarBanco(ref string oNomeEmpresa, string [] connectionParams)
        {
            dados = new Dados(connectionParams);
            le = new LogEvents();

            if (dados != null && dados.db != null)
            {
                oNomeEmpresa = dados.db.SQL("SELECT RAZAOSOCIAL FROM EMPRESA WHERE CODLOJA = '1'").ToString();

                return (dados.db.Status == Draberix.Database.enmDatabaseStatus.Connected);
            }
            return false;
        }


    }
}
