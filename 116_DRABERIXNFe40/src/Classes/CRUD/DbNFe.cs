/*
 * Holds one database session for NF-e data access: the constructor wraps the given connection's
 * DbConnection in a second connection object and an SqlAssistant, and Disconnect ends the session.
 */
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe40.Classes.CRUD
{
    public class DbNFe
    {
        public DbNFe(Draberix.Framework.Data.DatabaseConnection ndb)
        {
            Db = ndb;
            Adb = new Draberix.Database.DatabaseConnection("S", Db.DbConnection);
            Sa = new SqlAssistant(Adb);
        }
        public Draberix.Framework.Data.DatabaseConnection Db { get; set; }
        public SqlAssistant Sa { get; set; }
        public Draberix.Database.DatabaseConnection Adb { get; set; }


        /// <summary>
        /// Closes and disposes Db only when it reports connected, then clears Db in every case; Adb
        /// and Sa keep their references.
        /// </summary>
        public void Disconnect()
        {
            if (Db != null)
            {
                if (Db.IsConnected())
                {
                    Db.Close();
                    Db.Dispose();
                }
            }

            Db = null;
        }
    }
}
