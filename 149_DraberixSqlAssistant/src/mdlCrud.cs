/*
 * Abstract base that stores a connection and a SqlAssistant, passed to the constructor or set
 * through properties. Subclasses implement Open, which takes an integer id, and Save, which takes
 * an enmCrud Insert or Update choice and returns a success flag.
 */
using Draberix.Database;
using System;

namespace Draberix.Sql_Assistant
{
    [Serializable()]
    abstract public class mdlCrud
    {
        private DatabaseConnection _db;
        private SqlAssistant _sa;

        public DatabaseConnection db
        {
            set { _db = value; }
            get { return _db; }
        }
        public SqlAssistant sa
        {
            set { _sa = value; }
            get { return _sa; }
        }
        public mdlCrud(DatabaseConnection adb, SqlAssistant asa)
        {
            _db = adb;
            _sa = asa;
        }
        public mdlCrud() { }
        abstract public void Open(int id);
        abstract public bool Save(enmCrud tp);
    }
}
