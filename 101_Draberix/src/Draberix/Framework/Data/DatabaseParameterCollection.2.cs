/*
 * Wraps the parameter collection of the command held by an IBaseConnection, so callers can add,
 * read and replace query parameters without knowing which ADO.NET provider is in use. Nothing is
 * stored locally: every member reads _conn.DbCommand.Parameters afresh, so the wrapper reflects
 * whichever command the connection holds at the moment of the call. Members that create parameters
 * switch on _conn.Provider and cast the command to that provider's type (Firebird, MySQL, ODBC,
 * OLE DB, Oracle, Npgsql or SQL Server), so the provider value and the real command type must
 * agree or the cast throws InvalidCastException. Typed Add overloads pass a type name as text and
 * re-parse it into the active provider's own enum, and added parameters are marked nullable.
 * UpdateSourceColums fills each parameter's SourceColumn from the SQL text just before its
 * placeholder.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;
using NpgsqlTypes;
using Npgsql;
using Oracle.DataAccess.Client;

namespace Draberix.Framework.Data
{
    /// <summary>
    /// Derives from DbParameterCollection, so code holding it as the base type reaches the
    /// protected GetParameter and SetParameter overrides below through the base class's public
    /// indexers.
    /// </summary>
    public sealed class DatabaseParameterCollection : DbParameterCollection
    {
        /// <summary>
        /// Resolved on every access rather than cached; if the connection swaps its DbCommand,
        /// later calls work on the new command's parameters and the old ones are no longer visible
        /// through this wrapper.
        /// </summary>
        private DbParameterCollection parameters
        {
            get
            {
                return _conn.DbCommand.Parameters;
            }
        }

        /// <summary>
        /// The only state this class keeps. It must be non-null before any member runs, because
        /// every member dereferences it and its DbCommand, and its Provider decides which concrete
        /// parameter and command classes are used.
        /// </summary>
        private IBaseConnection _conn = null;

        /// <summary>
        /// Keeps a reference only; no parameter is created or copied, so a command that already has
        /// parameters is seen with them in place.
        /// </summary>
        public DatabaseParameterCollection(IBaseConnection conn)
        {
            _conn = conn;
        }

        /// <summary>
        /// This and the four properties after it report the command collection's own values
        /// unchanged.
        /// </summary>
        public override int Count
        {
            get
            {
                return parameters.Count;
            }
        }

        public override bool IsFixedSize
        {
            get
            {
                return parameters.IsFixedSize;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return parameters.IsReadOnly;
            }
        }

        public override bool IsSynchronized
        {
            get
            {
                return parameters.IsSynchronized;
            }
        }

        /// <summary>
        /// Returns the command collection's lock object, so locking on it synchronizes with other
        /// users of that collection, not with this wrapper alone.
        /// </summary>
        public override object SyncRoot
        {
            get
            {
                return parameters.SyncRoot;
            }
        }

        /// <summary>
        /// Hides the base string indexer with one typed as object, whose setter takes a raw value
        /// instead of a DbParameter. The getter returns whatever the command's collection holds
        /// under that name.
        /// </summary>
        public object this[string name]
        {
            get
            {
                return parameters[name];
            }
            set
            {
                // The raw value is first wrapped in a detached parameter of the provider's class,
                // then SetParameter adds it when the name is new or updates the existing entry.
                // Example on SQL Server: this["@id"] = 5 adds @id holding 5; a second assignment
                // of 7 replaces the stored parameter object with a fresh one holding 7.
                DbParameter param = NewDbParameter(_conn.Provider, name, value);
                SetParameter(name, param);
            }
        }

        /// <summary>
        /// Hides the base integer indexer; the getter returns the command's parameter at that
        /// position.
        /// </summary>
        public new DbParameter this[int index]
        {
            get
            {
                return parameters[index];
            }
            set
            {
                SetParameter(index, value);
            }
        }

        private void UpdateSourceColumn(string query, DbParameter param)
        {
            string paramName = param.ParameterName;
            // ambil semua text sebelum char ini pada query
            if (paramName[0] != '@')
            {
                // Names stored without a leading '@' are searched for with one, so "id" and "@id"
                // both match the placeholder "@id"; the parameter's own name is left as it is.
                paramName = "@" + paramName;
            }
            int index = query.IndexOf(paramName);
            // A placeholder that is not found (-1) or that opens the statement (0) leaves
            // SourceColumn as it was.
            if (index > 0)
            {
                string allQuery = query.Substring(0, index);
                // Trimming drops the whitespace between the column text and the placeholder, so
                // the backward walk starts on the last visible character, usually '=' or the
                // column name itself.
                allQuery = allQuery.Trim();
                StringBuilder sbChar = new StringBuilder();
                // before holds the character looked at on the previous step, that is, the one to
                // the right of ch in the query; it starts as a space, which is neither '=' nor
                // ',', so the first character is judged on its own.
                char before = ' '; // default dulu
                for (int i = allQuery.Length - 1; i >= 0; i--)
                {
                    char ch = allQuery[i];
                    // berhenti jika menemukan ',' atau spasi yang tidak diikuti '='
                    if (ch == ' ' && before != '=' || ch == ',')
                    {
                        // Because && binds tighter than ||, a comma always ends the walk, while a
                        // space ends it only when the character to its right is not '='. That is
                        // why "id = @id" and "id=@id" both give "id": the space left of '=' is
                        // passed over, the space left of the name is not.
                        break;
                    }
                    // Equals signs and passed-over spaces are not part of the name; every other
                    // character, brackets and quotes included, is collected.
                    if (ch != '=' && ch != ' ')
                    {
                        sbChar.Append(ch);
                    }
                    before = ch;
                }
                // Characters were gathered right to left; the buffer goes through Reverse before
                // being stored as SourceColumn.
                param.SourceColumn = sbChar.ToString().Reverse();
            }
        }

        /// <summary>
        /// Runs UpdateSourceColumn for every parameter against every non-blank statement of
        /// CommandText, after splitting it on ';'. Statements are visited in order, so when a
        /// placeholder appears in several statements, the last one where it is found past position
        /// 0 decides SourceColumn. CommandText must already be set, and a ';' inside a string
        /// literal also splits the text.
        /// </summary>
        public void UpdateSourceColums()
        {
            string query = _conn.DbCommand.CommandText;
            string[] allQuery = query.Split(';');
            for (int i = 0; i < allQuery.Length; i++)
            {
                // Blank pieces, such as the one after a trailing ';', are skipped.
                if (allQuery[i].Trim().Length > 0)
                {
                    for (int j = 0; j < Count; j++)
                    {
                        // The parameter is read by position only to get its name, then fetched
                        // through the name-based indexer and cast back to DbParameter.
                        var param = this[this[j].ParameterName] as DbParameter;
                        UpdateSourceColumn(allQuery[i], param);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a detached parameter of the class that matches the provider, carrying only name
        /// and value; it is not added to any collection here. Access and every OleDb provider get
        /// OleDbParameter, Firebird and Interbase share FbParameter, and each Odbc provider gets
        /// OdbcParameter.
        /// </summary>
        private DbParameter NewDbParameter(DbConnectionProvider provider, string name, object value)
        {
            DbParameter result = null;
            switch (provider)
            {
                case DbConnectionProvider.Access:
                    result = new OleDbParameter(name, value);
                    break;
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.Interbase:
                    result = new FbParameter(name, value);
                    break;
                case DbConnectionProvider.MySql:
                    result = new MySqlParameter(name, value);
                    break;
                case DbConnectionProvider.Oracle:
                    result = new OracleParameter(name, value);
                    break;
                case DbConnectionProvider.Postgre:
                    result = new NpgsqlParameter(name, value);
                    break;
                case DbConnectionProvider.SqlServer:
                    result = new SqlParameter(name, value);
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
                    result = new OleDbParameter(name, value);
                    break;
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcSqlServer:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcVisualFoxPro:
                    result = new OdbcParameter(name, value);
                    break;
                // A provider value not listed above also gets an OdbcParameter, the same as the
                // explicit Odbc cases.
                default:
                    result = new OdbcParameter(name, value);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Called by the base class when a DbParameter is assigned by position. The passed object's
        /// own Value is rewritten from null to DBNull.Value before it is stored, so the caller's
        /// instance changes too.
        /// </summary>
        protected override void SetParameter(int index, DbParameter dbParameter)
        {
            if (dbParameter.Value == null) dbParameter.Value = DBNull.Value;
            parameters[index] = dbParameter;
        }

        /// <summary>
        /// Same rule as the override above, for DraberixDbParameter instances: a null Value becomes
        /// DBNull.Value and the object is stored at index.
        /// </summary>
        private void SetParameter(int index, DraberixDbParameter dbParameter)
        {
            if (dbParameter.Value == null) dbParameter.Value = DBNull.Value;
            parameters[index] = dbParameter;
        }

        /// <summary>
        /// Keeps the parameter object already at index and changes only its Value, mapping null to
        /// DBNull.Value, so the type, size and direction set on that parameter stay.
        /// </summary>
        private void SetParameter(int index, object value)
        {
            if (value == null) value = DBNull.Value;
            parameters[index].Value = value;
        }

        /// <summary>
        /// Adds or updates a parameter by name on the active provider's collection. A new name gets
        /// a fresh parameter built from dbParameter.Value alone, so type, size or direction on
        /// dbParameter are not carried over. For an existing name, Firebird and Interbase keep the
        /// stored object and change its Value, while the other branches replace the stored object
        /// with dbParameter, which must be that provider's parameter class or the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override void SetParameter(string name, DbParameter dbParameter)
        {
            // Null becomes DBNull.Value first, so both the add path and the update path pass a
            // database null.
            if (dbParameter.Value == null) dbParameter.Value = DBNull.Value;            
            switch (_conn.Provider)
            {
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.Interbase:
                    // Only the value is copied in this branch, so a typed Firebird parameter added
                    // earlier keeps its FbDbType and size.
                    if (!((FbCommand)_conn.DbCommand).Parameters.Contains(name))
                    {
                        ((FbCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
                    }
                    else
                    {
                        ((FbCommand)_conn.DbCommand).Parameters[name].Value = dbParameter.Value;
                    }                    
                    break;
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
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcSqlServer:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcVisualFoxPro:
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
                    // The Oracle collection is filled through Add(name, value), the call this
                    // class uses for OracleCommand wherever the other providers use AddWithValue.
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
                    // SqlParameterCollection is probed with IndexOf, which gives -1 for an unknown
                    // name; the outcome matches the Contains checks of the other branches.
                    if (((SqlCommand)_conn.DbCommand).Parameters.IndexOf(name) < 0)
                    {
                        ((SqlCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
                    }
                    else
                    {
                        ((SqlCommand)_conn.DbCommand).Parameters[name] = (SqlParameter)dbParameter;
                    }
                    break;
                // Access goes through OleDbCommand exactly like the OleDb providers.
                case DbConnectionProvider.Access:
                    if (!((OleDbCommand)_conn.DbCommand).Parameters.Contains(name))
                    {
                        ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(name, dbParameter.Value);
                    }
                    else
                    {
                        ((OleDbCommand)_conn.DbCommand).Parameters[name] = (OleDbParameter)dbParameter;
                    }                    
                    break;
                // Unlisted providers have no existence check: the command is treated as an
                // OdbcCommand and the entry is assigned by name directly.
                default:
                    ((OdbcCommand)_conn.DbCommand).Parameters[name] = (OdbcParameter)dbParameter;
                    break;
            }
        }

        /// <summary>
        /// Passes straight through, so value must be a parameter object the command's collection
        /// accepts; the returned index is the one that collection reports.
        /// </summary>
        public override int Add(object value)
        {
            int result = parameters.Add(value);
            return result;
        }

        /// <summary>
        /// Adds a parameter with the given value, leaving its type to the provider's inference,
        /// then marks it nullable. No check for an existing name is made here, unlike the string
        /// indexer, which updates an entry that already exists.
        /// </summary>
        public DbParameter Add(string parameterName, object value)
        {
            DbParameter param = null;
            switch (_conn.Provider)
            {
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.Interbase:
                    param = ((FbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.MySql:
                    param = ((MySqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcSqlServer:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcVisualFoxPro:
                    param = ((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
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
                    param = ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.Access:
                    param = ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.Oracle:
                    param = ((OracleCommand)_conn.DbCommand).Parameters.Add(parameterName, value);
                    break;
                case DbConnectionProvider.Postgre:
                    param = ((NpgsqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.SqlServer:
                    param = ((SqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                default:
                    param = ((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
            }
            if (param != null)
            {
                // Marking nullable happens after the parameter is already in the command's
                // collection, so the returned object is the one the command will use.
                SetNullableDbParameter(param);
            }
            return param;
        }

        /// <summary>
        /// Sets IsNullable to true by finding the "set_IsNullable" method on the parameter's
        /// runtime type and invoking it through reflection. DbParameter declares IsNullable with a
        /// public setter, so every subclass exposes that method; an exception thrown by the setter
        /// itself arrives wrapped in TargetInvocationException.
        /// </summary>
        private void SetNullableDbParameter(DbParameter param)
        {
            Type t = param.GetType();
            System.Reflection.MethodInfo m = t.GetMethod("set_IsNullable");
            m.Invoke(param, new object[] { true });            
        }

        /// <summary>
        /// Each typed Add overload turns its enum value into the member's name and lets
        /// AddWithDbType parse that name into the active provider's own type enum. The enum passed
        /// in need not belong to the provider: on a MySql connection, Add("p", SqlDbType.VarChar)
        /// becomes MySqlDbType.VarChar, and the call throws ArgumentException when the target enum
        /// has no member of that name.
        /// </summary>
        public DbParameter Add(string parameterName, FbDbType fbDbType)
        {
            return AddWithDbType(parameterName, fbDbType.ToString());
        }

        public DbParameter Add(string parameterName, MySqlDbType mySqlDbType)
        {
            return AddWithDbType(parameterName, mySqlDbType.ToString());
        }

        public DbParameter Add(string parameterName, OdbcType odbcDbType)
        {
            return AddWithDbType(parameterName, odbcDbType.ToString());
        }

        public DbParameter Add(string parameterName, OleDbType oleDbType)
        {
            return AddWithDbType(parameterName, oleDbType.ToString());
        }

        public DbParameter Add(string parameterName, OracleDbType oracleDbType)
        {
            return AddWithDbType(parameterName, oracleDbType.ToString());
        }

        public DbParameter Add(string parameterName, NpgsqlDbType npgsqlDbType)
        {
            return AddWithDbType(parameterName, npgsqlDbType.ToString());
        }

        /// <summary>
        /// Like the others, this works across providers: on a Postgre connection, SqlDbType.VarChar
        /// gives the text "VarChar", which the case-insensitive parse matches to
        /// NpgsqlDbType.Varchar.
        /// </summary>
        public DbParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            return AddWithDbType(parameterName, sqlDbType.ToString());
        }

        /// <summary>
        /// Shared by the typed Add overloads without a size. dbType is a member name, and
        /// Enum.Parse maps it onto the enum of the provider chosen by _conn.Provider. The new
        /// parameter is then made nullable and given DBNull.Value, so it sends NULL until a value
        /// is assigned.
        /// </summary>
        private DbParameter AddWithDbType(string parameterName, string dbType)
        {
            // Applied in every branch except SqlServer and the default branch, which parse with
            // exact case.
            const bool ignoreCase = true;
            DbParameter param = null;
            switch (_conn.Provider)
            {
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.Interbase:
                    param = ((FbCommand)_conn.DbCommand).Parameters.Add(parameterName, (FbDbType)Enum.Parse(typeof(FbDbType), dbType, ignoreCase));
                    break;
                case DbConnectionProvider.MySql:
                    param = ((MySqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (MySqlDbType)Enum.Parse(typeof(MySqlDbType), dbType, ignoreCase));
                    break;
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcSqlServer:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcVisualFoxPro:
                    param = ((OdbcCommand)_conn.DbCommand).Parameters.Add(parameterName, (OdbcType)Enum.Parse(typeof(OdbcType), dbType, ignoreCase));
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
                    param = ((OleDbCommand)_conn.DbCommand).Parameters.Add(parameterName, (OleDbType)Enum.Parse(typeof(OleDbType), dbType, ignoreCase));
                    break;
                case DbConnectionProvider.Access:
                    param = ((OleDbCommand)_conn.DbCommand).Parameters.Add(parameterName, (OleDbType)Enum.Parse(typeof(OleDbType), dbType, ignoreCase));
                    break;
                case DbConnectionProvider.Oracle:
                    param = ((OracleCommand)_conn.DbCommand).Parameters.Add(parameterName, (OracleDbType)Enum.Parse(typeof(OracleDbType), dbType, ignoreCase));
                    break;
                case DbConnectionProvider.Postgre:
                    param = ((NpgsqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (NpgsqlDbType)Enum.Parse(typeof(NpgsqlDbType), dbType, ignoreCase));
                    break;
                case DbConnectionProvider.SqlServer:
                    // Parsed with exact case: NpgsqlDbType.Varchar arrives as "Varchar", does not
                    // match SqlDbType.VarChar, and Enum.Parse throws ArgumentException.
                    param = ((SqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (SqlDbType)Enum.Parse(typeof(SqlDbType), dbType));
                    break;
                default:
                    // The default branch also parses with exact case and treats the command as an
                    // OdbcCommand.
                    param = ((OdbcCommand)_conn.DbCommand).Parameters.Add(parameterName, (OdbcType)Enum.Parse(typeof(OdbcType), dbType));
                    break;
            }
            if (param != null)
            {
                SetNullableDbParameter(param);
                // Overwrites whatever initial value the provider gave the new parameter, so an
                // unassigned typed parameter is sent as a database null.
                param.Value = DBNull.Value;
            }
            return param;
        }

        /// <summary>
        /// The sized overloads follow the same name-and-parse path as the unsized ones and also
        /// hand size on to the provider's Add.
        /// </summary>
        public DbParameter Add(string parameterName, FbDbType fbDbType, int size)
        {
            return AddWithDbType(parameterName, fbDbType.ToString(), size);
        }

        public DbParameter Add(string parameterName, MySqlDbType mySqlDbType, int size)
        {
            return AddWithDbType(parameterName, mySqlDbType.ToString(), size);
        }

        public DbParameter Add(string parameterName, OdbcType odbcDbType, int size)
        {
            return AddWithDbType(parameterName, odbcDbType.ToString(), size);
        }

        public DbParameter Add(string parameterName, OleDbType oleDbType, int size)
        {
            return AddWithDbType(parameterName, oleDbType.ToString(), size);
        }

        public DbParameter Add(string parameterName, OracleDbType oracleDbType, int size)
        {
            return AddWithDbType(parameterName, oracleDbType.ToString(), size);
        }

        public DbParameter Add(string parameterName, NpgsqlDbType npgsqlDbType, int size)
        {
            return AddWithDbType(parameterName, npgsqlDbType.ToString(), size);
        }

        public DbParameter Add(string parameterName, SqlDbType sqlDbType, int size)
        {
            return AddWithDbType(parameterName, sqlDbType.ToString(), size);
        }

        /// <summary>
        /// Same mapping as the unsized AddWithDbType, with size passed to each provider's Add(name,
        /// type, size); the new parameter is likewise made nullable and set to DBNull.Value.
        /// </summary>
        private DbParameter AddWithDbType(string parameterName, string dbType, int size)
        {
            const bool ignoreCase = true;
            DbParameter param = null;
            switch (_conn.Provider)
            {
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.Interbase:
                    param = ((FbCommand)_conn.DbCommand).Parameters.Add(parameterName, (FbDbType)Enum.Parse(typeof(FbDbType), dbType, ignoreCase), size);
                    break;
                case DbConnectionProvider.MySql:
                    param = ((MySqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (MySqlDbType)Enum.Parse(typeof(MySqlDbType), dbType, ignoreCase), size);
                    break;
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcSqlServer:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcVisualFoxPro:
                    param = ((OdbcCommand)_conn.DbCommand).Parameters.Add(parameterName, (OdbcType)Enum.Parse(typeof(OdbcType), dbType, ignoreCase), size);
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
                    param = ((OleDbCommand)_conn.DbCommand).Parameters.Add(parameterName, (OleDbType)Enum.Parse(typeof(OleDbType), dbType, ignoreCase), size);
                    break;
                case DbConnectionProvider.Access:
                    param = ((OleDbCommand)_conn.DbCommand).Parameters.Add(parameterName, (OleDbType)Enum.Parse(typeof(OleDbType), dbType, ignoreCase), size);
                    break;
                case DbConnectionProvider.Oracle:
                    param = ((OracleCommand)_conn.DbCommand).Parameters.Add(parameterName, (OracleDbType)Enum.Parse(typeof(OracleDbType), dbType, ignoreCase), size);
                    break;
                case DbConnectionProvider.Postgre:
                    param = ((NpgsqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (NpgsqlDbType)Enum.Parse(typeof(NpgsqlDbType), dbType, ignoreCase), size);
                    break;
                case DbConnectionProvider.SqlServer:
                    // SQL Server parses with exact case here as well, and the default branch below
                    // does the same.
                    param = ((SqlCommand)_conn.DbCommand).Parameters.Add(parameterName, (SqlDbType)Enum.Parse(typeof(SqlDbType), dbType), size);
                    break;
                default:
                    param = ((OdbcCommand)_conn.DbCommand).Parameters.Add(parameterName, (OdbcType)Enum.Parse(typeof(OdbcType), dbType), size);
                    break;
            }
            if (param != null)
            {
                SetNullableDbParameter(param);
                param.Value = DBNull.Value;
            }
            return param;
        }

        /// <summary>
        /// Same provider switch and nullable marking as Add(string, object). No existing-name check
        /// is made, and the value is stored as given: a null is not turned into DBNull.Value here,
        /// unlike the SetParameter paths.
        /// </summary>
        public DbParameter AddWithValue(string parameterName, object value)
        {
            DbParameter param = null;
            switch (_conn.Provider)
            {
                case DbConnectionProvider.Firebird:
                case DbConnectionProvider.Interbase:
                    param = ((FbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.MySql:
                    param = ((MySqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.OdbcAccess:
                case DbConnectionProvider.OdbcAS400:
                case DbConnectionProvider.OdbcCache:
                case DbConnectionProvider.OdbcDB2:
                case DbConnectionProvider.OdbcDBFFoxPro:
                case DbConnectionProvider.OdbcExcel:
                case DbConnectionProvider.OdbcFirebird:
                case DbConnectionProvider.OdbcIngres:
                case DbConnectionProvider.OdbcInformix:
                case DbConnectionProvider.OdbcInterbase:
                case DbConnectionProvider.OdbcMimerSQL:
                case DbConnectionProvider.OdbcMySql:
                case DbConnectionProvider.OdbcNetezzaDBMS:
                case DbConnectionProvider.OdbcOracle:
                case DbConnectionProvider.OdbcParadox:
                case DbConnectionProvider.OdbcPervasive:
                case DbConnectionProvider.OdbcPostgre:
                case DbConnectionProvider.OdbcSQLBase:
                case DbConnectionProvider.OdbcSQLite:
                case DbConnectionProvider.OdbcSqlServer:
                case DbConnectionProvider.OdbcSybaseAdaptive:
                case DbConnectionProvider.OdbcSybaseAdvantage:
                case DbConnectionProvider.OdbcTeradata:
                case DbConnectionProvider.OdbcTextFile:
                case DbConnectionProvider.OdbcUniverse:
                case DbConnectionProvider.OdbcValentina:
                case DbConnectionProvider.OdbcVisualFoxPro:
                    param = ((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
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
                    param = ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.Access:
                    param = ((OleDbCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.Oracle:
                    param = ((OracleCommand)_conn.DbCommand).Parameters.Add(parameterName, value);
                    break;
                case DbConnectionProvider.Postgre:
                    param = ((NpgsqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                case DbConnectionProvider.SqlServer:
                    param = ((SqlCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
                default:
                    param = ((OdbcCommand)_conn.DbCommand).Parameters.AddWithValue(parameterName, value);
                    break;
            }
            if (param != null)
            {
                SetNullableDbParameter(param);
            }
            return param;
        }

        /// <summary>
        /// The range, clear, lookup, copy, enumeration, insert and remove members from here on
        /// forward straight to the command's collection, so their rules on element types, bounds
        /// and unknown names are that collection's.
        /// </summary>
        public override void AddRange(Array values)
        {
            parameters.AddRange(values);
        }

        /// <summary>
        /// A DbParameter[] is itself an Array, so this typed overload reaches the same collection
        /// call as the one above.
        /// </summary>
        public void AddRange(DbParameter[] values)
        {
            parameters.AddRange(values);
        }

        public override void Clear()
        {
            // Clears the command's own parameters, since no separate list is kept here.
            parameters.Clear();
        }

        public override bool Contains(object value)
        {
            return parameters.Contains(value);
        }

        /// <summary>
        /// Typed overload over the same lookup by parameter object.
        /// </summary>
        public bool Contains(DbParameter value)
        {
            return parameters.Contains(value);
        }

        /// <summary>
        /// Passes the name to the command's collection, which looks it up by parameter name.
        /// </summary>
        public override bool Contains(string value)
        {
            return parameters.Contains(value);
        }

        public override void CopyTo(Array array, int index)
        {
            parameters.CopyTo(array, index);
        }

        /// <summary>
        /// Typed overload; the target array must have room from index onward for every parameter.
        /// </summary>
        public void CopyTo(DbParameter[] array, int index)
        {
            parameters.CopyTo(array, index);
        }

        /// <summary>
        /// Yields the command's parameter objects themselves, not wrappers or copies made here.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return parameters.GetEnumerator();
        }

        /// <summary>
        /// Used by the base class's indexers when this object is handled as a
        /// DbParameterCollection; reads straight from the command.
        /// </summary>
        protected override DbParameter GetParameter(int index)
        {
            return parameters[index];
        }

        /// <summary>
        /// Name lookup is delegated, so how names are matched is decided by the command's
        /// collection.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName)
        {
            return parameters[parameterName];
        }

        public override int IndexOf(object value)
        {
            return parameters.IndexOf(value);
        }

        public int IndexOf(DbParameter value)
        {
            return parameters.IndexOf(value);
        }

        public override int IndexOf(string parameterName)
        {
            // Gives the position the command's collection reports for that name.
            return parameters.IndexOf(parameterName);
        }

        public override void Insert(int index, object value)
        {
            parameters.Insert(index, value);
        }

        /// <summary>
        /// Inserting moves later parameters one place up, which matters for providers such as ODBC
        /// and OLE DB that bind '?' placeholders by position.
        /// </summary>
        public void Insert(int index, DbParameter value)
        {
            parameters.Insert(index, value);
        }

        public override void Remove(object value)
        {
            parameters.Remove(value);
        }

        public void Remove(DbParameter value)
        {
            parameters.Remove(value);
        }

        public override void RemoveAt(int index)
        {
            // Removing by position shifts the parameters after index down by one, changing their
            // positional binding the same way an insert does.
            parameters.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            // Removes by name through the command's collection; what happens for an unknown name
            // is decided there.
            parameters.RemoveAt(parameterName);
        }
    }
}
