/*
 * Holds composite format templates for connection strings, one constant per access route, to be
 * filled with String.Format. Each template numbers its placeholders in its own order, so the
 * argument order must be read from the template itself. Because these are const fields, the texts
 * are copied into calling assemblies at compile time, and a change reaches other assemblies only
 * when they are rebuilt. EdmxMetaData at the end builds an Entity Framework metadata path instead
 * of a connection string.
 */
using System;

namespace Draberix.Framework.Data.Resources
{
    public static class DbConnectionString
    {
        /// <summary>
        /// This is a marker value, not a template; no template in this class contains it.
        /// </summary>
        public const String WindowsAuthKey = "[WA]";

        /// <summary>
        /// Arguments run user, password, database, data source, port. Dialect, charset, pooling,
        /// timeouts and packet size are fixed in the text.
        /// </summary>
        public const String Interbase = "User={0}; Password={1}; Database={2}; DataSource={3}; Port={4}; Dialect=3; Charset=NONE; Role=; Connection lifetime=0; Connection timeout=15; Pooling=True; Packet Size=8192; Server Type=0";

        public const String Firebird = "User={0}; Password={1}; Database={2}; DataSource={3}; Charset=NONE;ServerType=1; MultipleActiveResultSets=True;";

        /// <summary>
        /// AccessACE and AccessJET differ only in the provider named; both take the file in {0} and
        /// the database password in {1}.
        /// </summary>
        public const String AccessACE = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Jet OLEDB:Database Password={1};";

        public const String AccessJET = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1};";

        /// <summary>
        /// For example, String.Format(MySQL, "srv", "shop", "app", "pw") gives "Server=srv;
        /// Database=shop; Uid=app; Pwd=pw;".
        /// </summary>
        public const String MySQL = "Server={0}; Database={1}; Uid={2}; Pwd={3};";

        /// <summary>
        /// {0} and {1} are joined by a slash into one Data Source value, before the user and
        /// password.
        /// </summary>
        public const String Oracle = "Data Source={0}/{1}; User Id={2}; Password={3};";

        /// <summary>
        /// Port comes second here, between server and user, and the database comes last.
        /// </summary>
        public const String Postgre = "Server={0}; Port={1}; User Id={2}; Password={3}; Database={4}; ";

        /// <summary>
        /// Unlike the other SQL Server templates, credentials come first: user and password, then
        /// data source and catalog.
        /// </summary>
        public const String SqlServer = "packet size=4096; user id={0}; password={1}; data source={2}; persist security info=false; initial catalog={3};Connect Timeout=10";

        /// <summary>
        /// This template carries no user or password; Trusted_Connection=Yes uses Windows
        /// integrated authentication, so only server and database are supplied.
        /// </summary>
        public const String SqlServerWin = "Server={0};Database={1};Trusted_Connection=Yes;";
        
        public const String OdbcAccess = "Driver=Microsoft Access Driver (*.mdb, *.accdb);Dbq={0}";
        
        /// <summary>
        /// Same as OdbcAccess plus exclusive mode and a fixed Admin user; {1} is the password.
        /// </summary>
        public const String OdbcAccessSecurity = "Driver=Microsoft Access Driver (*.mdb, *.accdb);Dbq={0};Exclusive=1;Uid=Admin;Pwd={1};";
        
        public const String OdbcSqlServer = "Driver=SQL Server Native Client 10.0; Server={0}; Database={1}; Uid={2}; Pwd={3}; ";

        public const String OdbcOracle = "Driver=Microsoft ODBC for Oracle;Server={0};Uid={1};Pwd={2};";

        public const String OdbcMySQL = "Driver=MySQL ODBC 5.1 Driver;Server={0};Database={1};User={2};Password={3};Option=3;";

        /// <summary>
        /// OdbcFirebird and OdbcInterbase have identical text, taking user, password and database
        /// name in that order.
        /// </summary>
        public const String OdbcFirebird = "Driver=Firebird/InterBase(r) driver;UID={0};PWD={1};DBNAME={2};";

