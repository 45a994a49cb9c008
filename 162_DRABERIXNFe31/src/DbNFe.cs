/*
 * Keeps a framework database connection for note procedures and wraps its DbConnection in a
 * Draberix.Database connection and a SqlAssistant, so all three work on one underlying connection.
 */
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Framework.Data;
using System.Data;

namespace DRABERIX.NFe31
{
    // Classe que executa os procedimentos da nota fiscal no SqlAssistant
    public class DbNFe 
    {
       /// <summary>
       /// ndb must be non-null, because its DbConnection is read while adb is built.
       /// </summary>
       public DbNFe(Draberix.Framework.Data.DatabaseConnection ndb)
		{
			this.db = ndb;
			this.adb = new Draberix.Database.DatabaseConnection("S", db.DbConnection);
            this.sa = new Draberix.Sql_Assistant.SqlAssistant(adb);
		}
		public Draberix.Framework.Data.DatabaseConnection db { get; set; }
		public SqlAssistant sa { get; set; }
		public Draberix.Database.DatabaseConnection adb { get; set; }

		/// <summary>
		/// Closes and disposes db only when it reports connected; db becomes null either way, while
		/// adb and sa still refer to the same underlying connection.
		/// </summary>
		public void Disconnect()
		{
			if (db != null)
			{
				if (db.IsConnected())
				{
					db.Close();
					db.Dispose();
				}
			}

			db = null;
		}
    }
}
