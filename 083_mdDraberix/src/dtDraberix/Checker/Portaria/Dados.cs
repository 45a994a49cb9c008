/*
 * Opens the database connection from the command-line arguments and builds the helpers that share
 * it: utilities, SQL assistant, event log and parameters. Other classes reach these through the
 * instance that Global.ConectarBanco stores in Global.dados.
 */
using Draberix.Database;
using Draberix.Log_Events;
using Draberix.Sql_Assistant;
using Draberix.Solus.Param;
using Draberix.Checker.Historico;

namespace dtDraberix.Checker.Portaria
{
    public class Dados
    {
        public DatabaseConnection db;
        public dbUtils dbu;
        public SqlAssistant sqa;
        public LogEvents le;
        public Parametros par;


        public Dados(string[] Args)
        {
            // The argument count picks the connection overload and passes the arguments in order.
            // Any count other than 3, 4 or 5, including none, uses the parameterless connection.
            int num = Args.Length;
            switch (num)
            {
                case 5:
                    db = new DatabaseConnection(Args[0], Args[1], Args[2], Args[3], Args[4]);
                    break;
                case 4:
                    db = new DatabaseConnection(Args[0], Args[1], Args[2], Args[3]);
                    break;
                case 3:
                    db = new DatabaseConnection(Args[0], Args[1], Args[2]);
                    break;
                default:
                    db = new DatabaseConnection();
                    break;
            }
            dbu = new dbUtils(db);
            sqa = new SqlAssistant(db);
            le = new LogEvents();
            par = new Parametros(db);
            par.Geral.Open();
        }

    }
}
