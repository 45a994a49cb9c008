/*
 * An OleDb connection whose only change is the provider fragment: StrOleConnection returns
 * Strings.Access instead of the empty text that OleDb uses.
 */
using System;
using System.Data;

namespace Draberix.Database.Connection
{
    [Serializable]
    public class Access : OleDb
    {
        public Access(string aDatabase, string aServerName) : base(aDatabase, aServerName)
        {
        }

        public Access(IDbConnection aConn)
            : base(aConn)
        {
        }

        override protected string StrOleConnection()
        {
            return Strings.Access;
        }
    }
}
