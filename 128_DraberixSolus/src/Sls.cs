using Draberix.Database;

namespace Draberix.Solus
{
    /// <summary>
    /// State the Solus programs share: the connection set at start and the company the registers work on.
    /// </summary>
    public static class Sls
    {
        public static DatabaseConnection Db;
        public static int codEmpresa;

        public static void Inicialize(DatabaseConnection db)
        {
            Db = db;
        }
    }
}
