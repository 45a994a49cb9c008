/*
 * Loads the touch-screen parameters by running a raw select on PARAM_TOUCH through the injected
 * DBSOLUSContext and returning the first row.
 */
using Draberix.Solus.Entity.Contexts;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Enums;
using Draberix.Solus.Entity.Extensions;
using Draberix.Solus.Param.Exceptions;

namespace Draberix.Solus.Comanda.DAL
{
    class PARAM_TOUCHDAO
    {
        DBSOLUSContext _DBSOLUS;

        public PARAM_TOUCHDAO(DBSOLUSContext dbsolus)
        { 
            _DBSOLUS = dbsolus;
        }

        public PARAM_TOUCH Retrieve()
        {
            PARAM_TOUCH param_touch = new PARAM_TOUCH();

            // All rows are materialised before the first is taken; an empty table makes this
            // return null.
            param_touch = _DBSOLUS.CreateQueryableObject<PARAM_TOUCH>("select * from PARAM_TOUCH").ToList().FirstOrDefault();

            return param_touch;
        }
    }
}
