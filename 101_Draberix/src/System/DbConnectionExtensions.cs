/*
 * Lets any DbConnection be wrapped by calling dbcon.CreateDataConnection(), which forwards to
 * DataFactory.
 */
using Draberix.Framework.Data;

namespace System
{
    public static class DbConnectionExtensions
    {
        public static DatabaseConnection CreateDataConnection(this System.Data.Common.DbConnection dbcon)
        {
            return DataFactory.CreateDataConnection(dbcon);
        }
    }
}