        /// <summary>
        /// Arguments are server, port, database, user, password.
        /// </summary>
        public const String OdbcPostgre = "Driver=PostgreSQL;Server={0};Port={1};Database={2};Uid={3};Pwd={4};";

        public const String OdbcInterbase = "Driver=Firebird/InterBase(r) driver;UID={0};PWD={1};DBNAME={2};";

        /// <summary>
        /// The database comes first here, before host name and port.
        /// </summary>
        public const String OdbcDB2 = "Driver=IBM DB2 ODBC DRIVER;Database={0};Hostname={1};Port={2};Protocol=TCPIP;Uid={3};Pwd={4};";

        public const String OdbcSybaseAdaptive = "Driver=Adaptive Server Anywhere 7.0;ENG={0};UID={1};PWD={2};DBN={3};LINKS=TCPIP(HOST=serverNameOrAddress);";

        public const String OdbcUniverse = "Driver=IBM UniVerse ODBC Driver;Server={0};Database={1};Uid={2};Pwd={3};";

        public const String OdbcInformix = "Driver=INFORMIX 3.30 32 BIT;Host=hostname;Server={0};Service=service-name;Protocol=olsoctcp;Database={1};Uid={2};Pwd={3};";

        public const String OdbcSybaseAdvantage = "DataDirectory={0};ServerTypes={1};";

        public const String OdbcAS400 = "Driver=Client Access ODBC Driver (32-bit);System={0};Uid={1};Pwd={2};";

        public const String OdbcParadox = "Driver=Microsoft Paradox Driver (*.db );DriverID=538;Fil=Paradox 5.X;DefaultDir={0};Dbq={1};CollatingSequence=ASCII;";

        public const String OdbcMineSQL = "Driver=MIMER;Database={0};Uid={1};Pwd={2};";

        /// <summary>
        /// The braces around the driver name are escaped. String.Format writes them as literal
        /// braces, so this template works with String.Format.
        /// </summary>
        public const String OdbcPervasive = "Driver={{Pervasive ODBC Client Interface}};ServerName={0};dbq={1};";

        /// <summary>
        /// Uses the same escaped-brace form as OdbcPervasive, so String.Format writes single
        /// literal braces around the driver name.
        /// </summary>
        public const String OdbcCahe = "DRIVER={{InterSystems ODBC}};SERVER={0};DATABASE={1};UID={2};PWD={3};";

        public const String OdbcNetezzaDBMS = "Driver=NetezzaSQL;servername={0};port={1};database={2};username={3};password={4};";
       
        public const String OdbcIngres = "Provider=MSDASQL;DRIVER=Ingres;SRVR=xxxxx;DB=xxxxx;Persist Security Info=False;Uid={0};Pwd={1};SELECTLOOPS=N;Extended Properties=\"SERVER=xxxxx;DATABASE=xxxxx;SERVERTYPE=INGRES\";";

        public const String OdbcZIM = "Driver=Zim Technologies Inc. ODBC Driver 32;Remote=False;Dbq=PathOrDbName;Uid={0};Pwd={1};";

        public const String OdbcSQLBase = "Driver=SQLBaseODBC;ServerName={0};Database={1};LogonID={2};Password={3};";

        public const String OdbcTeradata = "Provider=Teradata;DBCName={0};Database={1};Uid={3};Pwd={4};";

        public const String OdbcValentina = "Driver={Valentina ODBC Driver};IsDatabaseLocal=yes;Database={0};";

        /// <summary>
        /// Only the database file varies; the timeout, transaction and sync options are fixed.
        /// </summary>
        public const String OdbcSQlite = "DRIVER=SQLite3 ODBC Driver;Database={0};Timeout=1000;NoTXN=0;SyncPragma=NORMAL;StepAPI=0;";

        public const String OdbcExcel = "Driver=Microsoft Excel Driver (*.xls, *.xlsx, *.xlsm, *.xlsb);DBQ={0};";

