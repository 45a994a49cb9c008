/*
 * Wraps a driver-specific DbParameter behind the DbParameter base type and forwards each
 * overridden member to it, so callers can set names, types, directions and values without knowing
 * the driver. The constructor stores the given provider and hands the raw object to
 * SetDbParameter, which finds its concrete type and keeps it as the wrapped parameter.
 * SetDbParameter can be called again later to swap that object. The provider is read only by
 * StrValue, which produces a string form of the value, and by Clone, which passes it on to the
 * copy.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Draberix.Framework.Data
{
    public class DraberixDbParameter : DbParameter, ICloneable
    {
        /// <summary>
        /// Every forwarding member reads and writes through this field; it stays null until
        /// SetDbParameter assigns it.
        /// </summary>
        DbParameter _dbParameter = null;
        DbConnectionProvider _provider = DbConnectionProvider.OdbcSqlServer;

        /// <summary>
        /// The provider is stored as given and is not checked against the parameter's type, so an
        /// OdbcParameter paired with MySql is accepted.
        /// </summary>
        public DraberixDbParameter(DbConnectionProvider provider, object dbParamater)
        {
            _provider = provider;
            SetDbParameter(dbParamater);
        }

        /// <summary>
        /// Returns the wrapped object itself, so changes made to it show through this wrapper as
        /// well.
        /// </summary>
        public DbParameter GetDbParameter()
        {
            return _dbParameter;
        }

        SqlParameter sqlParameter = null;
        OdbcParameter odbcParameter = null;
        OleDbParameter oledbParameter = null;
        FirebirdSql.Data.FirebirdClient.FbParameter fbParameter = null;
        MySql.Data.MySqlClient.MySqlParameter mySqlParameter = null;
        Oracle.DataAccess.Client.OracleParameter oracleParameter = null;
        Npgsql.NpgsqlParameter npgsqlParameter = null;



        /// <summary>
        /// Checks the types in a fixed order, with OdbcParameter as the last branch using as; any
        /// other object, including null, leaves _dbParameter null, and the forwarding members then
        /// throw NullReferenceException on first use.
        /// </summary>
        public void SetDbParameter(object dbParameter)
        {
            if (dbParameter is SqlParameter)
            {
                _dbParameter = sqlParameter = dbParameter as SqlParameter;
            }
            else if (dbParameter is OleDbParameter)
            {
                _dbParameter = oledbParameter = dbParameter as OleDbParameter;
            }
            else if (dbParameter is FirebirdSql.Data.FirebirdClient.FbParameter)
            {
                _dbParameter = fbParameter = dbParameter as FirebirdSql.Data.FirebirdClient.FbParameter;
            }
            else if (dbParameter is MySql.Data.MySqlClient.MySqlParameter)
            {
                _dbParameter = mySqlParameter = dbParameter as MySql.Data.MySqlClient.MySqlParameter;
            }
            else if (dbParameter is Oracle.DataAccess.Client.OracleParameter)
            {
                _dbParameter = oracleParameter = dbParameter as Oracle.DataAccess.Client.OracleParameter;
            }
            else if (dbParameter is Npgsql.NpgsqlParameter)
            {
                _dbParameter = npgsqlParameter = dbParameter as Npgsql.NpgsqlParameter;
            }
            else
            {
                _dbParameter = odbcParameter = dbParameter as OdbcParameter;
            }
        }

        /// <summary>
        /// This and every overridden member after it read or write the wrapped parameter directly,
        /// so the wrapper keeps no copy of any setting and cannot drift from it.
        /// </summary>
        public override DbType DbType
        {
            get
            {
                return _dbParameter.DbType;
            }
            set
            {
                _dbParameter.DbType = value;
            }
        }

        public override ParameterDirection Direction
        {
            get
            {
                return _dbParameter.Direction;
            }
            set
            {
                _dbParameter.Direction = value;
            }
        }

        public override bool IsNullable
        {
            get
            {
                return _dbParameter.IsNullable;
            }
            set
            {
                _dbParameter.IsNullable = value;
            }
        }

        public override string ParameterName
        {
            get
            {
                return _dbParameter.ParameterName;
            }
            set
            {
                _dbParameter.ParameterName = value;
            }
        }

        public override void ResetDbType()
        {
            _dbParameter.ResetDbType();
        }

        public override int Size
        {
            get
            {
                return _dbParameter.Size;
            }
            set
            {
                _dbParameter.Size = value;
            }
        }

        public override string SourceColumn
        {
            get
            {
                return _dbParameter.SourceColumn;
            }
            set
            {
                _dbParameter.SourceColumn = value;
            }
        }

        public override bool SourceColumnNullMapping
        {
            get
            {
                return _dbParameter.SourceColumnNullMapping;
            }
            set
            {
                _dbParameter.SourceColumnNullMapping = value;
            }
        }

        public override DataRowVersion SourceVersion
        {
            get
            {
                return _dbParameter.SourceVersion;
            }
            set
            {
                _dbParameter.SourceVersion = value;
            }
        }

        public override object Value
        {
            get
            {
                return _dbParameter.Value;
            }
            set
            {
                _dbParameter.Value = value;
            }
        }

        /// <summary>
        /// Computed on each read from the current DbType, Value and IsNullable of the wrapped
        /// parameter, together with the provider given to the constructor.
        /// </summary>
        public string StrValue
        {
            get {
                return DBValue.StrDbValue(_provider, DbType, Value, _dbParameter.IsNullable);
            }
        }

        /// <summary>
        /// When the wrapped parameter implements ICloneable the copy wraps a fresh clone; otherwise
        /// both wrappers share one underlying parameter, so setting Value through either changes
        /// both.
        /// </summary>
        public object Clone()
        {
            ICloneable cloneable = _dbParameter as ICloneable;
            return new DraberixDbParameter(_provider, cloneable != null ? cloneable.Clone() : _dbParameter);
        }
    }
}
