using System;
using System.Data;
using System.Globalization;

namespace Draberix.Solus.GT.SatCFe
{
    /// <summary>
    /// Reads a column of a row of the CF-e DataSet; a missing column or an empty value gives null.
    /// </summary>
    internal static class bsData
    {
        public static string getString(DataRow r, string coluna)
        {
            if (!r.Table.Columns.Contains(coluna) || r.IsNull(coluna)) return null;
            return Convert.ToString(r[coluna], CultureInfo.InvariantCulture);
        }

        public static int? getInteiro(DataRow r, string coluna)
        {
            string s = getString(r, coluna);
            if (String.IsNullOrEmpty(s)) return null;
            return Convert.ToInt32(s, CultureInfo.InvariantCulture);
        }

        public static decimal? getDecimal(DataRow r, string coluna)
        {
            string s = getString(r, coluna);
            if (String.IsNullOrEmpty(s)) return null;
            return Convert.ToDecimal(s, CultureInfo.InvariantCulture);
        }
    }
}
