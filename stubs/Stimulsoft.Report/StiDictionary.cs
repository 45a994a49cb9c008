// Stand-in for Stimulsoft Reports (Stimulsoft.Report.Dictionary): the databases and data sources of a report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;

namespace Stimulsoft.Report.Dictionary
{
    public class StiDictionary
    {
        public StiDatabaseCollection Databases { get; } = new StiDatabaseCollection();
        public StiDataSourcesCollection DataSources { get; } = new StiDataSourcesCollection();
    }

    public abstract class StiDatabase
    {
        protected StiDatabase(string name, string connectionString)
        {
            Name = name;
            ConnectionString = connectionString;
        }
        public string Name { get; set; }
        public string ConnectionString { get; set; }
        public abstract DbConnection CreateConnection();
    }

    public class StiSqlDatabase : StiDatabase
    {
        public StiSqlDatabase(string name, string connectionString) : base(name, connectionString) { }
        public override DbConnection CreateConnection() { return new SqlConnection(ConnectionString); }
    }

    public class StiFirebirdDatabase : StiDatabase
    {
        public StiFirebirdDatabase(string name, string connectionString) : base(name, connectionString) { }
        public override DbConnection CreateConnection() { return new FbConnection(ConnectionString); }
    }

    public class StiOleDbDatabase : StiDatabase
    {
        public StiOleDbDatabase(string name, string connectionString) : base(name, connectionString) { }
        public override DbConnection CreateConnection() { return new OleDbConnection(ConnectionString); }
    }

    public class StiDatabaseCollection : CollectionBase
    {
        public void Add(StiDatabase database) { List.Add(database); }
        public StiDatabase this[int index]
        {
            get { return (StiDatabase)List[index]; }
            set { List[index] = value; }
        }
        /// <summary>Position of the database with this name (case-insensitive), or -1.</summary>
        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }
    }

    public class StiDataSource
    {
        public StiDataSource(string name) { Name = name; }
        public string Name { get; set; }
        public DataTable DataTable { get; set; }
        public bool ConnectOnStart { get; set; }
    }

    /// <summary>A data source filled by an SQL command on the database named NameInSource.</summary>
    public class StiSqlSource : StiDataSource
    {
        public StiSqlSource(string nameInSource, string name, string sqlCommand) : base(name)
        {
            NameInSource = nameInSource;
            SqlCommand = sqlCommand;
        }
        public string NameInSource { get; set; }
        public string SqlCommand { get; set; }
        public int CommandTimeout { get; set; } = 30;
    }

    public class StiDataSourcesCollection : IEnumerable
    {
        private readonly List<StiDataSource> _items = new List<StiDataSource>();
        public StiDataSource[] Items { get { return _items.ToArray(); } }
        public int Count { get { return _items.Count; } }
        public void Add(StiDataSource source) { _items.Add(source); }
        /// <summary>The data source with this name (case-insensitive), or null.</summary>
        public StiDataSource this[string name]
        {
            get { return _items.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }
}
