using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Solus.Param;

namespace Draberix.Solus.Cmt
{
    // Globais do servidor CMT: a base de dados (argumentos ou db.param.xml), seus parâmetros e o log.
    public static class Gbl
    {
        public static _Dados Dados;
        public static Draberix.Log_Events.LogEvents Log = new Draberix.Log_Events.LogEvents();
        public static Draberix.Solus.Comanda.enmTipoImpressao tipoImpListaMobcom = Draberix.Solus.Comanda.enmTipoImpressao.Normal;
    }

    public class _Dados
    {
        public DatabaseConnection Db;
        public dbUtils Dbu;
        public SqlAssistant SqlAst;
        public Parametros Par;

        public _Dados(string[] args)
        {
            switch (args.Length)
            {
                case 5: Db = new DatabaseConnection(args[0], args[1], args[2], args[3], args[4]); break;
                case 4: Db = new DatabaseConnection(args[0], args[1], args[2], args[3]); break;
                case 3: Db = new DatabaseConnection(args[0], args[1], args[2]); break;
                default: Db = new DatabaseConnection(); break;
            }
            Dbu = new dbUtils(Db);
            SqlAst = new SqlAssistant(Db);
            Par = new Parametros(Db);
            Par.Geral.Open();
            Par.Vendas.Open();
            Par.PdvGeral.Open();
        }
    }
}
