/*
 * Loads the whole CDOBSPROD_GRUPO table through an internal DAL, with the public
 * CDOBSPROD_GRUPODAO forwarding Retrieve to a DAL it builds on the caller's context.
 */
using Draberix.Database;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;
using Draberix.Functions;
using Draberix.Database.BaseObjects;
using Draberix.Database.Attributes;
using Draberix.Database.Exceptions;
using Draberix.Solus.Entity.Entities;

namespace Draberix.Solus.Comanda.DAL
{
    internal class CDOBSPROD_GRUPODAL
    {
        private DBSOLUSContext _DBSOLUS;

        public CDOBSPROD_GRUPODAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }
        public List<CDOBSPROD_GRUPO> Retrieve()
        {
            // No filter and no ORDER BY, so the list holds every row in whatever order the
            // database returns them; callers needing an order must sort the list themselves.
            return _DBSOLUS.CreateQueryableObject<CDOBSPROD_GRUPO>("select * from CDOBSPROD_GRUPO").ToList();
        }
    }

    public class CDOBSPROD_GRUPODAO
    {
        private CDOBSPROD_GRUPODAL _CDOBSPROD_GRUPODAL;

        public CDOBSPROD_GRUPODAO(DBSOLUSContext dbsolus)
        {
            _CDOBSPROD_GRUPODAL = new CDOBSPROD_GRUPODAL(dbsolus);
        }

        public List<CDOBSPROD_GRUPO> Retrieve()
        {
            return _CDOBSPROD_GRUPODAL.Retrieve();
        }
    }
}
