/*
 * Declares a command abstraction that mirrors the DbCommand members (text, timeout, type,
 * transaction, parameters and execute calls) but is bound to an IBaseConnection instead of a
 * DbConnection. Because it is an IDisposable, it should be disposed after use.
 */
using System;

namespace Draberix.Framework.Data
{
    public interface IBaseCommand: IDisposable
    {
        String CommandText { get; set; }
        Int32 CommandTimeout { get; set; }

        System.Data.CommandType CommandType { get; set; }

        System.Data.Common.DbTransaction Transaction { get; set; }

        System.Data.UpdateRowSource UpdatedRowSource { get; set; }
        
        IBaseConnection DatabaseConnection { get; set; }
        /// <summary>
        /// Parameters uses the framework's own collection type, while CreateParameter still returns
        /// an ADO.NET DbParameter.
        /// </summary>
        DatabaseParameterCollection Parameters { get; set; }

        void Cancel();

        System.Data.Common.DbParameter CreateParameter();

        Int32 ExecuteNonQuery();
        Int32 ExecuteNonQuery(String cmdText);

        System.Data.Common.DbDataReader ExecuteReader();
        System.Data.Common.DbDataReader ExecuteReader(System.Data.CommandBehavior behavior);

        Object ExecuteScalar();

        void Prepare();

        void Clear();
    }
}