        public const String OdbcDBFFoxPro = "Driver=Microsoft dBASE Driver (*.dbf);DriverID=277;Dbq={0};";

        public const String OdbcTextFile = "Driver=Microsoft Text Driver (*.txt; *.csv);Dbq={0};Extensions=asc,csv,tab,txt;";

        public const String OdbcVisualFoxPro = "Driver=Microsoft Text Driver (*.txt; *.csv);Dbq={0};Extensions=asc,csv,tab,txt;";

        public const String OleDb = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0}";

        public const String OleDbAccess = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Database Password={1};";

        public const String OleDbSqlServer = "Provider=SQLNCLI10; Server={0}; Database={1}; Uid={2}; Pwd={3}; ";

        /// <summary>
        /// The port and service name are written into the text after {0}, so only the host goes in
        /// the first argument.
        /// </summary>
        public const String OleDbOracle = "Provider=OraOLEDB.Oracle;Data Source={0}:1521/XE;Initial Catalog={1};User Id={2};Password={3};";

        public const String OleDbMySQL = "Provider=MySQLProv;Data Source={0};User Id={1};Password={2};";

        public const String OleDbPostgre = "Provider=PostgreSQL OLE DB Provider;Data Source={0};location={1};User ID={2};password={3};timeout=1000;";

        public const String OleDbInterbase = "provider=sibprovider;location={0}:;data source=c:{1};user id={2};Password={3};";

        public const String OleDbDB2 = "Provider=DB2OLEDB;Network Transport Library=TCPIP;Network Address={0};Initial Catalog={1};Package Collection={2};Default Schema=Schema;User ID={3};Password={4};";

        /// <summary>
        /// A fixed port follows {0} after a comma, so {0} takes only the server.
        /// </summary>
        public const String OleDbSybaseAdaptive = "Provider=Sybase.ASEOLEDBProvider;Srvr={0},5000;Catalog={1};User Id={2};Password={3};";

        public const String OleDbUniverse = "DATA SOURCE={0};LOCATION={1};USER ID={2};PASSWORD={3};";

        /// <summary>
        /// The first argument supplies the provider name itself, followed by data source, user and
        /// password.
        /// </summary>
        public const String OleDbInformix = "Provider={0};Data Source={1};User ID={2};Password={3};";

        public const String OleDbSybaseAdvantage = "Provider=Advantage OLE DB Provider;User ID={1};Data Source={2};Advantage Server Type={3};";

        public const String OleDbAS400 = "Provider=IBMDA400;Data Source={0};User Id={1};Password={2};";

        public const String OleDbParadox = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=Paradox 5.x;";

        public const String OleDbPervasive = "Provider=PervasiveOLEDB;Data Source={0};";

        public const String OleDbNetezzaDBMS = "Driver=NetezzaSQL;servername={0};port={1};database={2};username={3};password={4};";

        public const String OleDbSQLBase = "Provider=SQLBaseOLEDB;Data source={0};Location={1};User Id={2};Password={3};";

        public const String OleDbTeradata = "Provider=TDOLEDB;Data Source={0};Persist Security Info=True;User ID={1};Password={2};Session Mode=ANSI;";

        public const String OleDbDBMarker = "Provider=DMOLE52;User ID={0};Password={1};Data Source={2};";

        /// <summary>
        /// The Extended Properties value is wrapped in escaped double quotes so its inner semicolon
        /// stays part of that one value instead of ending the key.
        /// </summary>
        public const String OleDbExcel = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR=YES\";";

        public const String OleDbDBFFoxPro = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=dBASE IV;User ID={1};";

        public const String OleDbTextFile = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"text;HDR=Yes;FMT=Delimited\";";

        public const String OleDbVisualFoxPro = "Provider=vfpoledb;Data Source={0};Collating Sequence=machine;";
        
        
        public const String EdmxMetaData = "res://*/Models.{0}.csdl|res://*/Models.{0}.ssdl|res://*/Models.{0}.msl";
    }
}
