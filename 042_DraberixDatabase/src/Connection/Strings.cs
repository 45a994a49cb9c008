using System;
using System.Data.SqlClient;

namespace Draberix.Database.Connection
{
     /// <summary>
     /// Templates filled by string.Format, so each connection class must pass arguments in the
     /// documented placeholder order. SqlServer takes user, password, server, catalog.
     /// SqlServerWindows takes only server and catalog. Postgres uses {0} for both the Dsn and the
     /// database. Oracle joins {0} and {1} with a slash.
     /// </summary>
     [Serializable]
    static class Strings
    {
       
        /// <summary>
        /// 0 User, 1 Password, 2 Database, 3 DataSource
        /// </summary>
        public static string Interbase = "User={0};Password={1};Database={2};DataSource={3};Port=3050;Dialect=3;Charset=NONE;Role=;Connection lifetime=0;Connection timeout=15;Pooling=True;Packet Size=8192;Server Type=0";

        /// <remarks>
        ///0 = Servidor (data source)
        ///1 = Nome do banco (Initial catalog)
        /// </remarks>
        public static string SqlServerWindows = "Data Source={0};Initial Catalog={1};Integrated Security=True";

        /// <remarks>
        /// 0 User
        /// 1 Password
        /// 2 Datasource
        /// 3 InitialCatalog
        /// </remarks>
        public static string SqlServer = "packet size=4096;user id={0};password={1};data source={2};persist security info=false;initial catalog={3}";

        /// <remarks>
        /// Same placeholders as SqlServer, with a long connect timeout.
        /// </remarks>
        public static string SqlServerHighTimeout = "packet size=4096;user id={0};password={1};data source={2};persist security info=false;initial catalog={3};Connect Timeout=120";

        /// <remarks>
        /// 0 Datasource
        /// </remarks>
        public static string OleDb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}";

        /// <remarks>
        /// 0 Datasource
        /// </remarks>
        public static string Odbc = "Dsn={0}";

        /// <remarks>
        /// 0 - Path
        /// </remarks>
        public static string Access = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;";

        /// <remarks>
        /// 0 - Data Base Name
        /// 1 - Server
        /// </remarks>
        public static string Postgres = "Dsn={0};database={0};server={1};port=5432;uid=postgres;sslmode=disable;readonly=0;protocol=7.4;fakeoidindex=0;showoidcolumn=0;rowversioning=0;showsystemtables=0;fetch=100;socket=4096;unknownsizes=0;maxvarcharsize=255;maxlongvarcharsize=8190;debug=0;commlog=0;optimizer=1;ksqo=1;usedeclarefetch=0;textaslongvarchar=1;unknownsaslongvarchar=0;boolsaschar=1;parse=0;cancelasfreestmt=0;extrasystableprefixes=dd_;lfconversion=1;updatablecursors=1;disallowpremature=0;trueisminus1=0;bi=0;byteaaslongvarbinary=0;useserversideprepare=0;lowercaseidentifier=0;xaopt=1"; //baseado na dsn configurada no windows 

        /// <remarks>
        /// 0 e 1 = Data Source
        /// 2 = Usuário
        /// 3 = Senha
        /// </remarks>
        public static string Oracle = "Data Source={0}/{1};User Id={2};Password={3};";

        /// <remarks>
        /// 0 = Nome do Servidor
        /// 1 = Banco de Dados
        /// 2 = Usuário
        /// 3 = Senha
        /// </remarks>
        public static string MySql = "Server={0};Database={1};Uid={2};Pwd={3};";
    }
}
