/*
 * Reads CDIMP_REMOTA rows with PERM_FECHAR = 'S' and INATIVO = 'N', ordered by DESCRICAO; both the
 * DAL and its forwarding DAO are internal, so only code in this assembly can call them.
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
    internal class CDIMP_REMOTADAL
    {
        private DBSOLUSContext _DBSOLUS;

        public CDIMP_REMOTADAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }
        public List<CDIMP_REMOTA> Retrieve()
        {
            // Rows failing either flag test are excluded, so an empty list means no row passes
            // both, not that the table is empty.
            string VSql = "select * from CDIMP_REMOTA where PERM_FECHAR = 'S' and INATIVO = 'N' order by DESCRICAO";
            return _DBSOLUS.CreateQueryableObject<CDIMP_REMOTA>(VSql).ToList();
        }
    }

    internal class CDIMP_REMOTADAO
    {
        private CDIMP_REMOTADAL _CDIMP_REMOTADAL;

        public CDIMP_REMOTADAO(DBSOLUSContext dbsolus)
        {
            _CDIMP_REMOTADAL = new CDIMP_REMOTADAL(dbsolus);
        }

        public List<CDIMP_REMOTA> Retrieve()
        {
            return _CDIMP_REMOTADAL.Retrieve();
        }
    }
}
