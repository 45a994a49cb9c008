/*
 * Wraps the parameter collection of the ADO.NET command that a connection currently holds, so
 * callers can add, look up, replace and remove parameters without naming a driver. Each member
 * switches on the connection's Provider, casts its DbCommand to the matching driver command class
 * and forwards the call to that command's Parameters. Values that no case names fall through to
 * ODBC. No parameters are kept here, so the command's own collection is the only state, and
 * changes made here or directly on the command show up on both sides. Name-based writes go through
 * SetParameter(String, DbParameter), which first turns a null value into DBNull and then adds or
 * updates.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Data;
using System.Data.Odbc;
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;
using System.Data.OleDb;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;
using Npgsql;

namespace Draberix.Framework.Data
{
	/// <summary>
	/// Derives from DbParameterCollection, so code holding the base type reaches these overrides.
	/// The `new` indexers and the extra DbParameter-typed overloads serve callers whose variable
	/// has this class's type. The single field is the connection, so two instances built on the
	/// same connection forward to the same command collection and see each other's changes. In the
	/// switches, Firebird and Interbase share the Firebird client, the Odbc* and OleDb* label lists
	/// share the ODBC and OLE DB clients, and Access also uses the OLE DB client.
	/// </summary>
	public sealed class DatabaseParameterCollection : DbParameterCollection
	{
		/// <summary>
		/// This connection supplies both the Provider that picks a branch and the DbCommand that
		/// owns the real collection. Both are read again on every forwarded call and nothing is
		/// cached. If the connection later points DbCommand at another command, this wrapper
		/// follows it without being rebuilt. The null initialiser is overwritten by the
		/// constructor.
		/// </summary>
		private IBaseConnection _conn = null;

		/// <summary>
		/// Stores the reference without any check. A null conn is kept as given, and the first
		/// member that reads Provider then throws NullReferenceException. A connection whose
		/// DbCommand is null fails the same way once a branch reaches .Parameters, because casting
		/// null to a command class succeeds.
		/// </summary>
		public DatabaseParameterCollection(IBaseConnection conn)
		{
			_conn = conn;
		}

		/// <summary>
		/// Returns the current number of parameters in the driver collection that Provider selects.
		/// The cast of DbCommand throws InvalidCastException when the two disagree, for example
		/// Provider set to SqlServer while DbCommand holds an OdbcCommand. With three parameters
		/// already added to the SqlCommand, the SqlServer branch returns 3 straight from
		/// SqlParameterCollection.Count.
		/// </summary>
		public override int Count
		{
			get
			{
				switch (_conn.Provider)
				{
					// Firebird and Interbase both land here and use FbCommand, so an Interbase
					// connection must also carry an FbCommand as its DbCommand. The same pairing
					// is repeated in the switches below.
					case DbConnectionProvider.Firebird:
					case DbConnectionProvider.Interbase:
						return ((FbCommand)_conn.DbCommand).Parameters.Count;
					case DbConnectionProvider.MySql:
						return ((MySqlCommand)_conn.DbCommand).Parameters.Count;
					// These Odbc* provider values select OdbcCommand. The same kind of label list
					// recurs in each member below, and the ODBC branch and the default branch
					// reach the same ODBC collection.
					case DbConnectionProvider.OdbcMySql:
					case DbConnectionProvider.OdbcFirebird:
					case DbConnectionProvider.OdbcAccess:
					case DbConnectionProvider.OdbcOracle:
					case DbConnectionProvider.OdbcPostgre:
					case DbConnectionProvider.OdbcSqlServer:
					case DbConnectionProvider.OdbcInterbase:
					case DbConnectionProvider.OdbcDB2:
					case DbConnectionProvider.OdbcSybaseAdaptive:
					case DbConnectionProvider.OdbcUniverse:
					case DbConnectionProvider.OdbcInformix:
					case DbConnectionProvider.OdbcSybaseAdvantage:
					case DbConnectionProvider.OdbcAS400:
					case DbConnectionProvider.OdbcParadox:
					case DbConnectionProvider.OdbcMimerSQL:
					case DbConnectionProvider.OdbcPervasive:
					case DbConnectionProvider.OdbcCache:
					case DbConnectionProvider.OdbcNetezzaDBMS:
					case DbConnectionProvider.OdbcIngres:
					case DbConnectionProvider.OdbcSQLBase:
					case DbConnectionProvider.OdbcTeradata:
					case DbConnectionProvider.OdbcValentina:
					case DbConnectionProvider.OdbcSQLite:
					case DbConnectionProvider.OdbcExcel:
					case DbConnectionProvider.OdbcDBFFoxPro:
					case DbConnectionProvider.OdbcTextFile:
					case DbConnectionProvider.OdbcVisualFoxPro:
						return ((OdbcCommand)_conn.DbCommand).Parameters.Count;
					// The OleDb* provider values share OleDbCommand here and in the later
					// switches. Access is not in this list; it has its own label further down that
					// reaches the same OLE DB collection.
					case DbConnectionProvider.OleDbAccess:
					case DbConnectionProvider.OleDbAS400:
					case DbConnectionProvider.OleDbDB2:
					case DbConnectionProvider.OleDbDBFFoxPro:
					case DbConnectionProvider.OleDbDBMarker:
					case DbConnectionProvider.OleDbExcel:
					case DbConnectionProvider.OleDbInformix:
					case DbConnectionProvider.OleDbInterbase:
					case DbConnectionProvider.OleDbMySQL:
					case DbConnectionProvider.OleDbNetezzaDBMS:
					case DbConnectionProvider.OleDbOracle:
					case DbConnectionProvider.OleDbParadox:
					case DbConnectionProvider.OleDbPervasive:
					case DbConnectionProvider.OleDbPostgre:
					case DbConnectionProvider.OleDbSQLBase:
					case DbConnectionProvider.OleDbSqlServer:
					case DbConnectionProvider.OleDbSybaseAdaptive:
					case DbConnectionProvider.OleDbSybaseAdvantage:
					case DbConnectionProvider.OleDbTeradata:
					case DbConnectionProvider.OleDbTextFile:
					case DbConnectionProvider.OleDbUniverse:
					case DbConnectionProvider.OleDbVisualFoxPro:
						return ((OleDbCommand)_conn.DbCommand).Parameters.Count;
					// Access repeats the OLE DB call from the group above, so an Access connection
					// also needs an OleDbCommand. Because the two branches are written separately,
					// an edit to one must be copied to the other to keep them the same.
					case DbConnectionProvider.Access:
						return ((OleDbCommand)_conn.DbCommand).Parameters.Count;
					case DbConnectionProvider.Oracle:
						return ((OracleCommand)_conn.DbCommand).Parameters.Count;
					case DbConnectionProvider.Postgre:
						return ((NpgsqlCommand)_conn.DbCommand).Parameters.Count;
					case DbConnectionProvider.SqlServer:
						return ((SqlCommand)_conn.DbCommand).Parameters.Count;
					// Any Provider value without a case is treated as ODBC here. DbCommand must
					// then be an OdbcCommand, or the cast throws InvalidCastException.
					default:
						return ((OdbcCommand)_conn.DbCommand).Parameters.Count;
				}
			}
		}

		/// <summary>
		/// Reads the fixed-size flag straight from the selected driver collection. This class adds
		/// no size rule of its own, so the flag a caller sees is the driver's.
		/// </summary>
		public override Boolean IsFixedSize
		{
			get
			{
				switch (_conn.Provider)
				{
					case DbConnectionProvider.Firebird:
					case DbConnectionProvider.Interbase:
						return ((FbCommand)_conn.DbCommand).Parameters.IsFixedSize;
					case DbConnectionProvider.MySql:
						return ((MySqlCommand)_conn.DbCommand).Parameters.IsFixedSize;
					case DbConnectionProvider.OdbcMySql:
					case DbConnectionProvider.OdbcFirebird:
					case DbConnectionProvider.OdbcAccess:
					case DbConnectionProvider.OdbcOracle:
					case DbConnectionProvider.OdbcPostgre:
					case DbConnectionProvider.OdbcSqlServer:
					case DbConnectionProvider.OdbcInterbase:
					case DbConnectionProvider.OdbcDB2:
					case DbConnectionProvider.OdbcSybaseAdaptive:
					case DbConnectionProvider.OdbcUniverse:
					case DbConnectionProvider.OdbcInformix:
					case DbConnectionProvider.OdbcSybaseAdvantage:
					case DbConnectionProvider.OdbcAS400:
					case DbConnectionProvider.OdbcParadox:
					case DbConnectionProvider.OdbcMimerSQL:
					case DbConnectionProvider.OdbcPervasive:
					case DbConnectionProvider.OdbcCache:
					case DbConnectionProvider.OdbcNetezzaDBMS:
					case DbConnectionProvider.OdbcIngres:
					case DbConnectionProvider.OdbcSQLBase:
					case DbConnectionProvider.OdbcTeradata:
					case DbConnectionProvider.OdbcValentina:
					case DbConnectionProvider.OdbcSQLite:
					case DbConnectionProvider.OdbcExcel:
					case DbConnectionProvider.OdbcDBFFoxPro:
					case DbConnectionProvider.OdbcTextFile:
					case DbConnectionProvider.OdbcVisualFoxPro:
						return ((OdbcCommand)_conn.DbCommand).Parameters.IsFixedSize;
					case DbConnectionProvider.OleDbAccess:
					case DbConnectionProvider.OleDbAS400:
					case DbConnectionProvider.OleDbDB2:
					case DbConnectionProvider.OleDbDBFFoxPro:
					case DbConnectionProvider.OleDbDBMarker:
					case DbConnectionProvider.OleDbExcel:
					case DbConnectionProvider.OleDbInformix:
					case DbConnectionProvider.OleDbInterbase:
					case DbConnectionProvider.OleDbMySQL:
					case DbConnectionProvider.OleDbNetezzaDBMS:
					case DbConnectionProvider.OleDbOracle:
					case DbConnectionProvider.OleDbParadox:
					case DbConnectionProvider.OleDbPervasive:
					case DbConnectionProvider.OleDbPostgre:
					case DbConnectionProvider.OleDbSQLBase:
					case DbConnectionProvider.OleDbSqlServer:
					case DbConnectionProvider.OleDbSybaseAdaptive:
					case DbConnectionProvider.OleDbSybaseAdvantage:
					case DbConnectionProvider.OleDbTeradata:
					case DbConnectionProvider.OleDbTextFile:
					case DbConnectionProvider.OleDbUniverse:
					case DbConnectionProvider.OleDbVisualFoxPro:
						return ((OleDbCommand)_conn.DbCommand).Parameters.IsFixedSize;
					case DbConnectionProvider.Access:
						return ((OleDbCommand)_conn.DbCommand).Parameters.IsFixedSize;
					case DbConnectionProvider.Oracle:
						return ((OracleCommand)_conn.DbCommand).Parameters.IsFixedSize;
					case DbConnectionProvider.Postgre:
						return ((NpgsqlCommand)_conn.DbCommand).Parameters.IsFixedSize;
					case DbConnectionProvider.SqlServer:
						return ((SqlCommand)_conn.DbCommand).Parameters.IsFixedSize;
					default:
						return ((OdbcCommand)_conn.DbCommand).Parameters.IsFixedSize;
				}
			}
		}

		/// <summary>
		/// Forwards the driver collection's read-only flag. There is no read-only mode in this
		/// wrapper, so a caller that checks this flag before Add or Insert is checking the driver's
		/// rule.
		/// </summary>
		public override Boolean IsReadOnly
		{
			get
			{
				switch (_conn.Provider)
				{
					case DbConnectionProvider.Firebird:
					case DbConnectionProvider.Interbase:
						return ((FbCommand)_conn.DbCommand).Parameters.IsReadOnly;
					case DbConnectionProvider.MySql:
						return ((MySqlCommand)_conn.DbCommand).Parameters.IsReadOnly;
					case DbConnectionProvider.OdbcMySql:
					case DbConnectionProvider.OdbcFirebird:
					case DbConnectionProvider.OdbcAccess:
					case DbConnectionProvider.OdbcOracle:
					case DbConnectionProvider.OdbcPostgre:
					case DbConnectionProvider.OdbcSqlServer:
					case DbConnectionProvider.OdbcInterbase:
					case DbConnectionProvider.OdbcDB2:
					case DbConnectionProvider.OdbcSybaseAdaptive:
					case DbConnectionProvider.OdbcUniverse:
					case DbConnectionProvider.OdbcInformix:
					case DbConnectionProvider.OdbcSybaseAdvantage:
					case DbConnectionProvider.OdbcAS400:
					case DbConnectionProvider.OdbcParadox:
					case DbConnectionProvider.OdbcMimerSQL:
					case DbConnectionProvider.OdbcPervasive:
					case DbConnectionProvider.OdbcCache:
					case DbConnectionProvider.OdbcNetezzaDBMS:
					case DbConnectionProvider.OdbcIngres:
					case DbConnectionProvider.OdbcSQLBase:
					case DbConnectionProvider.OdbcTeradata:
					case DbConnectionProvider.OdbcValentina:
					case DbConnectionProvider.OdbcSQLite:
					case DbConnectionProvider.OdbcExcel:
					case DbConnectionProvider.OdbcDBFFoxPro:
					case DbConnectionProvider.OdbcTextFile:
					case DbConnectionProvider.OdbcVisualFoxPro:
						return ((OdbcCommand)_conn.DbCommand).Parameters.IsReadOnly;
					case DbConnectionProvider.OleDbAccess:
					case DbConnectionProvider.OleDbAS400:
					case DbConnectionProvider.OleDbDB2:
					case DbConnectionProvider.OleDbDBFFoxPro:
					case DbConnectionProvider.OleDbDBMarker:
					case DbConnectionProvider.OleDbExcel:
					case DbConnectionProvider.OleDbInformix:
					case DbConnectionProvider.OleDbInterbase:
					case DbConnectionProvider.OleDbMySQL:
					case DbConnectionProvider.OleDbNetezzaDBMS:
					case DbConnectionProvider.OleDbOracle:
					case DbConnectionProvider.OleDbParadox:
					case DbConnectionProvider.OleDbPervasive:
					case DbConnectionProvider.OleDbPostgre:
					case DbConnectionProvider.OleDbSQLBase:
					case DbConnectionProvider.OleDbSqlServer:
					case DbConnectionProvider.OleDbSybaseAdaptive:
					case DbConnectionProvider.OleDbSybaseAdvantage:
					case DbConnectionProvider.OleDbTeradata:
					case DbConnectionProvider.OleDbTextFile:
					case DbConnectionProvider.OleDbUniverse:
					case DbConnectionProvider.OleDbVisualFoxPro:
						return ((OleDbCommand)_conn.DbCommand).Parameters.IsReadOnly;
					case DbConnectionProvider.Access:
						return ((OleDbCommand)_conn.DbCommand).Parameters.IsReadOnly;
					case DbConnectionProvider.Oracle:
						return ((OracleCommand)_conn.DbCommand).Parameters.IsReadOnly;
					case DbConnectionProvider.Postgre:
						return ((NpgsqlCommand)_conn.DbCommand).Parameters.IsReadOnly;
					case DbConnectionProvider.SqlServer:
						return ((SqlCommand)_conn.DbCommand).Parameters.IsReadOnly;
					default:
						return ((OdbcCommand)_conn.DbCommand).Parameters.IsReadOnly;
				}
			}
		}

		/// <summary>
		/// Passes through the driver collection's IsSynchronized value. Nothing in this class takes
		/// a lock, so concurrent use depends on the driver collection and on any lock the caller
		/// takes on SyncRoot.
		/// </summary>
		public override Boolean IsSynchronized
		{
			get
			{
				switch (_conn.Provider)
				{
					case DbConnectionProvider.Firebird:
					case DbConnectionProvider.Interbase:
						return ((FbCommand)_conn.DbCommand).Parameters.IsSynchronized;
					case DbConnectionProvider.MySql:
						return ((MySqlCommand)_conn.DbCommand).Parameters.IsSynchronized;
					case DbConnectionProvider.OdbcMySql:
					case DbConnectionProvider.OdbcFirebird:
					case DbConnectionProvider.OdbcAccess:
					case DbConnectionProvider.OdbcOracle:
					case DbConnectionProvider.OdbcPostgre:
					case DbConnectionProvider.OdbcSqlServer:
					case DbConnectionProvider.OdbcInterbase:
					case DbConnectionProvider.OdbcDB2:
					case DbConnectionProvider.OdbcSybaseAdaptive:
					case DbConnectionProvider.OdbcUniverse:
					case DbConnectionProvider.OdbcInformix:
					case DbConnectionProvider.OdbcSybaseAdvantage:
					case DbConnectionProvider.OdbcAS400:
					case DbConnectionProvider.OdbcParadox:
					case DbConnectionProvider.OdbcMimerSQL:
					case DbConnectionProvider.OdbcPervasive:
					case DbConnectionProvider.OdbcCache:
					case DbConnectionProvider.OdbcNetezzaDBMS:
					case DbConnectionProvider.OdbcIngres:
					case DbConnectionProvider.OdbcSQLBase:
					case DbConnectionProvider.OdbcTeradata:
					case DbConnectionProvider.OdbcValentina:
					case DbConnectionProvider.OdbcSQLite:
					case DbConnectionProvider.OdbcExcel:
					case DbConnectionProvider.OdbcDBFFoxPro:
					case DbConnectionProvider.OdbcTextFile:
					case DbConnectionProvider.OdbcVisualFoxPro:
						return ((OdbcCommand)_conn.DbCommand).Parameters.IsSynchronized;
					case DbConnectionProvider.OleDbAccess:
					case DbConnectionProvider.OleDbAS400:
					case DbConnectionProvider.OleDbDB2:
					case DbConnectionProvider.OleDbDBFFoxPro:
					case DbConnectionProvider.OleDbDBMarker:
					case DbConnectionProvider.OleDbExcel:
					case DbConnectionProvider.OleDbInformix:
					case DbConnectionProvider.OleDbInterbase:
					case DbConnectionProvider.OleDbMySQL:
					case DbConnectionProvider.OleDbNetezzaDBMS:
					case DbConnectionProvider.OleDbOracle:
					case DbConnectionProvider.OleDbParadox:
					case DbConnectionProvider.OleDbPervasive:
					case DbConnectionProvider.OleDbPostgre:
					case DbConnectionProvider.OleDbSQLBase:
					case DbConnectionProvider.OleDbSqlServer:
					case DbConnectionProvider.OleDbSybaseAdaptive:
					case DbConnectionProvider.OleDbSybaseAdvantage:
					case DbConnectionProvider.OleDbTeradata:
					case DbConnectionProvider.OleDbTextFile:
					case DbConnectionProvider.OleDbUniverse:
					case DbConnectionProvider.OleDbVisualFoxPro:
						return ((OleDbCommand)_conn.DbCommand).Parameters.IsSynchronized;
					case DbConnectionProvider.Access:
						return ((OleDbCommand)_conn.DbCommand).Parameters.IsSynchronized;
					case DbConnectionProvider.Oracle:
						return ((OracleCommand)_conn.DbCommand).Parameters.IsSynchronized;
					case DbConnectionProvider.Postgre:
						return ((NpgsqlCommand)_conn.DbCommand).Parameters.IsSynchronized;
					case DbConnectionProvider.SqlServer:
						return ((SqlCommand)_conn.DbCommand).Parameters.IsSynchronized;
					default:
						return ((OdbcCommand)_conn.DbCommand).Parameters.IsSynchronized;
				}
			}
		}

		/// <summary>
		/// Returns the driver collection's own SyncRoot object, not one owned by the wrapper. A
		/// lock taken on it through this property is therefore the same lock as one taken directly
		/// on the command's Parameters.SyncRoot.
		/// </summary>
		public override Object SyncRoot
		{
			get
			{
				switch (_conn.Provider)
				{
					case DbConnectionProvider.Firebird:
					case DbConnectionProvider.Interbase:
						return ((FbCommand)_conn.DbCommand).Parameters.SyncRoot;
					case DbConnectionProvider.MySql:
						return ((MySqlCommand)_conn.DbCommand).Parameters.SyncRoot;
					case DbConnectionProvider.OdbcMySql:
					case DbConnectionProvider.OdbcFirebird:
					case DbConnectionProvider.OdbcAccess:
					case DbConnectionProvider.OdbcOracle:
					case DbConnectionProvider.OdbcPostgre:
					case DbConnectionProvider.OdbcSqlServer:
					case DbConnectionProvider.OdbcInterbase:
					case DbConnectionProvider.OdbcDB2:
					case DbConnectionProvider.OdbcSybaseAdaptive:
					case DbConnectionProvider.OdbcUniverse:
					case DbConnectionProvider.OdbcInformix:
					case DbConnectionProvider.OdbcSybaseAdvantage:
					case DbConnectionProvider.OdbcAS400:
					case DbConnectionProvider.OdbcParadox:
					case DbConnectionProvider.OdbcMimerSQL:
					case DbConnectionProvider.OdbcPervasive:
					case DbConnectionProvider.OdbcCache:
					case DbConnectionProvider.OdbcNetezzaDBMS:
					case DbConnectionProvider.OdbcIngres:
					case DbConnectionProvider.OdbcSQLBase:
					case DbConnectionProvider.OdbcTeradata:
					case DbConnectionProvider.OdbcValentina:
					case DbConnectionProvider.OdbcSQLite:
					case DbConnectionProvider.OdbcExcel:
					case DbConnectionProvider.OdbcDBFFoxPro:
					case DbConnectionProvider.OdbcTextFile:
					case DbConnectionProvider.OdbcVisualFoxPro:
						return ((OdbcCommand)_conn.DbCommand).Parameters.SyncRoot;
					case DbConnectionProvider.OleDbAccess:
					case DbConnectionProvider.OleDbAS400:
					case DbConnectionProvider.OleDbDB2:
					case DbConnectionProvider.OleDbDBFFoxPro:
					case DbConnectionProvider.OleDbDBMarker:
					case DbConnectionProvider.OleDbExcel:
					case DbConnectionProvider.OleDbInformix:
					case DbConnectionProvider.OleDbInterbase:
					case DbConnectionProvider.OleDbMySQL:
					case DbConnectionProvider.OleDbNetezzaDBMS:
					case DbConnectionProvider.OleDbOracle:
					case DbConnectionProvider.OleDbParadox:
					case DbConnectionProvider.OleDbPervasive:
					case DbConnectionProvider.OleDbPostgre:
					case DbConnectionProvider.OleDbSQLBase:
					case DbConnectionProvider.OleDbSqlServer:
					case DbConnectionProvider.OleDbSybaseAdaptive:
					case DbConnectionProvider.OleDbSybaseAdvantage:
					case DbConnectionProvider.OleDbTeradata:
					case DbConnectionProvider.OleDbTextFile:
					case DbConnectionProvider.OleDbUniverse:
					case DbConnectionProvider.OleDbVisualFoxPro:
						return ((OleDbCommand)_conn.DbCommand).Parameters.SyncRoot;
					case DbConnectionProvider.Access:
						return ((OleDbCommand)_conn.DbCommand).Parameters.SyncRoot;
					case DbConnectionProvider.Oracle:
						return ((OracleCommand)_conn.DbCommand).Parameters.SyncRoot;
					case DbConnectionProvider.Postgre:
						return ((NpgsqlCommand)_conn.DbCommand).Parameters.SyncRoot;
					case DbConnectionProvider.SqlServer:
						return ((SqlCommand)_conn.DbCommand).Parameters.SyncRoot;
					default:
						return ((OdbcCommand)_conn.DbCommand).Parameters.SyncRoot;
				}
			}
		}


		/// <summary>
		/// Hides the base string indexer with `new`, so it runs only when the variable's static
		/// type is DatabaseParameterCollection. Through a DbParameterCollection reference, the base
		/// indexer runs instead and reaches GetParameter(String) and SetParameter(String,
		/// DbParameter). The getter is typed Object but returns the driver's parameter object for
		/// that name, not the parameter's value.
		/// </summary>
		public new Object this[string name]
		{
			get
			{
				switch (_conn.Provider)
				{
					case DbConnectionProvider.Firebird:
					case DbConnectionProvider.Interbase:
						// How an absent name is handled is left to the driver's name indexer; this
						// getter neither checks Contains nor catches anything.
						return ((FbCommand)_conn.DbCommand).Parameters[name];
					case DbConnectionProvider.MySql:
						return ((MySqlCommand)_conn.DbCommand).Parameters[name];
					case DbConnectionProvider.OdbcMySql:
					case DbConnectionProvider.OdbcFirebird:
					case DbConnectionProvider.OdbcAccess:
					case DbConnectionProvider.OdbcOracle:
					case DbConnectionProvider.OdbcPostgre:
					case DbConnectionProvider.OdbcSqlServer:
					case DbConnectionProvider.OdbcInterbase:
					case DbConnectionProvider.OdbcDB2:
					case DbConnectionProvider.OdbcSybaseAdaptive:
					case DbConnectionProvider.OdbcUniverse:
					case DbConnectionProvider.OdbcInformix:
					case DbConnectionProvider.OdbcSybaseAdvantage:
					case DbConnectionProvider.OdbcAS400:
					case DbConnectionProvider.OdbcParadox:
					case DbConnectionProvider.OdbcMimerSQL:
					case DbConnectionProvider.OdbcPervasive:
					case DbConnectionProvider.OdbcCache:
					case DbConnectionProvider.OdbcNetezzaDBMS:
					case DbConnectionProvider.OdbcIngres:
					case DbConnectionProvider.OdbcSQLBase:
					case DbConnectionProvider.OdbcTeradata:
					case DbConnectionProvider.OdbcValentina:
					case DbConnectionProvider.OdbcSQLite:
					case DbConnectionProvider.OdbcExcel:
					case DbConnectionProvider.OdbcDBFFoxPro:
					case DbConnectionProvider.OdbcTextFile:
					case DbConnectionProvider.OdbcVisualFoxPro:
						return ((OdbcCommand)_conn.DbCommand).Parameters[name];
					case DbConnectionProvider.OleDbAccess:
					case DbConnectionProvider.OleDbAS400:
					case DbConnectionProvider.OleDbDB2:
					case DbConnectionProvider.OleDbDBFFoxPro:
					case DbConnectionProvider.OleDbDBMarker:
					case DbConnectionProvider.OleDbExcel:
					case DbConnectionProvider.OleDbInformix:
					case DbConnectionProvider.OleDbInterbase:
					case DbConnectionProvider.OleDbMySQL:
					case DbConnectionProvider.OleDbNetezzaDBMS:
					case DbConnectionProvider.OleDbOracle:
					case DbConnectionProvider.OleDbParadox:
					case DbConnectionProvider.OleDbPervasive:
					case DbConnectionProvider.OleDbPostgre:
					case DbConnectionProvider.OleDbSQLBase:
					case DbConnectionProvider.OleDbSqlServer:
					case DbConnectionProvider.OleDbSybaseAdaptive:
					case DbConnectionProvider.OleDbSybaseAdvantage:
					case DbConnectionProvider.OleDbTeradata:
					case DbConnectionProvider.OleDbTextFile:
					case DbConnectionProvider.OleDbUniverse:
					case DbConnectionProvider.OleDbVisualFoxPro:
						return ((OleDbCommand)_conn.DbCommand).Parameters[name];
					case DbConnectionProvider.Access:
						return ((OleDbCommand)_conn.DbCommand).Parameters[name];
					case DbConnectionProvider.Oracle:
						return ((OracleCommand)_conn.DbCommand).Parameters[name];
					case DbConnectionProvider.Postgre:
						return ((NpgsqlCommand)_conn.DbCommand).Parameters[name];
					case DbConnectionProvider.SqlServer:
						return ((SqlCommand)_conn.DbCommand).Parameters[name];
					default:
						return ((OdbcCommand)_conn.DbCommand).Parameters[name];
				}
			}
			// Assigning a plain value, as in coll["@id"] = 5, wraps it in a new parameter of the
			// selected driver's class named "@id" with Value 5 and passes it to
			// SetParameter(String, DbParameter). For a new name, SetParameter builds its own entry
			// from the value alone. The object made here is therefore stored only when it replaces
			// an existing entry, and never for Firebird or Interbase. Because the object comes
			// from the matching branch, the cast SetParameter performs on replacement succeeds for
			// each branch, default included.
			set
			{
				switch (_conn.Provider)
				{
					case DbConnectionProvider.Firebird:
					case DbConnectionProvider.Interbase:
						// For Firebird and Interbase this FbParameter only carries the value.
						// SetParameter either adds a fresh entry with AddWithValue or copies the
						// value onto the stored FbParameter, so the object built here is
						// discarded.
						this.SetParameter(name, new FbParameter(name, value));
						break;
					case DbConnectionProvider.MySql:
						// From here on, when "@id" already exists, the object built here replaces
						// the stored one. Type, Size or Direction set earlier on the old object
						// are then no longer in the collection; only the name and value given here
						// remain.
						this.SetParameter(name, new MySqlParameter(name, value));
						break;
					case DbConnectionProvider.OdbcMySql:
					case DbConnectionProvider.OdbcFirebird:
					case DbConnectionProvider.OdbcAccess:
					case DbConnectionProvider.OdbcOracle:
					case DbConnectionProvider.OdbcPostgre:
					case DbConnectionProvider.OdbcSqlServer:
					case DbConnectionProvider.OdbcInterbase:
					case DbConnectionProvider.OdbcDB2:
					case DbConnectionProvider.OdbcSybaseAdaptive:
					case DbConnectionProvider.OdbcUniverse:
					case DbConnectionProvider.OdbcInformix:
					case DbConnectionProvider.OdbcSybaseAdvantage:
					case DbConnectionProvider.OdbcAS400:
					case DbConnectionProvider.OdbcParadox:
					case DbConnectionProvider.OdbcMimerSQL:
					case DbConnectionProvider.OdbcPervasive:
					case DbConnectionProvider.OdbcCache:
					case DbConnectionProvider.OdbcNetezzaDBMS:
					case DbConnectionProvider.OdbcIngres:
					case DbConnectionProvider.OdbcSQLBase:
					case DbConnectionProvider.OdbcTeradata:
					case DbConnectionProvider.OdbcValentina:
					case DbConnectionProvider.OdbcSQLite:
					case DbConnectionProvider.OdbcExcel:
					case DbConnectionProvider.OdbcDBFFoxPro:
					case DbConnectionProvider.OdbcTextFile:
					case DbConnectionProvider.OdbcVisualFoxPro:
						// The ODBC group builds an OdbcParameter, which matches the OdbcParameter
						// cast in the ODBC branch of SetParameter(String, DbParameter).
						this.SetParameter(name, new OdbcParameter(name, value));
						break;
					case DbConnectionProvider.OleDbAccess:
					case DbConnectionProvider.OleDbAS400:
					case DbConnectionProvider.OleDbDB2:
					case DbConnectionProvider.OleDbDBFFoxPro:
					case DbConnectionProvider.OleDbDBMarker:
					case DbConnectionProvider.OleDbExcel:
					case DbConnectionProvider.OleDbInformix:
					case DbConnectionProvider.OleDbInterbase:
					case DbConnectionProvider.OleDbMySQL:
					case DbConnectionProvider.OleDbNetezzaDBMS:
					case DbConnectionProvider.OleDbOracle:
					case DbConnectionProvider.OleDbParadox:
					case DbConnectionProvider.OleDbPervasive:
					case DbConnectionProvider.OleDbPostgre:
					case DbConnectionProvider.OleDbSQLBase:
					case DbConnectionProvider.OleDbSqlServer:
					case DbConnectionProvider.OleDbSybaseAdaptive:
					case DbConnectionProvider.OleDbSybaseAdvantage:
					case DbConnectionProvider.OleDbTeradata:
					case DbConnectionProvider.OleDbTextFile:
					case DbConnectionProvider.OleDbUniverse:
					case DbConnectionProvider.OleDbVisualFoxPro:
						this.SetParameter(name, new OleDbParameter(name, value));
						break;
					case DbConnectionProvider.Access:
						// Access builds an OleDbParameter, matching the Access branch of
						// SetParameter(String, DbParameter), which writes to the same OLE DB
						// collection as the OleDb* providers.
						this.SetParameter(name, new OleDbParameter(name, value));
						break;
					case DbConnectionProvider.Oracle:
						// Oracle builds an OracleParameter. For a new name, SetParameter adds
						// through the collection's Add(name, value) instead, so this object is
						// kept only when it replaces an existing Oracle parameter.
						this.SetParameter(name, new OracleParameter(name, value));
						break;
					case DbConnectionProvider.Postgre:
						this.SetParameter(name, new NpgsqlParameter(name, value));
						break;
					case DbConnectionProvider.SqlServer:
						this.SetParameter(name, new SqlParameter(name, value));
						break;
					default:
						// Unlisted providers build an OdbcParameter, which lines up with the
						// default branch of SetParameter, where a replacement is cast to
						// OdbcParameter.
						this.SetParameter(name, new OdbcParameter(name, value));
						break;
				}
			}
		}

		/// <summary>
		/// Hides the base int indexer. The getter returns the driver parameter at that position,
		/// and an index outside 0 to Count minus 1 is handled by the driver collection. The setter
		/// goes through SetParameter(Int32, DbParameter), which also backs the base class's int
		/// indexer, so both routes store parameters the same way.
		/// </summary>
		public new DbParameter this[int index]
		{
			// Each branch returns the driver's parameter as DbParameter, so no cast is needed to
			// read Value, ParameterName or DbType from the result.
			get
			{
				switch (_conn.Provider)
				{
					case DbConnectionProvider.Firebird:
					case DbConnectionProvider.Interbase:
						return ((FbCommand)_conn.DbCommand).Parameters[index];
					case DbConnectionProvider.MySql:
						return ((MySqlCommand)_conn.DbCommand).Parameters[index];
					case DbConnectionProvider.OdbcMySql:
					case DbConnectionProvider.OdbcFirebird:
					case DbConnectionProvider.OdbcAccess:
					case DbConnectionProvider.OdbcOracle:
					case DbConnectionProvider.OdbcPostgre:
					case DbConnectionProvider.OdbcSqlServer:
					case DbConnectionProvider.OdbcInterbase:
					case DbConnectionProvider.OdbcDB2:
					case DbConnectionProvider.OdbcSybaseAdaptive:
					case DbConnectionProvider.OdbcUniverse:
					case DbConnectionProvider.OdbcInformix:
					case DbConnectionProvider.OdbcSybaseAdvantage:
					case DbConnectionProvider.OdbcAS400:
					case DbConnectionProvider.OdbcParadox:
					case DbConnectionProvider.OdbcMimerSQL:
					case DbConnectionProvider.OdbcPervasive:
					case DbConnectionProvider.OdbcCache:
					case DbConnectionProvider.OdbcNetezzaDBMS:
					case DbConnectionProvider.OdbcIngres:
					case DbConnectionProvider.OdbcSQLBase:
					case DbConnectionProvider.OdbcTeradata:
					case DbConnectionProvider.OdbcValentina:
					case DbConnectionProvider.OdbcSQLite:
					case DbConnectionProvider.OdbcExcel:
					case DbConnectionProvider.OdbcDBFFoxPro:
					case DbConnectionProvider.OdbcTextFile:
					case DbConnectionProvider.OdbcVisualFoxPro:
						return ((OdbcCommand)_conn.DbCommand).Parameters[index];
					case DbConnectionProvider.OleDbAccess:
					case DbConnectionProvider.OleDbAS400:
					case DbConnectionProvider.OleDbDB2:
					case DbConnectionProvider.OleDbDBFFoxPro:
					case DbConnectionProvider.OleDbDBMarker:
					case DbConnectionProvider.OleDbExcel:
					case DbConnectionProvider.OleDbInformix:
					case DbConnectionProvider.OleDbInterbase:
					case DbConnectionProvider.OleDbMySQL:
					case DbConnectionProvider.OleDbNetezzaDBMS:
					case DbConnectionProvider.OleDbOracle:
					case DbConnectionProvider.OleDbParadox:
					case DbConnectionProvider.OleDbPervasive:
					case DbConnectionProvider.OleDbPostgre:
					case DbConnectionProvider.OleDbSQLBase:
					case DbConnectionProvider.OleDbSqlServer:
					case DbConnectionProvider.OleDbSybaseAdaptive:
					case DbConnectionProvider.OleDbSybaseAdvantage:
					case DbConnectionProvider.OleDbTeradata:
					case DbConnectionProvider.OleDbTextFile:
					case DbConnectionProvider.OleDbUniverse:
					case DbConnectionProvider.OleDbVisualFoxPro:
						return ((OleDbCommand)_conn.DbCommand).Parameters[index];
					case DbConnectionProvider.Access:
						return ((OleDbCommand)_conn.DbCommand).Parameters[index];
					case DbConnectionProvider.Oracle:
						return ((OracleCommand)_conn.DbCommand).Parameters[index];
					case DbConnectionProvider.Postgre:
						return ((NpgsqlCommand)_conn.DbCommand).Parameters[index];
					case DbConnectionProvider.SqlServer:
						return ((SqlCommand)_conn.DbCommand).Parameters[index];
					default:
						return ((OdbcCommand)_conn.DbCommand).Parameters[index];
				}
			}
			set
			{
				// Replaces a parameter in place. With parameters at 0, 1 and 2, coll[1] = p puts p
				// at position 1 and leaves 0 and 2 untouched. p must already be the selected
				// driver's parameter class, since SetParameter casts it. If p.Value is null, it is
				// changed to DBNull.Value before storing.
				this.SetParameter(index, value);
			}
		}

		/// <summary>
		/// Stores dbParameter at index in the driver collection, replacing the parameter at that
		/// position; range handling is the driver indexer's. The argument must be the selected
		/// driver's parameter class, or the cast in its branch throws InvalidCastException. A null
		/// dbParameter throws NullReferenceException at the Value check before any branch runs.
		/// </summary>
		protected override void SetParameter(Int32 index, DbParameter dbParameter)
		{
			// The null-to-DBNull change is made on the caller's own parameter object, so the
			// caller sees DBNull.Value in Value afterwards. A parameter left with a null value is
			// stored holding the database null marker instead.
			if (dbParameter.Value == null)
				dbParameter.Value = DBNull.Value;

			switch (_conn.Provider)
			{
				// Firebird and Interbase cast to FbParameter before assigning into the FbCommand
				// collection. Every case of this switch casts to its own branch's parameter class
				// in the same way.
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters[index] = (FbParameter)dbParameter;
					break;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters[index] = (MySqlParameter)dbParameter;
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
				// OdbcZIM is listed only in this switch. In the other switches it reaches ODBC
				// through default, so it ends up on the same collection either way.
				case DbConnectionProvider.OdbcZIM:
					((OdbcCommand)_conn.DbCommand).Parameters[index] = (OdbcParameter)dbParameter;
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters[index] = (OleDbParameter)dbParameter;
					break;
				// Access repeats the OLE DB assignment, so a parameter passed here for an Access
				// connection must be an OleDbParameter.
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters[index] = (OleDbParameter)dbParameter;
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters[index] = (OracleParameter)dbParameter;
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters[index] = (NpgsqlParameter)dbParameter;
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters[index] = (SqlParameter)dbParameter;
					break;
				// Unlisted providers assign into the ODBC collection and need an OdbcParameter, or
				// the cast throws InvalidCastException.
				default:
					((OdbcCommand)_conn.DbCommand).Parameters[index] = (OdbcParameter)dbParameter;
					break;
			}
		}

		protected override void SetParameter(String name, DbParameter dbParameter)
		{
			// The conversion happens before the branch is chosen, so the add path and the replace
			// path both receive DBNull.Value instead of null. As in the int overload, the caller's
			// object is changed.
			if (dbParameter.Value == null)
				dbParameter.Value = DBNull.Value;

			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					// Firebird and Interbase differ from the other branches on an existing name.
					// Only the Value is copied onto the stored FbParameter, which keeps its type,
					// size, direction and identity, so references callers already hold to it still
					// point at the live entry.
					if (!((FbCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((FbCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
					}
					else
					{
						((FbCommand)_conn.DbCommand).Parameters[name].Value = dbParameter.Value;
					}
					break;
				// For MySql and the branches after it, an existing name has its
				// parameter object replaced by dbParameter. dbParameter must then be that driver's
				// own parameter class, or the cast throws InvalidCastException. A new name goes
				// through AddWithValue, so no cast happens on that path.
				case DbConnectionProvider.MySql:
					if (!((MySqlCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((MySqlCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
					}
					else
					{
						((MySqlCommand)_conn.DbCommand).Parameters[name] = (MySqlParameter)dbParameter;
					}
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					// The ODBC group uses the same add-or-replace shape as MySQL. Its replace path
					// needs an OdbcParameter.
					if (!((OdbcCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
					}
					else
					{
						((OdbcCommand)_conn.DbCommand).Parameters[name] = (OdbcParameter)dbParameter;
					}
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					// The OleDb* providers use the same shape against OleDbCommand. Access shares
					// this collection but has its own branch further down.
					if (!((OleDbCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
					}
					else
					{
						((OleDbCommand)_conn.DbCommand).Parameters[name] = (OleDbParameter)dbParameter;
					}
					break;
				case DbConnectionProvider.Oracle:
					// Oracle's add path calls the collection's Add(name, value) where the other
					// branches call AddWithValue. Its replace path still casts to OracleParameter.
					if (!((OracleCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((OracleCommand)_conn.DbCommand).Parameters.Add(name, dbParameter.Value);
					}
					else
					{
						((OracleCommand)_conn.DbCommand).Parameters[name] = (OracleParameter)dbParameter;
					}
					break;
				case DbConnectionProvider.Postgre:
					// Npgsql uses the AddWithValue-or-replace shape, and replacing needs an
					// NpgsqlParameter.
					if (!((NpgsqlCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((NpgsqlCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
					}
					else
					{
						((NpgsqlCommand)_conn.DbCommand).Parameters[name] = (NpgsqlParameter)dbParameter;
					}
					break;
				case DbConnectionProvider.SqlServer:
					// SQL Server follows the same shape, and its replace path needs a
					// SqlParameter.
					if (!((SqlCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((SqlCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
					}
					else
					{
						((SqlCommand)_conn.DbCommand).Parameters[name] = (SqlParameter)dbParameter;
					}
					break;
				case DbConnectionProvider.Access:
					// Access comes after SQL Server in this switch but does the same as the OLE DB
					// branch above, against the same OleDbCommand collection.
					if (!((OleDbCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
					}
					else
					{
						((OleDbCommand)_conn.DbCommand).Parameters[name] = (OleDbParameter)dbParameter;
					}
					break;
				// Unlisted providers use the ODBC collection with the same add-or-replace rule as
				// the ODBC providers above; on replace, dbParameter must be an OdbcParameter.
				default:
					if (!((OdbcCommand)_conn.DbCommand).Parameters.Contains(name))
					{
						((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
					}
					else
					{
						((OdbcCommand)_conn.DbCommand).Parameters[name] = (OdbcParameter)dbParameter;
					}
					break;
			}
		}

		/// <summary>
		/// Appends an already built parameter object and returns the position the driver reports
		/// for it. Whether the object's class is accepted is decided by the driver's Add, not here.
		/// Unlike the name-based setters, this neither checks for an existing name nor turns a null
		/// Value into DBNull.
		/// </summary>
		public override Int32 Add(Object value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.Add(value);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.Add(value);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.Add(value);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Add(value);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Add(value);
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters.Add(value);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.Add(value);
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.Add(value);
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.Add(value);
			}
		}

		/// <summary>
		/// Creates a parameter from a name and a value and returns the driver's new object.
		/// Firebird, Oracle and Npgsql call the collection's Add(name, value), while MySQL, ODBC,
		/// OLE DB, Access, SQL Server and default call AddWithValue; either way the driver builds
		/// the parameter from the value. No Contains check is made, so a repeated name is left to
		/// the driver. The indexer setter and SetParameter(String, DbParameter) are the paths that
		/// update an existing name.
		/// </summary>
		public DbParameter Add(string parameterName, Object value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.Add(parameterName, value);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.Oracle:
					// Oracle and Npgsql take the Add(name, value) overload here. The AddWithValue
					// method further down keeps Add for Oracle but uses AddWithValue for Npgsql.
					return ((OracleCommand)_conn.DbCommand).Parameters.Add(parameterName, value);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.Add(parameterName, value);
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
			}
		}

		/// <summary>
		/// Adds a typed parameter without a value. The type arrives as the text name of a member of
		/// the selected driver's type enum, for example "VarChar" for SqlDbType. Enum.Parse throws
		/// ArgumentException for a name the enum lacks and ArgumentNullException for a null dbType,
		/// before the collection is touched. Enum.Parse also accepts a numeric string, which
		/// becomes that underlying value.
		/// </summary>
		public DbParameter Add(string parameterName, string dbType)
		{
			// Every branch except SQL Server and default passes ignoreCase to Enum.Parse. In those
			// branches "varchar" and "VARCHAR" parse alike, while the SQL Server and default
			// branches use the two-argument overload and need the exact case.
			bool ignoreCase = true;

			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					// For example, dbType "varchar" parses case-insensitively to FbDbType.VarChar,
					// and the new FbParameter comes back typed as DbParameter.
					return ((FbCommand)_conn.DbCommand).Parameters.Add(parameterName, (FbDbType)Enum.Parse(typeof(FbDbType), dbType, ignoreCase));
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (MySqlDbType)Enum.Parse(typeof(MySqlDbType), dbType, ignoreCase));
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					// ODBC providers parse against OdbcType without regard to case, so "int" gives
					// OdbcType.Int.
					return ((OdbcCommand)_conn.DbCommand).Parameters.Add(parameterName, (OdbcType)Enum.Parse(typeof(OdbcType), dbType, ignoreCase));
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					// OLE DB, and Access just below, parse against OleDbType, where "integer"
					// gives OleDbType.Integer. The type names accepted here therefore differ from
					// those the ODBC branch accepts.
					return ((OleDbCommand)_conn.DbCommand).Parameters.Add(parameterName, (OleDbType)Enum.Parse(typeof(OleDbType), dbType, ignoreCase));
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Add(parameterName, (OleDbType)Enum.Parse(typeof(OleDbType), dbType, ignoreCase));
				case DbConnectionProvider.Oracle:
					// Oracle names come from OracleDbType. A dbType that works for another branch
					// may not exist in this enum, so the same string can succeed for one Provider
					// and throw for another.
					return ((OracleCommand)_conn.DbCommand).Parameters.Add(parameterName, (OracleDbType)Enum.Parse(typeof(OracleDbType), dbType, ignoreCase));
				case DbConnectionProvider.Postgre:
					// Npgsql parses against NpgsqlTypes.NpgsqlDbType, also ignoring case.
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (NpgsqlTypes.NpgsqlDbType)Enum.Parse(typeof(NpgsqlTypes.NpgsqlDbType), dbType, ignoreCase));
				case DbConnectionProvider.SqlServer:
					// SQL Server parses case-sensitively, unlike the branches above. "NVarChar"
					// becomes SqlDbType.NVarChar, while "nvarchar" throws ArgumentException.
					return ((SqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (SqlDbType)Enum.Parse(typeof(SqlDbType), dbType));
				default:
					// The default ODBC branch is case-sensitive as well. A name such as "int" that
					// works for the listed Odbc* providers can therefore throw for an unlisted
					// provider.
					return ((OdbcCommand)_conn.DbCommand).Parameters.Add(parameterName, (OdbcType)Enum.Parse(typeof(OdbcType), dbType));
			}
		}

		public DbParameter Add(string parameterName, string dbType, int size)
		{
			bool ignoreCase = true;

			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					// Example: Add("@code", "char", 10) parses "char" to FbDbType.Char ignoring
					// case and creates a Firebird parameter of size 10.
					return ((FbCommand)_conn.DbCommand).Parameters.Add(parameterName, (FbDbType)Enum.Parse(typeof(FbDbType), dbType, ignoreCase), size);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (MySqlDbType)Enum.Parse(typeof(MySqlDbType), dbType, ignoreCase), size);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.Add(parameterName, (OdbcType)Enum.Parse(typeof(OdbcType), dbType, ignoreCase), size);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Add(parameterName, (OleDbType)Enum.Parse(typeof(OleDbType), dbType, ignoreCase), size);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Add(parameterName, (OleDbType)Enum.Parse(typeof(OleDbType), dbType, ignoreCase), size);
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters.Add(parameterName, (OracleDbType)Enum.Parse(typeof(OracleDbType), dbType, ignoreCase), size);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (NpgsqlTypes.NpgsqlDbType)Enum.Parse(typeof(NpgsqlTypes.NpgsqlDbType), dbType, ignoreCase), size);
				case DbConnectionProvider.SqlServer:
					// Case-sensitive as in the two-argument overload. "VarChar" with size 100
					// works, but "varchar" throws before any parameter is created.
					return ((SqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (SqlDbType)Enum.Parse(typeof(SqlDbType), dbType), size);
				default:
					// The default branch parses OdbcType with the exact case as well, unlike the
					// listed Odbc* providers above.
					return ((OdbcCommand)_conn.DbCommand).Parameters.Add(parameterName, (OdbcType)Enum.Parse(typeof(OdbcType), dbType), size);
			}
		}

		/// <summary>
		/// Appends the elements of values to the driver collection. Which element types are
		/// accepted is decided by the driver's AddRange. No null-to-DBNull conversion or
		/// duplicate-name check is made on the way.
		/// </summary>
		public override void AddRange(Array values)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.AddRange(values);
					// This branch leaves with return while the others use break. Nothing follows
					// the switch, so both end the method the same way; the same mix recurs in the
					// void methods below.
					return;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
			}
		}

		/// <summary>
		/// A DbParameter[] cannot be passed to a driver overload typed to that driver's own
		/// parameter array. The call therefore binds at compile time to an overload that accepts
		/// it, such as AddRange(Array) on collections that have one. The runtime element types must
		/// still suit the driver.
		/// </summary>
		public void AddRange(DbParameter[] values)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.AddRange(values);
					return;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.AddRange(values);
					break;
			}
		}

		/// <summary>
		/// Creates a parameter from name and value and returns it, like Add(string, Object), with
		/// two differences. Firebird and Npgsql call AddWithValue here instead of Add. Oracle calls
		/// Add in both methods. Neither method checks for an existing name or converts null to
		/// DBNull.
		/// </summary>
		public DbParameter AddWithValue(string parameterName, Object value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.Oracle:
					// Oracle's collection is reached through Add(name, value), the same call
					// SetParameter uses on its add path.
					return ((OracleCommand)_conn.DbCommand).Parameters.Add(parameterName, value);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
			}
		}

		/// <summary>
		/// Empties the command's own parameter list, since no copy is kept here; Count then reads
		/// 0. Parameter objects that callers still hold are no longer in the collection, so a later
		/// SetParameter call for the same name takes the add path.
		/// </summary>
		public override void Clear()
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.Clear();
					return;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.Clear();
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.Clear();
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.Clear();
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.Clear();
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.Clear();
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.Clear();
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.Clear();
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.Clear();
					break;
			}
		}

		/// <summary>
		/// Tests for an object through the driver's Contains overload that takes an object. A
		/// string held in a variable typed Object binds here rather than to Contains(String), and
		/// the driver then decides what it means.
		/// </summary>
		public override Boolean Contains(Object value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.Contains(value);
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.Contains(value);
			}
		}

		/// <summary>
		/// Overloads are chosen at compile time against DbParameter. A driver overload typed to its
		/// own parameter class, such as one taking SqlParameter, cannot be chosen here.
		/// </summary>
		public Boolean Contains(DbParameter value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.Contains(value);
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.Contains(value);
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.Contains(value);
			}
		}

		/// <summary>
		/// A name-based test built on this class's IndexOf(String), so it dispatches through the
		/// same Provider switch. It needs no switch of its own.
		/// </summary>
		public override Boolean Contains(String value)
		{
			// With "@a" and "@b" added, IndexOf("@b") gives 1, so the result is true.
			// IndexOf("@c") gives -1, so the result is false.
			return this.IndexOf(value) != -1;
		}

		/// <summary>
		/// Copies the driver collection's parameters into array starting at index. With three
		/// parameters and index 2, array needs at least five elements. The bounds and element types
		/// are checked by the driver's CopyTo.
		/// </summary>
		public override void CopyTo(Array array, Int32 index)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
			}
		}

		/// <summary>
		/// The same copy into a DbParameter[]. As with AddRange(DbParameter[]), the call binds to a
		/// driver overload that accepts this array type, such as CopyTo(Array, int).
		/// </summary>
		public void CopyTo(DbParameter[] array, Int32 index)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.CopyTo(array, index);
					break;
			}
		}

		/// <summary>
		/// Returns the driver collection's own enumerator, so a foreach over this wrapper walks the
		/// command's live parameter list and yields the driver's parameter objects.
		/// </summary>
		public override IEnumerator GetEnumerator()
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.GetEnumerator();
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.GetEnumerator();
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.GetEnumerator();
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.GetEnumerator();
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.GetEnumerator();
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters.GetEnumerator();
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.GetEnumerator();
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.GetEnumerator();
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.GetEnumerator();
			}
		}

		/// <summary>
		/// Backs the int indexer of DbParameterCollection. Code that holds this object through the
		/// base type gets the driver parameter at index from here, the same object the `new` int
		/// indexer returns.
		/// </summary>
		protected override DbParameter GetParameter(Int32 index)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters[index];
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters[index];
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters[index];
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters[index];
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters[index];
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters[index];
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters[index];
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters[index];
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters[index];
			}
		}

		protected override DbParameter GetParameter(String parameterName)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters[parameterName];
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters[parameterName];
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters[parameterName];
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters[parameterName];
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters[parameterName];
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters[parameterName];
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters[parameterName];
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters[parameterName];
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters[parameterName];
			}
		}

		/// <summary>
		/// Looks up the parameter by name and pairs it with the current Provider in a
		/// DraberixParameter. The lookup is the driver's name indexer, so whatever that indexer
		/// returns or throws for a missing name reaches this constructor call unchanged.
		/// </summary>
		public DraberixParameter GetDraberixParameter(String parameterName)
		{
			// Starts as null but is assigned in every branch, default included. The method
			// therefore returns a DraberixParameter unless the driver lookup or the constructor
			// throws.
			DraberixParameter p = null;

			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					p = new DraberixParameter(((FbCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
				case DbConnectionProvider.MySql:
					p = new DraberixParameter(((MySqlCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					p = new DraberixParameter(((OdbcCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					p = new DraberixParameter(((OleDbCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
				case DbConnectionProvider.Access:
					p = new DraberixParameter(((OleDbCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
				case DbConnectionProvider.Oracle:
					p = new DraberixParameter(((OracleCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
				case DbConnectionProvider.Postgre:
					p = new DraberixParameter(((NpgsqlCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
				case DbConnectionProvider.SqlServer:
					p = new DraberixParameter(((SqlCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
				default:
					// Unlisted providers look the name up in the ODBC collection but pass their
					// own Provider value on. The DraberixParameter then carries that unlisted
					// value rather than one of the Odbc* values.
					p = new DraberixParameter(((OdbcCommand)_conn.DbCommand).Parameters[parameterName], _conn.Provider);
					break;
			}

			return p;
		}

		/// <summary>
		/// Returns the position of an object in the driver collection; for an absent object, the
		/// driver's own result is returned. A string held in a variable typed Object binds here,
		/// not to IndexOf(String).
		/// </summary>
		public override Int32 IndexOf(Object value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.IndexOf(value);
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.IndexOf(value);
			}
		}

		/// <summary>
		/// Position lookup by parameter object, bound at compile time like Contains(DbParameter). A
		/// parameter read back as coll[2] and passed in returns 2, unless the same object also sits
		/// at an earlier position.
		/// </summary>
		public Int32 IndexOf(DbParameter value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.IndexOf(value);
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.IndexOf(value);
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.IndexOf(value);
			}
		}

		/// <summary>
		/// Position lookup by name. Contains(String) treats a result of -1 as absent, so it depends
		/// on the driver returning -1 for a missing name. Name matching rules, such as case, are
		/// the driver's.
		/// </summary>
		public override Int32 IndexOf(String parameterName)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					return ((FbCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
				case DbConnectionProvider.MySql:
					return ((MySqlCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					return ((OdbcCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					return ((OleDbCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
				case DbConnectionProvider.Access:
					return ((OleDbCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
				case DbConnectionProvider.Oracle:
					return ((OracleCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
				case DbConnectionProvider.Postgre:
					return ((NpgsqlCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
				case DbConnectionProvider.SqlServer:
					return ((SqlCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
				default:
					return ((OdbcCommand)_conn.DbCommand).Parameters.IndexOf(parameterName);
			}
		}

		/// <summary>
		/// Inserts value at index and shifts the parameters from that position upward. With
		/// parameters at 0, 1 and 2, Insert(1, p) puts p at 1 and moves the former 1 and 2 to 2 and
		/// 3. The driver checks the type of value and the allowed index range.
		/// </summary>
		public override void Insert(Int32 index, Object value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.Insert(index, value);
					return;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
			}
		}

		/// <summary>
		/// The same insertion with a DbParameter argument, bound at compile time like the other
		/// DbParameter overloads. No null-to-DBNull conversion is applied.
		/// </summary>
		public void Insert(Int32 index, DbParameter value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.Insert(index, value);
					return;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.Insert(index, value);
					break;
			}
		}

		/// <summary>
		/// Removes the given parameter object from the driver collection. What happens when it is
		/// absent or belongs to another driver's class is left to the driver's Remove.
		/// </summary>
		public override void Remove(Object value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.Remove(value);
					return;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
			}
		}

		/// <summary>
		/// The DbParameter overload of Remove. A parameter obtained from this wrapper is the
		/// driver's own object, so passing it back removes that same entry.
		/// </summary>
		public void Remove(DbParameter value)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.Remove(value);
					return;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.Remove(value);
					break;
			}
		}

		/// <summary>
		/// Removes the parameter at index, and later parameters move down by one. Removing index 0
		/// from three parameters leaves the former 1 and 2 at positions 0 and 1.
		/// </summary>
		public override void RemoveAt(Int32 index)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.RemoveAt(index);
					break;
			}
		}

		/// <summary>
		/// Removes the parameter with this name through the driver's RemoveAt(string). Unlike
		/// SetParameter, no Contains check comes first, so the driver decides what an absent name
		/// does.
		/// </summary>
		public override void RemoveAt(String parameterName)
		{
			switch (_conn.Provider)
			{
				case DbConnectionProvider.Firebird:
				case DbConnectionProvider.Interbase:
					((FbCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
				case DbConnectionProvider.MySql:
					((MySqlCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
				case DbConnectionProvider.OdbcMySql:
				case DbConnectionProvider.OdbcFirebird:
				case DbConnectionProvider.OdbcAccess:
				case DbConnectionProvider.OdbcOracle:
				case DbConnectionProvider.OdbcPostgre:
				case DbConnectionProvider.OdbcSqlServer:
				case DbConnectionProvider.OdbcInterbase:
				case DbConnectionProvider.OdbcDB2:
				case DbConnectionProvider.OdbcSybaseAdaptive:
				case DbConnectionProvider.OdbcUniverse:
				case DbConnectionProvider.OdbcInformix:
				case DbConnectionProvider.OdbcSybaseAdvantage:
				case DbConnectionProvider.OdbcAS400:
				case DbConnectionProvider.OdbcParadox:
				case DbConnectionProvider.OdbcMimerSQL:
				case DbConnectionProvider.OdbcPervasive:
				case DbConnectionProvider.OdbcCache:
				case DbConnectionProvider.OdbcNetezzaDBMS:
				case DbConnectionProvider.OdbcIngres:
				case DbConnectionProvider.OdbcSQLBase:
				case DbConnectionProvider.OdbcTeradata:
				case DbConnectionProvider.OdbcValentina:
				case DbConnectionProvider.OdbcSQLite:
				case DbConnectionProvider.OdbcExcel:
				case DbConnectionProvider.OdbcDBFFoxPro:
				case DbConnectionProvider.OdbcTextFile:
				case DbConnectionProvider.OdbcVisualFoxPro:
					((OdbcCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
				case DbConnectionProvider.OleDbAccess:
				case DbConnectionProvider.OleDbAS400:
				case DbConnectionProvider.OleDbDB2:
				case DbConnectionProvider.OleDbDBFFoxPro:
				case DbConnectionProvider.OleDbDBMarker:
				case DbConnectionProvider.OleDbExcel:
				case DbConnectionProvider.OleDbInformix:
				case DbConnectionProvider.OleDbInterbase:
				case DbConnectionProvider.OleDbMySQL:
				case DbConnectionProvider.OleDbNetezzaDBMS:
				case DbConnectionProvider.OleDbOracle:
				case DbConnectionProvider.OleDbParadox:
				case DbConnectionProvider.OleDbPervasive:
				case DbConnectionProvider.OleDbPostgre:
				case DbConnectionProvider.OleDbSQLBase:
				case DbConnectionProvider.OleDbSqlServer:
				case DbConnectionProvider.OleDbSybaseAdaptive:
				case DbConnectionProvider.OleDbSybaseAdvantage:
				case DbConnectionProvider.OleDbTeradata:
				case DbConnectionProvider.OleDbTextFile:
				case DbConnectionProvider.OleDbUniverse:
				case DbConnectionProvider.OleDbVisualFoxPro:
					((OleDbCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
				case DbConnectionProvider.Access:
					((OleDbCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
				case DbConnectionProvider.Oracle:
					((OracleCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
				case DbConnectionProvider.Postgre:
					((NpgsqlCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
				case DbConnectionProvider.SqlServer:
					((SqlCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
				default:
					((OdbcCommand)_conn.DbCommand).Parameters.RemoveAt(parameterName);
					break;
			}
		}
	}
}
