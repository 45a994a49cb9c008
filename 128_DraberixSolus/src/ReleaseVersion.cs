using System;
using Draberix.Database;

namespace Draberix.Solus
{
    /// <summary>
    /// Licence check of the Solus tools: the release date the SGM/SGF writes to EMPRESA.DT_SKV, read as the till reads it
    /// (characters 2-4, each minus 60, give yy, MM, dd). No release, or one more than 48 days old, refuses the start.
    /// </summary>
    public static class ReleaseVersion
    {
        public static bool Release(DatabaseConnection db)
        {
            try
            {
                string dt_skv = db.SQL("SELECT DT_SKV FROM EMPRESA WHERE CODLOJA = 1").ToString().Trim();
                if (dt_skv.Length < 4)
                    return false;
                DateTime data = new DateTime(2000 + (dt_skv[1] - 60), dt_skv[2] - 60, dt_skv[3] - 60);
                return data.AddDays(48) > DateTime.Now;
            }
            catch
            {
                return false;
            }
        }
    }
}
