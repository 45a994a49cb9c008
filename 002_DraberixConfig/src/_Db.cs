/*
 * Bundles the database connection with the helpers built on it. The constructor picks a connection
 * overload by argument count, then creates the session, parameter, utility, SQL-assistant and
 * admin-login objects, all sharing that one connection. It finally opens the parameter source and
 * reads the CNPJ of store 1.
 */
using Draberix.Solus;
using Draberix.Database;
using Draberix.Solus.Param;
using Draberix.Sql_Assistant;

namespace Draberix.Config
{
    public class _Db
    {
        public DatabaseConnection Dados;
        public Parametros Par;
        public dbUtils dbu;
        public SqlAssistant Ast;
        public Draberix.Solus.LoginAdm SlsLgn;
        public string cnpjEmpresa;

        public _Db(string[] Args)
        {
            // For example, four arguments go to the four-argument constructor; zero, one, two or
            // six or more fall to the parameterless one.
            switch (Args.Length)
            {
                case 5:
                    Dados = new DatabaseConnection(Args[0], Args[1], Args[2], Args[3], Args[4]);
                    break;
                case 4:
                    Dados = new DatabaseConnection(Args[0], Args[1], Args[2], Args[3]);
                    break;
                case 3:
                    Dados = new DatabaseConnection(Args[0], Args[1], Args[2]);
                    break;
                default:
                    Dados = new DatabaseConnection();
                    break;
            }
            Sls.Inicialize(Dados);
            this.Par = new Parametros(Dados);

            dbu = new dbUtils(Dados);
            Ast = new SqlAssistant(Dados);
            // The login helper receives the same connection and the dbUtils built just above, so
            // dbu must be created first.
            SlsLgn = new Draberix.Solus.LoginAdm(Dados, dbu);
            Par.Synoza.Open();
            cnpjEmpresa = Dados.SQL("SELECT CNPJ FROM EMPRESA WHERE CODLOJA = 1").ToString();
        }
    }
}
