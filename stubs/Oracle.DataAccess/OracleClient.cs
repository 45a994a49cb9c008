// Stand-in for Oracle ODP.NET (Oracle.DataAccess.Client). No Oracle client or server exists here: opening a
// connection fails as it does on a machine without the Oracle client, so every call behind it fails the same way.
using System;
using System.Data;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection : IDbConnection
    {
        public OracleConnection(string connectionString) { ConnectionString = connectionString; }
        public string ConnectionString { get; set; }
        public int ConnectionTimeout { get { return 15; } }
        public string Database { get { return ""; } }
        public ConnectionState State { get { return ConnectionState.Closed; } }
        public IDbTransaction BeginTransaction() { throw NoClient(); }
        public IDbTransaction BeginTransaction(IsolationLevel il) { throw NoClient(); }
        public void ChangeDatabase(string databaseName) { throw NoClient(); }
        public void Close() { }
        public IDbCommand CreateCommand() { throw NoClient(); }
        public void Open() { throw NoClient(); }
        public void Dispose() { }
        internal static Exception NoClient() { return new InvalidOperationException("Oracle client is not installed."); }
    }

    public class OracleCommand : IDisposable
    {
        public OracleCommand(string sql, OracleConnection conn) { }
        public int ExecuteNonQuery() { throw OracleConnection.NoClient(); }
        public OracleDataReader ExecuteReader() { throw OracleConnection.NoClient(); }
        public void Dispose() { }
    }

    public class OracleDataAdapter : IDisposable
    {
        public OracleDataAdapter(string sql, OracleConnection conn) { }
        public int Fill(DataSet data) { throw OracleConnection.NoClient(); }
        public int Fill(DataSet data, string table) { throw OracleConnection.NoClient(); }
        public void Dispose() { }
    }

    public class OracleDataReader : IDisposable
    {
        private OracleDataReader() { }
        public bool HasRows { get { return false; } }
        public bool Read() { return false; }
        public object GetOracleValue(int i) { throw OracleConnection.NoClient(); }
        public DateTime GetDateTime(int i) { throw OracleConnection.NoClient(); }
        public void Close() { }
        public void Dispose() { }
    }
}
