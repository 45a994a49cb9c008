// Stand-in for Oracle.DataAccess.Client (ODP.NET, unmanaged Oracle client). There is no Oracle
// client on this machine: the classes hold commands and parameters as ADO.NET does, and opening
// a connection fails as it would without an installed Oracle client.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public enum OracleDbType
    {
        BFile = 101, Blob = 102, Byte = 103, Char = 104, Clob = 105, Date = 106, Decimal = 107, Double = 108,
        Long = 109, LongRaw = 110, Int16 = 111, Int32 = 112, Int64 = 113, IntervalDS = 114, IntervalYM = 115,
        NClob = 116, NChar = 117, NVarchar2 = 119, Raw = 120, RefCursor = 121, Single = 122, TimeStamp = 123,
        TimeStampLTZ = 124, TimeStampTZ = 125, Varchar2 = 126, XmlType = 127, BinaryDouble = 132, BinaryFloat = 133
    }

    public sealed class OracleConnection : DbConnection
    {
        private ConnectionState state = ConnectionState.Closed;

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }
        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return string.Empty; } }
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return state; } }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        public override void Close() { state = ConnectionState.Closed; }

        public override void Open()
        {
            throw new DllNotFoundException("Oracle client (OraOps) is not installed on this machine.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new InvalidOperationException("Connection is not open."); }
        protected override DbCommand CreateDbCommand() { return new OracleCommand(null, this); }
    }

    public sealed class OracleParameter : DbParameter
    {
        public OracleParameter()
        {
        }

        public OracleParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public OracleParameter(string parameterName, OracleDbType oracleDbType)
        {
            ParameterName = parameterName;
            OracleDbType = oracleDbType;
        }

        public OracleDbType OracleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public sealed class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> items = new List<OracleParameter>();

        public OracleParameter Add(string name, object value) { return Add(new OracleParameter(name, value)); }
        public OracleParameter Add(string name, OracleDbType dbType) { return Add(new OracleParameter(name, dbType)); }
        public OracleParameter Add(string name, OracleDbType dbType, int size) { OracleParameter p = Add(name, dbType); p.Size = size; return p; }
        public OracleParameter Add(OracleParameter parameter) { items.Add(parameter); return parameter; }

        public new OracleParameter this[string parameterName]
        {
            get { return items[IndexOf(parameterName)]; }
            set { SetParameter(parameterName, value); }
        }

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }
        public override int Add(object value) { items.Add((OracleParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains(value as OracleParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf(value as OracleParameter); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (OracleParameter)value); }
        public override void Remove(object value) { items.Remove(value as OracleParameter); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (OracleParameter)value; }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int index = IndexOf(parameterName);
            if (index < 0) items.Add((OracleParameter)value); else items[index] = (OracleParameter)value;
        }
    }

    public sealed class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();

        public OracleCommand()
        {
        }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            DbConnection = connection;
        }

        public new OracleParameterCollection Parameters { get { return parameters; } }
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        public override void Prepare() { CheckOpen(); }
        public override int ExecuteNonQuery() { CheckOpen(); return 0; }
        public override object ExecuteScalar() { CheckOpen(); return null; }
        protected override DbParameter CreateDbParameter() { return new OracleParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { CheckOpen(); return null; }
        public new OracleDataReader ExecuteReader() { return (OracleDataReader)ExecuteDbDataReader(CommandBehavior.Default); }

        /// <summary>
        /// Open always throws and nothing else sets the state to Open, so this check always fails:
        /// Prepare and every Execute method throw InvalidOperationException and never return their
        /// fixed 0 or null, while ODP.NET runs the command on an open connection.
        /// </summary>
        private void CheckOpen()
        {
            if (DbConnection == null || DbConnection.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be open for this operation.");
        }
    }

    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
        {
            SelectCommand = new OracleCommand(selectCommandText, selectConnection);
        }
    }

    public abstract class OracleDataReader : DbDataReader
    {
        /// <summary>
        /// Gives the same .NET value as GetValue, while ODP.NET gives an Oracle type here, such as
        /// OracleDecimal or OracleString.
        /// </summary>
        public object GetOracleValue(int i) { return GetValue(i); }
    }
}
