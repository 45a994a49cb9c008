/*
 * Represents one row as a dynamic object whose members are set by name, as DynamicDataContext does
 * for every column; it can also carry its own connection, whose command timeout it exposes.
 */
using System.Dynamic;

using Draberix.Framework.Core.Dynamic;
using Draberix.Framework.Core;

namespace Draberix.Framework.Data.Dynamic
{
    public class DynamicDataEntity : DictionaryDynamicObject
    {
        private IBaseConnection connection;

        public int CommandTimeout
        {
            get
            {
                return this.connection.DbCommand.CommandTimeout;
            }
            set
            {
                this.connection.DbCommand.CommandTimeout = value;
            }
        }

        public IBaseConnection Connection
        {
            get
            {
                return this.connection;
            }
            set
            {
                this.connection = value;
            }
        }


        /// <summary>
        /// Leaves the connection null, which is how DynamicDataContext builds its entities, so
        /// CommandTimeout throws NullReferenceException until Connection is assigned.
        /// </summary>
        public DynamicDataEntity()
            : base()
        {

        }

        public DynamicDataEntity(IBaseConnection iconnection)
            : base()
        {
            this.connection = iconnection;
        }


        public dynamic CreateDynamicEntityObject()
        {

            return null;
        }

        public int SaveChanges()
        {

            return -1;
        }

    }
}
