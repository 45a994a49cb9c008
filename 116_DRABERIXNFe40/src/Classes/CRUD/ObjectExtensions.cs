using System;

namespace DRABERIX.NFe40.Classes.CRUD
{
    /// <summary>
    /// Reads a database cell (DataRow value) as an int, as DbNFekcms does with drCnpj["IDEMPRESA"].ToInt32().
    /// </summary>
    internal static class ObjectExtensions
    {
        public static int ToInt32(this object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
