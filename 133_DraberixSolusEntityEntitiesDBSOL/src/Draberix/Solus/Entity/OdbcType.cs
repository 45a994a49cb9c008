/*
 * Lists database kinds; the SQL Server wrapper sets SqlServer.
 */
namespace Draberix.Solus.Entity
{
    public enum OdbcType
    {
        Interbase,
        SqlServer,
        Oracle,
        OleDb,
        Odbc,
        Access,
        Postgre,
        MySql
    }

}
