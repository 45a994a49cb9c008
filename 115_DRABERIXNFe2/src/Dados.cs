/*
 * Holds a database connection together with a dbUtils and a SqlAssistant built on it, giving
 * subclasses shared query helpers.
 */
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe2
{
    public class Dados
    {
        public Dados(DatabaseConnection adb)
        {
            db = adb;
            dbu = new dbUtils(db);
            sa = new SqlAssistant(db);
        }

        public DatabaseConnection db { get; set; }
        public dbUtils dbu { get; set; }
        public SqlAssistant sa { get; set; }

        /// <summary>
        /// Closes and disposes the connection when present, clears the assistant, then sets all
        /// three members to null, so no query can run afterwards.
        /// </summary>
        public void Disconnect()
        {
            if (db != null)
                if (db.Conn != null)
                {
                    db.Conn.Close();
                    db.Conn.Dispose();
                }
            if (sa != null)
                sa.Clear();

            db = null;
            dbu = null;
            sa = null;
        }
    }
}
